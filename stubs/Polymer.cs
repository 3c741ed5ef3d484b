// Stand-in for the Polymer ad SDK (namespace Polymer): no ads are fetched or shown. Each call is
// logged, an ad is ready unless a test or try says it isn't, and a shown ad answers on later frames
// as a viewer who watched it to the end: the app pauses, the ad shows (a reward video opens and is
// given), then it closes and the app resumes.
using System;
using UnityEngine;

namespace Polymer
{
    public static class UPSDK
    {
        public static Action<bool, string> UPSDKInitFinishedCallback;
        public static Action<string, string> UPInterstitialDidClickCallback, UPInterstitialDidCloseCallback, UPInterstitialDidShowCallback;
        public static Action<string, string> UPBannerDidShowCallback, UPBannerDidClickCallback, UPBannerDidRemoveCallback;
        public static Action<string, string> UPRewardDidOpenCallback, UPRewardDidClickCallback, UPRewardDidCloseCallback, UPRewardDidGivenCallback, UPRewardDidAbandonCallback;
        public static Action<string> UPExitAdDidShowCallback, UPExitAdDidClickCallback, UPExitAdDidClickMoreCallback, UPExitAdOnExitCallback, UPExitAdOnCancelCallback;
    }

    public static class PolyBaseApi
    {
        /// <summary>Whether an ad of each kind is ready; a test or try may say it isn't.</summary>
        public static bool interstitialReady = true, rewardReady = true;

        public static string initPolyAdSDK(int accessPrivacyInfoStatus)
        {
            Debug.Log("Ad SDK stand-in: init");
            Engine.Later(1, () => UPSDK.UPSDKInitFinishedCallback?.Invoke(true, "init finished"));
            return "init";
        }

        public static void runCallbackAfterAppFocus(bool enable)
        {
        }

        public static void showBannerAdAtBottom(string placeId)
        {
            Debug.Log("Ad SDK stand-in: banner shown " + placeId);
            Engine.Later(1, () => UPSDK.UPBannerDidShowCallback?.Invoke(placeId, string.Empty));
        }

        public static void removeBanner(string placeId)
        {
            Debug.Log("Ad SDK stand-in: banner removed " + placeId);
            Engine.Later(1, () => UPSDK.UPBannerDidRemoveCallback?.Invoke(placeId, string.Empty));
        }

        public static bool isInterstitialReady(string placeId)
        {
            return interstitialReady;
        }

        public static void showInterstitialAd(string placeId)
        {
            Debug.Log("Ad SDK stand-in: interstitial shown " + placeId);
            Show(placeId, UPSDK.UPInterstitialDidShowCallback, UPSDK.UPInterstitialDidCloseCallback);
        }

        public static bool isRewardReady()
        {
            return rewardReady;
        }

        public static void showRewardAd(string placeId)
        {
            Debug.Log("Ad SDK stand-in: reward video shown " + placeId);
            Show(placeId, (id, msg) =>
            {
                UPSDK.UPRewardDidOpenCallback?.Invoke(id, msg);
                UPSDK.UPRewardDidGivenCallback?.Invoke(id, msg);
            }, UPSDK.UPRewardDidCloseCallback);
        }

        static void Show(string placeId, Action<string, string> shown, Action<string, string> closed)
        {
            Engine.Later(1, () =>
            {
                Engine.Pause(true);
                shown?.Invoke(placeId, string.Empty);
            });
            Engine.Later(2, () =>
            {
                closed?.Invoke(placeId, string.Empty);
                Engine.Pause(false);
            });
        }

        internal static void Reset()
        {
            interstitialReady = rewardReady = true;
        }
    }
}
