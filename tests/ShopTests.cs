/*
 * Exercises buying and earning gems: store purchases that credit gems only when the store reports
 * payment, the remove-ads purchase, support items paid for with gems, and reward videos started
 * from the shop, the map and the reward panel. Tests flip static switches on the store and ad
 * services to choose success or failure. They then step the engine and read the player data, often
 * after a restart to prove it persists.
 */
using Polymer;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void GemPacksAreBoughtOnlyWhenTheStorePays()
    {
        ShopController shop = Open<ShopController>(PopupName.Shop, PopupController.ActivePopupShop);
        // Until the store is set to pay, a purchase fails and logs the failure without adding any
        // gems.
        shop.Buy(0);
        Engine.Step(2);
        Assert.Equal(0, DataController.main.diamond);
        Assert.True(Logged("OnPurchaseFailed"));

        UnityPurchasing.storePays = true;
        shop.Buy(0);
        shop.Buy(1);
        shop.Buy(2);
        Engine.Step(2);
        Assert.Equal(160, DataController.main.diamond);
        // The three packs together add 160 gems, and the total is expected to survive a restart.
        Assert.Equal(160, Restarted().diamond);

        shop.purchaser.RestorePurchases();
        Assert.True(Logged("RestorePurchases FAIL. Not supported on this platform"));
    }

    [Fact]
    public void RemoveAdsStopsTheBannerAndTheInterstitialOnResume()
    {
        // Resuming is expected to show an interstitial before ads are removed; the log is cleared
        // so the later check sees only what happens after the purchase.
        Engine.Pause(false);
        Engine.Step(3);
        Assert.True(Logged("interstitial shown"));
        Engine.log.Clear();

        UnityPurchasing.storePays = true;
        Popup(PopupName.Shop).GetComponent<ShopController>().purchaser.BuyRemoveAds();
        Engine.Step(2);
        // After the purchase a RemoveAds key is saved and the banner is taken down; the next
        // resume must show no interstitial.
        Assert.True(PlayerPrefs.HasKey("RemoveAds"));
        Assert.True(Logged("banner removed"));
        Engine.Pause(false);
        Engine.Step(3);
        Assert.False(Logged("interstitial shown"));
    }

    [Fact]
    public void SupportPacksCostTheirGemsAndAreSaved()
    {
        // The first three packs are expected to use up all 17 gems. After 3 more gems the fourth
        // pack still goes through and leaves 0. The item counts and the zero balance are then
        // checked after a restart.
        DataController.main.UpdateDiamond(17);
        ShopController shop = Open<ShopController>(PopupName.ShopSp1, PopupController.ActivePopupShopSp1);
        shop.BuySpupport1(10);
        shop.BuySpupport2(25);
        shop.BuySpupport3(60);
        Assert.Equal(0, DataController.main.diamond);
        DataController.main.UpdateDiamond(3);
        shop.BuySpupport4(10);

        DataController data = Restarted();
        Assert.Equal(new[] { 3, 7, 29, 2 }, new[] { data.item1, data.item2, data.item3, data.item4 });
        Assert.Equal(0, data.diamond);
    }

    [Fact]
    public void TooFewGemsBuyNothingAndOpenOutOfDiamonds()
    {
        DataController.main.UpdateDiamond(8);
        ShopController shop = Open<ShopController>(PopupName.ShopSp3, PopupController.ActivePopupShopSp3);
        // With 8 gems this pack is refused: no item is given and no gems are spent. The
        // out-of-diamonds popup opens instead.
        shop.BuySpupport3(60);
        Engine.StepSeconds(0.5f);
        Assert.Equal(0, DataController.main.item3);
        Assert.Equal(8, DataController.main.diamond);
        Assert.True(Popup(PopupName.OutOfDiamon).activeSelf);
    }

    [Fact]
    public void RewardVideosGiveAGemFromTheShopAndTheMap()
    {
        Load("MapChooseBeach");
        // Each watched video adds one gem, and the map's gem label follows the balance whether the
        // video started from the map or from the shop.
        MapController.main.FreeGem();
        WatchVideo();
        Assert.Equal("1", MapController.main.textDiamond.text);

        ShopController shop = Open<ShopController>(PopupName.Shop, MapController.main.ShowShop);
        shop.RewardVideoButton();
        WatchVideo();
        Assert.Equal(2, DataController.main.diamond);
        Assert.Equal("2", MapController.main.textDiamond.text);

        // Escape on the shop closes it once its closing animation has run.
        shop.Escape();
        Engine.StepSeconds(0.5f);
        Assert.False(shop.gameObject.activeSelf);
    }

    [Fact]
    public void WithNoVideoReadyAWaitingOverlayShowsItOnceOneIs()
    {
        // With no reward video ready, asking for a free gem shows a waiting overlay that stays up
        // past two seconds and pays nothing. Once a video becomes ready, it is shown within a
        // second, and the overlay is gone after it pays one gem.
        PolyBaseApi.rewardReady = false;
        Load("MapChooseBeach");
        MapController.main.FreeGem();
        WaitLoading overlay = WaitLoading.main;
        Assert.True(overlay);
        Engine.StepSeconds(0.1f);
        Assert.Equal("Loading..", overlay.host.text);
        Engine.StepSeconds(2);
        Assert.True(overlay);
        Assert.Equal(0, DataController.main.diamond);

        PolyBaseApi.rewardReady = true;
        Engine.StepSeconds(1);
        WatchVideo();
        Assert.False(overlay);
        Assert.Equal(1, DataController.main.diamond);
    }

    [Fact]
    public void EscapeCancelsTheWaitingOverlayBeforeAnyPopup()
    {
        PolyBaseApi.rewardReady = false;
        Load("MapChooseBeach");
        ShopController shop = Open<ShopController>(PopupName.Shop, MapController.main.ShowShop);
        shop.RewardVideoButton();
        // Escape is expected to close the waiting overlay first and leave the shop open
        // underneath.
        Engine.PressKey(KeyCode.Escape);
        Engine.StepSeconds(0.5f);
        Assert.False(WaitLoading.main);
        Assert.True(shop.gameObject.activeSelf);
    }

    [Fact]
    public void AdRewardsPanelGivesEachRewardOncePerOpening()
    {
        PopupReceive receive = Open<PopupReceive>(PopupName.Receive1, PopupController.ActivePopupReceive1);
        // A second diamond request in the same opening pays nothing, so the balance is 2 rather
        // than 4; reopening the panel allows the diamonds again.
        receive.Get2Diamond();
        WatchVideo();
        receive.Get2Diamond();
        receive.Get1LuckyWheel();
        WatchVideo();
        Assert.Equal(2, DataController.main.diamond);
        Assert.Equal(1, DataController.main.luckyWheel);
        Engine.StepSeconds(0.5f);

        Open<PopupReceive>(PopupName.Receive1, PopupController.ActivePopupReceive1).Get2Diamond();
        WatchVideo();
        Assert.Equal(4, DataController.main.diamond);
    }
}
