/*
 * Runs the lucky-wheel popup. It hooks Result onto the wheel's callback and shows either the
 * free-spin or the video-spin button, depending on DataController.main.luckyWheel. A spin starts
 * either by spending a free spin or after a rewarded video. Result grants the reported segment's
 * prize and shows the receive panel in place of the cover. GetX2 grants lastResult's prize again
 * after another video, and Escape or the Escape key closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PopupLuckyWheel : MonoBehaviour
{
    public LuckyWheel luckyWheel;
    /// <summary>
    /// Cover image hidden while the receive panel is shown and re-enabled when it closes.
    /// </summary>
    public RawImage popupCorver;

    public GameObject popupReceive;

    public Image imageReceive;
    public Text numberReceiver;

    /// <summary>
    /// Prize icons: index 0 is used for the UpdateDiamond prizes, and indexes 1 to 4 for item1 to
    /// item4 in that order.
    /// </summary>
    public Sprite[] spritesReceiver;

    /// <summary>
    /// Index 0 is shown while free spins remain and index 1 otherwise; OnEnable and FreeSpin keep
    /// exactly one of them active.
    /// </summary>
    public GameObject[] buttonSpin;

    public Text textFreeSpin;

    /// <summary>
    /// Static flag, set true while the receive panel opened by Result is showing and cleared by
    /// Escape or the Escape key.
    /// </summary>
    public static bool popupReceiverActive;

    /// <summary>
    /// Segment index of the most recent spin, replayed by RewardX2.
    /// </summary>
    byte lastResult;

    /// <summary>
    /// Assigns Result as the delegate the wheel calls with the winning segment index.
    /// </summary>
    void Awake()
    {
        luckyWheel.result = new SendLuckyResult(Result);
    }

    void OnEnable()
    {
        Ads.main.RequestRewardBasedVideo();

        popupReceive.SetActive(false);
        imageReceive.gameObject.SetActive(false);

        if (DataController.main.luckyWheel > 0)
        {
            buttonSpin[0].SetActive(true);
            buttonSpin[1].SetActive(false);
        }
        else
        {
            buttonSpin[0].SetActive(false);
            buttonSpin[1].SetActive(true);
        }

		Analitics.SendEvent ("Open_daily_gift");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            popupCorver.enabled = true;
            popupReceive.SetActive(false);
            imageReceive.gameObject.SetActive(false);
            popupReceiverActive = false;
        }

        // Update only switches back to the free-spin button when free spins reappear, and it
        // refreshes their count label every frame; the switch to the video button happens in
        // FreeSpin.
        if (DataController.main.luckyWheel > 0)
        {
            if (!buttonSpin[0].activeInHierarchy)
            {
                buttonSpin[0].SetActive(true);
                buttonSpin[1].SetActive(false);
            }

            textFreeSpin.text = "Spin +" + DataController.main.luckyWheel;
        }
    }

    /// <summary>
    /// Called by the wheel with a segment index from 0 to 7. Each case adds its prize, persists it,
    /// and fills the receive panel with an icon and a count. Any other value grants nothing but
    /// still stores lastResult and plays the prize sound.
    /// </summary>
    void Result(byte result)
    {
        lastResult = result;
        // Segments 0, 3 and 6 give 5, 1 and 3 diamonds through UpdateDiamond. Segments 1 and 4
        // give 1 and 3 of item1, 2 gives item3, 5 gives item4 and 7 gives item2.
        switch (result)
        {
            case 0:
                DataController.main.UpdateDiamond(5);

                popupReceive.SetActive(true);
                imageReceive.gameObject.SetActive(true);

                imageReceive.sprite = spritesReceiver[0];
                imageReceive.SetNativeSize();

                numberReceiver.text = "x5";

                popupReceiverActive = true;

                popupCorver.enabled = false;

                break;
            case 1:
                DataController.main.item1++;
                // The four SaveSupportItem flags line up with item1 to item4, marking only the
                // counter just changed.
                DataController.main.SaveSupportItem(true, false, false, false);

                Dialog.ShowText("You got +1 support item");

                popupReceive.SetActive(true);
                imageReceive.gameObject.SetActive(true);

                imageReceive.sprite = spritesReceiver[1];
                imageReceive.SetNativeSize();

                numberReceiver.text = "x1";

                popupReceiverActive = true;

                popupCorver.enabled = false;
                break;
            case 2:
                DataController.main.item3++;
                DataController.main.SaveSupportItem(false, false, true, false);

                Dialog.ShowText("You got +1 support item");

                popupReceive.SetActive(true);
                imageReceive.gameObject.SetActive(true);

                imageReceive.sprite = spritesReceiver[3];
                imageReceive.SetNativeSize();

                numberReceiver.text = "x1";

                popupReceiverActive = true;

                popupCorver.enabled = false;
                break;
            case 3:
                DataController.main.UpdateDiamond(1);

                popupReceive.SetActive(true);
                imageReceive.gameObject.SetActive(true);

                imageReceive.sprite = spritesReceiver[0];
                imageReceive.SetNativeSize();

                numberReceiver.text = "x1";

                popupReceiverActive = true;

                popupCorver.enabled = false;
                break;
            case 4:
                // Example: item1 at 2 becomes 5, and the panel shows x3 with sprite 1.
                DataController.main.item1 += 3;
                DataController.main.SaveSupportItem(true, false, false, false);

                Dialog.ShowText("You got +3 support item");

                popupReceive.SetActive(true);
                imageReceive.gameObject.SetActive(true);

                imageReceive.sprite = spritesReceiver[1];
                imageReceive.SetNativeSize();

                numberReceiver.text = "x3";

                popupReceiverActive = true;

                popupCorver.enabled = false;
                break;
            case 5:
                DataController.main.item4++;
                DataController.main.SaveSupportItem(false, false, false, true);

                Dialog.ShowText("You got +1 support item");

                popupReceive.SetActive(true);
                imageReceive.gameObject.SetActive(true);

                imageReceive.sprite = spritesReceiver[4];
                imageReceive.SetNativeSize();

                numberReceiver.text = "x1";

                popupReceiverActive = true;

                popupCorver.enabled = false;
                break;
            case 6:
                DataController.main.UpdateDiamond(3);

                popupReceive.SetActive(true);
                imageReceive.gameObject.SetActive(true);

                imageReceive.sprite = spritesReceiver[0];
                imageReceive.SetNativeSize();

                numberReceiver.text = "x3";

                popupReceiverActive = true;

                popupCorver.enabled = false;
                break;
            case 7:
                DataController.main.item2++;
                DataController.main.SaveSupportItem(false, true, false, false);

                Dialog.ShowText("You got +1 support item");

                popupReceive.SetActive(true);
                imageReceive.gameObject.SetActive(true);

                imageReceive.sprite = spritesReceiver[2];
                imageReceive.SetNativeSize();

                numberReceiver.text = "x1";

                popupReceiverActive = true;

                popupCorver.enabled = false;
                break;
        }

        Controller.main.SoundPrizeReceive();
    }

    /// <summary>
    /// Ignored with a message while the wheel turns. Otherwise a rewarded video is shown with
    /// luckyWheel.Spin as its reward, and if it cannot be shown, WaitLoading is asked to retry
    /// through ReshowVideoSpin.
    /// </summary>
    public void Spin()
    {
        if (luckyWheel.IsWheeling())
        {
            Dialog.ShowText("Prize wheel is wheeling");
        }
        else
        {
            if(!Ads.main.ShowRewardBasedVideo(new EventAds(luckyWheel.Spin)))
            {
                WaitLoading.ReshowRewardVideo(new Event(ReshowVideoSpin));
            }
        }
    }

    /// <summary>
    /// Retry target for WaitLoading; shows the same video with luckyWheel.Spin as the reward.
    /// </summary>
    void ReshowVideoSpin()
    {
        Ads.main.ShowRewardBasedVideo(new EventAds(luckyWheel.Spin));
    }

    /// <summary>
    /// Spends one stored free spin: the count is decremented, relabelled and saved before spinning,
    /// and the video button takes over when the count reaches zero.
    /// </summary>
    public void FreeSpin()
    {
        if (luckyWheel.IsWheeling())
        {
            Dialog.ShowText("Prize wheel is wheeling");
        }
        else
        {
            DataController.main.luckyWheel--;
            textFreeSpin.text = "Spin +" + DataController.main.luckyWheel;
            DataController.main.SaveLuckyWheel();

            // Example: luckyWheel 1 becomes 0, the label reads "Spin +0", and buttonSpin[1]
            // replaces buttonSpin[0].
            if (DataController.main.luckyWheel <= 0)
            {
                buttonSpin[0].SetActive(false);
                buttonSpin[1].SetActive(true);
            }

            luckyWheel.Spin();
        }
    }


    /// <summary>
    /// Closes the receive panel and restores the cover; it does not touch the wheel or any reward.
    /// </summary>
    public void Escape()
    {
        popupCorver.enabled = true;
        popupReceive.SetActive(false);
        imageReceive.gameObject.SetActive(false);
        popupReceiverActive = false;
    }

    /// <summary>
    /// Offers a rewarded video whose reward handler, RewardX2, grants the last prize a second time.
    /// </summary>
    public void GetX2()
    {
        Controller.ShowRewardVideo(new EventAds(RewardX2));
    }

    void RewardX2()
    {
        // The receive panel closes first, so the repeated grant shows at most a Dialog message.
        Escape();

        // Uses the same amounts as Result, keyed on lastResult; for example, after segment 6 the
        // player ends with 3 + 3 = 6 diamonds from that spin.
        switch (lastResult)
        {
            case 0:
                DataController.main.UpdateDiamond(5);
                break;
            case 1:
                DataController.main.item1++;
                DataController.main.SaveSupportItem(true, false, false, false);

                Dialog.ShowText("You got +1 support item");
                break;
            case 2:
                DataController.main.item3++;
                DataController.main.SaveSupportItem(false, false, true, false);

                Dialog.ShowText("You got +1 support item");
                break;
            case 3:
                DataController.main.UpdateDiamond(1);
                break;
            case 4:
                DataController.main.item1 += 3;
                DataController.main.SaveSupportItem(true, false, false, false);

                Dialog.ShowText("You got +3 support item");
                break;
            case 5:
                DataController.main.item4++;
                DataController.main.SaveSupportItem(false, false, false, true);

                Dialog.ShowText("You got +1 support item");
                break;
            case 6:
                DataController.main.UpdateDiamond(3);
                break;
            case 7:
                DataController.main.item2++;
                DataController.main.SaveSupportItem(false, true, false, false);

                Dialog.ShowText("You got +1 support item");
                break;
        }

        Controller.main.SoundPrizeReceive();
    }
}
