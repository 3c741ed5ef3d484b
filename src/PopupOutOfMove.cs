/*
 * Out-of-moves popup that counts down 30 seconds after each enable and then hands off to the
 * level-fail popup. Enabling it also requests a reward video from Ads, with WaitLoading.Destroy as
 * the callback. Before time runs out, the player can watch a video or spend one diamond to get
 * extra moves, and either way the popup closes on success.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupOutOfMove : MonoBehaviour
{
    public Text textContent;
    public Text textNumberWatchVideo;
    public Text textNumberUserDiamond;
    public Text textCountDown;

    public static PopupOutOfMove main;

    float timeCountDown = 30;

    bool escape = false;

    public byte numberPay;

    public byte currentPay;

    void Awake()
    {
        main = this;
    }

    void OnEnable()
    {
        timeCountDown = 30;
        escape = true;
        Ads.main.RequestRewardBasedVideo(WaitLoading.Destroy);
    }

    void Update()
    {
        if (escape)
        {
            if (timeCountDown > 0)
            {
                timeCountDown -= Time.deltaTime;
                // The cast drops the fraction, so 29.7 seconds left shows as (29).
                textCountDown.text = "(" + (int)timeCountDown + ")";
            }
            else
            {
                timeCountDown = 0;
                textCountDown.text = "(" + (int)timeCountDown + ")";
                // Cleared before Escape so the level-fail popup is opened only once per countdown.
                escape = false;
                Escape();
            }
        }
    }

    public void RewardVideoExtraMove()
    {
        // When no video can be shown, WaitLoading polls until one is ready and then calls this
        // method again.
        if (!Ads.main.ShowRewardBasedVideo(RewardExtraMove))
        {
            WaitLoading.ReshowRewardVideo(RewardVideoExtraMove);
        }
    }

    void RewardExtraMove()
    {
        PopupController.Escape();
        GameController.main.spots.ExtraMove();
    }

    public void BuyExtraMove()
    {
        if (DataController.main.UpdateDiamond(-1))
        {
            GameController.main.ExtraMove();
            PopupController.Escape();
        }
    }

    public void Escape()
    {
        PopupController.ActivePopupLevelFail();
    }
}
