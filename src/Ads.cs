using UnityEngine;

using UnityEngine.UI;

using System.Collections;

using Polymer;

/// <summary>
/// Wraps the Polymer SDK. Actions passed to the Show methods are one-shot and are cleared after
/// they run.
/// </summary>
public class Ads : MonoBehaviour
{
    //single effective instance

    public static Ads main;
    //Delta time is cost by interstitial ads

    private float deltaTime;

    //Action when interstitial ad is closed

    private EventAds onInterstitialClose;
    //Action when reward video is rewarded
    private EventAds onVideoRewarded;

    //Action when reward video is loaded successfully
    private EventAds onRewardVideoLoaded;

    //Action when cancel load reward video
    private EventAds onCancelLoadRewardVideo;

    //Action when video ad is closed
    private EventAds onVideoClose;

    //Time between each interstitial ad

    public float timeDisableInterstitial;
    //Times between each interstitial ad (displaying or not)
    public int timesDisableInterstitial;
    //Time load interstitial successfully
    private float lastTimeShowInterstitial;
    //Variable in response to timeDisableInterstitial
    private int timesToNextShowInterstitial;

    //Variable check is calling load reward
    public bool callLoadReward;

    public bool onShowAds;

    private bool inited;

    [SerializeField]
    private string idBanner;
    [SerializeField]
    private string idInter;
    [SerializeField]
    private string idVideo;


    /// <summary>
    /// Set message log to show in developing
    /// </summary>
    /// <value>Message.</value>
    public static string OutputMessage
    {
        set
        {
            outputMessage = value;
        }
    }

    public void Start()
    {

        if (main)

        {

            // Destroy removes only this component and takes effect at the end of the frame, so a
            // duplicate returns before the lines below can rebind the SDK callbacks to it.
            if (main != this)

            {

                Destroy(this);
                return;
            }
        }
        else
        {
            main = this;

        }
        timesToNextShowInterstitial = timesDisableInterstitial;
        Init();
    }



    /// <summary>

    /// Init ads sdk

    /// </summary>

    public void Init()
    {
        // inited is per instance, so it only guards repeated calls on the same component.
        if (!inited)
        {
            inited = true;
            // Callbacks are set before the SDK is initialised so they are in place when it starts
            // reporting.
            UPSDK.UPSDKInitFinishedCallback = actionForSdkInitFinish;

            UPSDK.UPInterstitialDidClickCallback = actionForInterstitialDidClick;
            UPSDK.UPInterstitialDidCloseCallback = actionForInterstitialDidClose;
            UPSDK.UPInterstitialDidShowCallback = actionForInterstitialDidShow;

            UPSDK.UPBannerDidShowCallback = actionForSdkBannerDidShow;
            UPSDK.UPBannerDidClickCallback = actionForSdkBannerDidClick;
            UPSDK.UPBannerDidRemoveCallback = actionForSdkBannerRemove;

            UPSDK.UPRewardDidOpenCallback = actionForSdkRewardDidOpen;
            UPSDK.UPRewardDidClickCallback = actionForSdkRewardDidClick;
            UPSDK.UPRewardDidCloseCallback = actionForSdkRewardDidClose;
            UPSDK.UPRewardDidGivenCallback = actionForSdkRewardDidGiven;
            UPSDK.UPRewardDidAbandonCallback = actionForSdkRewardDidAbandon;

            UPSDK.UPExitAdDidShowCallback = actionForSdkExitAdDidShow;
            UPSDK.UPExitAdDidClickCallback = actionForSdkExitAdDidClick;

            UPSDK.UPExitAdDidClickMoreCallback = actionForSdkExitAdDidClickMore;
            UPSDK.UPExitAdOnExitCallback = actionForSdkExitAdOnExit;
            // The cancel event shares the exit handler.
            UPSDK.UPExitAdOnCancelCallback = actionForSdkExitAdOnExit;

            PolyBaseApi.initPolyAdSDK(0);
            PolyBaseApi.runCallbackAfterAppFocus(true);
            PolyBaseApi.showBannerAdAtBottom(idBanner);
        }
    }



    /// <summary>

    /// Request and show banner at bottom of screen

    /// </summary>

    public void RequestBanner()
    {
        PolyBaseApi.showBannerAdAtBottom(idBanner);
    }



    /// <summary>

    /// Request inter ad

    /// </summary>

    public void RequestInterstitial()
    {

    }



    /// <summary>

    /// Request reward video ad

    /// </summary>

    /// <param name="onLoaded">Action on reward video is loaded.</param>

    public void RequestRewardBasedVideo(EventAds onLoaded)
    {

    }

    /// <summary>

    /// Request reward video ad

    /// </summary>

    public void RequestRewardBasedVideo()
    {
    }

    /// <summary>

    /// Show interstitial ad

    /// </summary>

    /// <param name="onIntersClose">Action when the ad is closed.</param>



    public bool ShowInterstitial(EventAds onIntersClose)
    {
        // On false no action is stored and onIntersClose never runs, so the caller has to continue
        // by itself.
        if (ableAds && Polymer.PolyBaseApi.isInterstitialReady(idInter))
        {
            Polymer.PolyBaseApi.showInterstitialAd(idInter);
            onInterstitialClose = onIntersClose;
            // Marks an ad as on screen so the next resume in OnApplicationPause counts as its
            // close.
            onShowAds = true;
            return true;
        }
        return false;
    }
    /// <summary>

    /// Show inters ad

    /// </summary>

    /// <param name="onIntersClose">Action when the ad is closed.</param>

    public bool ShowVideoInters(EventAds onIntersClose)
    {

        // isRewardReady takes no id, unlike the interstitial check.
        if (Polymer.PolyBaseApi.isRewardReady())
        {
            // Plays a reward ad but keeps only a close action; a reward action left by an earlier
            // video is cleared.
            onVideoRewarded = null;
            Polymer.PolyBaseApi.showRewardAd(idVideo);
            onVideoClose = onIntersClose;
            onShowAds = true;
            return true;
        }
        return false;
    }

    /// <summary>

    /// Show reward video ad

    /// </summary>

    /// <param name="onVideoRewarded">Action when completing watching reward video.</param>

    public bool ShowRewardBasedVideo(EventAds onVideoRewarded)
    {

        if (Polymer.PolyBaseApi.isRewardReady())
        {
            // Stored before the show call. It runs only when the SDK reports the reward, not on a
            // plain close.
            this.onVideoRewarded = onVideoRewarded;
            Polymer.PolyBaseApi.showRewardAd(idVideo);
            onShowAds = true;
            return true;
        }

        return false;
    }

    /// <summary>

    /// Determines whether this instance is reward video ready.

    /// </summary>

    /// <returns><c>true</c> if this instance is reward video ready; otherwise, <c>false</c>.</returns>

    public bool IsRewardVideoReady()
    {
        return Polymer.PolyBaseApi.isRewardReady();
    }



    /// <summary>

    /// Show reward video ad

    /// </summary>

    public void ShowRewardBasedVideo()
    {
        // Shows without a readiness check or a reward action; a reward still sends the analytics
        // event.
        onVideoRewarded = null;
        Polymer.PolyBaseApi.showRewardAd(idVideo);
    }


    /// <summary>

    /// Enable ads

    /// </summary>

    public void EnableAds()
    {
        print("EnableAds");
        ableAds = true;
        RequestBanner();
        RequestInterstitial();

    }

    /// <summary>

    /// Disable ads

    /// </summary>

    public void DisableAds()
    {
        ableAds = false;
        PolyBaseApi.removeBanner(idBanner);
    } 

    /// <summary>

    /// Sets action to perform when cancel load reward video.

    /// </summary>

    /// <param name="todo">Action.</param>

    public void SetEventCancelLoadReward(EventAds todo)
    {

        onCancelLoadRewardVideo = todo;

    }

    private IEnumerator ReshowBanner()
    {

        while (true)
        {

            yield return new WaitForSeconds(5f);
        }
    }

    //Check banner ad is ready
    public bool IsBannerReady()
    {
        return true;
    }

    //Check interstitial ad is ready    
    public bool IsInterstitialReady()
    {

        if (ableAds)
        {

            if (Time.time - lastTimeShowInterstitial > timeDisableInterstitial && timesDisableInterstitial <= 0)
            {

            }
            else
            {

                return false;
            }
        }
        else
        {

            return false;
        }

        return false;

    }



    /// <summary>

    /// Waits for internet/connection to continue.

    /// </summary>

    /// <returns>The for network.</returns>

    /// <param name="time">Time wait.</param>

    /// <param name="todo">Action when connection is able.</param>

    private IEnumerator WaitForNetwork(float time, EventAds todo)
    {

        // Always waits once, then polls every time seconds while the device reports no network.
        yield return new WaitForSeconds(time);



        while (Application.internetReachability == NetworkReachability.NotReachable)
        {

            yield return new WaitForSeconds(time);
        }

        if (todo != null)
        {

            todo();

        }

    }

    /// <summary>

    /// Waits a moment. Uses for Reward video. If use directly in some action=>coroutine maybe not continue, so use this.

    /// </summary>

    /// <returns>The a moment.</returns>

    /// <param name="time">Time wait.</param>

    /// <param name="todo">Action when time out</param>

    private IEnumerator WaitAMoment(float time, EventAds todo)
    {

        yield return new WaitForSeconds(time);

        if (todo != null)
        {

            todo();

        }

    }

    #region action for ads

    private void actionForIntsLoadFail(string placeId, string msg)
    {

        // Retries after at least 1 s, and only once the device is reachable.
        StartCoroutine(WaitForNetwork(1f, RequestInterstitial));

    }

    private void actionForIntsLoadSuccess(string placeId, string msg)
    {

    }

    private void actionForRewardLoadFail(string placeId, string msg)
    {

        // With no network the cancel action runs once, is cleared, and no retry follows. Otherwise
        // it reloads only while callLoadReward is set.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {

            Dialog.ShowText("Connection fail: please check your internet connection to continue");

            if (onCancelLoadRewardVideo != null)
            {

                onCancelLoadRewardVideo();

                onCancelLoadRewardVideo = null;

            }



            return;
        }

        if (callLoadReward)
        {

            RequestRewardBasedVideo();

        }
    }

    private void actionForRewardLoadSuccess(string placeId, string msg)
    {

        // The coroutine holds its own reference to the action, so clearing the field below does
        // not cancel it.
        StartCoroutine(WaitAMoment(1f, onRewardVideoLoaded));

        onRewardVideoLoaded = null;

    }

    private void actionForSdkRewardDidOpen(string placeId, string msg)
    {
    }



    private void actionForSdkRewardDidClick(string placeId, string msg)
    {

    }



    private void actionForSdkRewardDidClose(string placeId, string msg)
    {
        if (onVideoClose != null)
        {

            onVideoClose();

            // Cleared after the call, so each close action runs at most once.
            onVideoClose = null;

        }
    }



    private void actionForSdkRewardDidGiven(string placeId, string msg)
    {
        if (onVideoRewarded != null)
        {

            onVideoRewarded();

            onVideoRewarded = null;

        }
        // Sent on every reward, with or without a stored action.
        Analitics.SendEvent("Reward_video_rewarded");
    }



    private void actionForSdkRewardDidAbandon(string placeId, string msg)
    {

    }



    private void actionForSdkBannerRemove(string placeId, string msg)
    {

    }



    private void actionForSdkBannerDidClick(string placeId, string msg)
    {

    }



    private void actionForSdkBannerDidShow(string placeId, string msg)
    {

    }



    private void actionForSdkInitFinish(bool result, string msg)
    {



    }



    private void actionForInterstitialDidShow(string placeId, string msg)
    {
    }



    private void actionForInterstitialDidClick(string placeId, string msg)
    {

    }



    private void actionForInterstitialDidClose(string placeId, string msg)
    {
        if (onInterstitialClose != null)
        {

            onInterstitialClose();

            onInterstitialClose = null;

        }
    }

    #endregion

    private void OnApplicationPause(bool isPause)
    {

        // On resume after an ad was shown, both close actions run and are cleared, standing in for
        // the SDK close event. Whichever path runs first wins, and the other finds null.
        if (!isPause)
        {

            if (onShowAds)
            {

                onShowAds = false;

                if (onInterstitialClose != null)
                {

                    onInterstitialClose();

                    onInterstitialClose = null;

                }

                if (onVideoClose != null)
                {

                    onVideoClose();

                    onVideoClose = null;

                }
            }
            else
            {

                // A resume with no ad on screen tries an interstitial with no close action, if one
                // is ready.
                ShowInterstitial(null);
            }
        }
    }

    private void actionForSdkExitAdDidShow(string msg)
    {

        Debug.Log("===> actionForSdkExitAdDidShow Callback");

    }

    private void actionForSdkExitAdDidClick(string msg)
    {

        Debug.Log("===> actionForSdkExitAdDidClick Callback");

    }

    private void actionForSdkExitAdDidClickMore(string msg)
    {

        Debug.Log("===> actionForSdkExitAdDidClickMore Callback");

    }

    private void actionForSdkExitAdOnExit(string msg)
    {

        Debug.Log("===> actionForSdkExitAdOnExit Callback");

    }

    private void actionForSdkExitAdDidOnCancel(string msg)
    {

        Debug.Log("===> actionForSdkExitAdDidOnCancel Callback");
    }

    private static string outputMessage = string.Empty;

    /// <summary>
    /// Static, so it is shared by all instances and kept across scene loads; ads start enabled.
    /// </summary>
    private static bool ableAds = true;
}
