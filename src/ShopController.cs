/*
 * Backs the shop popup. Diamond packs go to the Purchaser, support items are bought with diamonds,
 * and a rewarded video grants one diamond. Each support purchase takes a tier argument of 10, 25
 * or 60, spends 3, 5 or 9 diamonds, and adds items only if DataController.UpdateDiamond accepts
 * the spend. Then the item's count is saved and an analytics event is sent. Enabling the popup
 * requests a rewarded video, and Escape clears Ads.callLoadReward before closing the top popup.
 */
using UnityEngine;

public class ShopController : MonoBehaviour
{
    public Purchaser purchaser;
    static EventAds au;

    private void OnEnable()
    {
        // Runs on every enable, passing WaitLoading.Destroy as the callback.
        Ads.main.RequestRewardBasedVideo(WaitLoading.Destroy);
    }

    public void Buy(int number)
    {
        // Values 0 to 2 pick the three packs. Any other value does nothing.
        switch (number)
        {
            case 0:
                purchaser.BuyDiamond1();
                return;
            case 1:
                purchaser.BuyDiamond2();
                return;
            case 2:
                purchaser.BuyDiamond3();
                return;
        }
    }

    public void BuySpupport1(int number)
    {
        // The argument is a tier key, not a count. Here 10 gives 3 items for 3 diamonds, 25 gives
        // 7 for 5, and 60 gives 19 for 9. Any other value buys nothing, but the text refresh still
        // runs.
        switch (number)
        {
            case 10:
                // Items are added only when UpdateDiamond reports that the spend went through.
                if (DataController.main.UpdateDiamond(-3))
                {
                    DataController.main.item1 += 3;
                    // The four flags choose which item count is saved. Here only the first is
                    // saved.
                    DataController.main.SaveSupportItem(true, false, false, false);
                    Analitics.SendEvent("Buy_item_boom_x3");
                }
                break;
            case 25:
                if (DataController.main.UpdateDiamond(-5))
                {
                    DataController.main.item1 += 7;
                    DataController.main.SaveSupportItem(true, false, false, false);
                    Analitics.SendEvent("Buy_item_boom_x7");
                }
                break;
            case 60:
                if (DataController.main.UpdateDiamond(-9))
                {
                    DataController.main.item1 += 19;
                    DataController.main.SaveSupportItem(true, false, false, false);
                    Analitics.SendEvent("Buy_item_boom_x19");
                }
                break;
        }
        // Runs whether or not a purchase happened, so every shown count is refreshed.
        DataController.main.ChangeAllText();
    }

    public void BuySpupport2(int number)
    {
        // Same prices and quantities as the first item (3, 7 or 19). Only item2 is saved.
        switch (number)
        {
            case 10:
                if (DataController.main.UpdateDiamond(-3))
                {
                    DataController.main.item2 += 3;
                    DataController.main.SaveSupportItem(false, true, false, false);
                    Analitics.SendEvent("Buy_item_bolt_x3");
                }
                break;
            case 25:
                if (DataController.main.UpdateDiamond(-5))
                {
                    DataController.main.item2 += 7;
                    DataController.main.SaveSupportItem(false, true, false, false);
                    Analitics.SendEvent("Buy_item_bolt_x7");
                }
                break;
            case 60:
                if (DataController.main.UpdateDiamond(-9))
                {
                    DataController.main.item2 += 19;
                    DataController.main.SaveSupportItem(false, true, false, false);
                    Analitics.SendEvent("Buy_item_bolt_x19");
                }
                break;
        }
        DataController.main.ChangeAllText();
    }

    public void BuySpupport3(int number)
    {
        // Same prices, larger quantities: 5, 13 or 29 items.
        switch (number)
        {
            case 10:
                if (DataController.main.UpdateDiamond(-3))
                {
                    DataController.main.item3 += 5;
                    DataController.main.SaveSupportItem(false, false, true, false);
                    Analitics.SendEvent("Buy_item_cut_x5");
                }
                break;
            case 25:
                if (DataController.main.UpdateDiamond(-5))
                {
                    DataController.main.item3 += 13;
                    DataController.main.SaveSupportItem(false, false, true, false);
                    Analitics.SendEvent("Buy_item_cut_x13");
                }
                break;
            case 60:
                if (DataController.main.UpdateDiamond(-9))
                {
                    DataController.main.item3 += 29;
                    DataController.main.SaveSupportItem(false, false, true, false);
                    Analitics.SendEvent("Buy_item_cut_x29");
                }
                break;
        }
        DataController.main.ChangeAllText();
    }

    public void BuySpupport4(int number)
    {
        // Same prices, smaller quantities: 2, 5 or 11 items.
        switch (number)
        {
            case 10:
                if (DataController.main.UpdateDiamond(-3))
                {
                    DataController.main.item4 += 2;
                    DataController.main.SaveSupportItem(false, false, false, true);
                    Analitics.SendEvent("Buy_item_thunder_x2");
                }
                break;
            case 25:
                if (DataController.main.UpdateDiamond(-5))
                {
                    DataController.main.item4 += 5;
                    DataController.main.SaveSupportItem(false, false, false, true);
                    Analitics.SendEvent("Buy_item_thunder_x5");
                }
                break;
            case 60:
                if (DataController.main.UpdateDiamond(-9))
                {
                    DataController.main.item4 += 11;
                    DataController.main.SaveSupportItem(false, false, false, true);
                    Analitics.SendEvent("Buy_item_thunder_x11");
                }
                break;
        }
        DataController.main.ChangeAllText();
    }

    public void RewardVideoButton()
    {
        // When no video can be shown, WaitLoading is given this method to retry. RewardDiamond is
        // the ad's callback.
        if (!Ads.main.ShowRewardBasedVideo(RewardDiamond))
        {
            WaitLoading.ReshowRewardVideo(RewardVideoButton);
        }
    }

    void RewardDiamond()
    {
        Analitics.SendEvent("Free_gem");
        Analitics.SendEvent("Shop_free_gem");
        // Adds exactly one diamond, then refreshes every label.
        DataController.main.UpdateDiamond(1);
        DataController.main.ChangeAllText();
    }

    public void Escape()
    {
        Ads.main.callLoadReward = false;
        PopupController.Escape();
    }
}
