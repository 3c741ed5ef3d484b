/*
 * Reward popup offering two video rewards: two diamonds or one lucky wheel. OnEnable resets both
 * flags, so each button acts at most once per showing. The popup closes as soon as the video is
 * requested, and the reward runs later as the video callback.
 */
using UnityEngine;

public class PopupReceive : MonoBehaviour
{
    bool got2diamond;

    bool got1LuckyWheel;

    void OnEnable()
    {
        got1LuckyWheel = got2diamond = false;
    }

    public void Get2Diamond()
    {
        if (!got2diamond)
        {
            got2diamond = true;
            Controller.ShowRewardVideo(() => DataController.main.UpdateDiamond(2));
            PopupController.main.EscapePopup();
        }
    }

    public void Get1LuckyWheel()
    {
        if (!got1LuckyWheel)
        {
            got1LuckyWheel = true;
            Controller.ShowRewardVideo(DataController.main.Add1LuckyWheel);
            PopupController.main.EscapePopup();
        }
    }
}
