/*
 * Tests the lucky wheel and the lives system. For the wheel, it covers a free spin that pays the
 * sector where the wheel stops and can be doubled by a video, and a spin paid for with a video.
 * For lives, it covers refilling from a saved timestamp and getting lives back by video or buying
 * them with gems. Prize checks compare the player's balances, listed in a fixed order, against a
 * table of what each sector pays.
 */
using System;
using UnityEngine;
using Xunit;

public class WheelAndLivesTests : GameTest
{
    /// <summary>
    /// Its order has to match the sector table so that a table row can be compared with it
    /// directly.
    /// </summary>
    static int[] Prizes()
    {
        DataController d = DataController.main;
        return new[] { d.diamond, d.item1, d.item2, d.item3, d.item4 };
    }

    /// <summary>
    /// What each of the eight sectors pays: gems, then support items 1 to 4.
    /// </summary>
    static readonly int[][] sectorPrizes =
    {
        new[] { 5, 0, 0, 0, 0 }, new[] { 0, 1, 0, 0, 0 }, new[] { 0, 0, 0, 1, 0 }, new[] { 1, 0, 0, 0, 0 },
        new[] { 0, 3, 0, 0, 0 }, new[] { 0, 0, 0, 0, 1 }, new[] { 3, 0, 0, 0, 0 }, new[] { 0, 0, 1, 0, 0 },
    };

    [Fact]
    public void AFreeSpinPaysTheSectorItStopsOnAndAVideoDoublesIt()
    {
        DataController.main.luckyWheel = 1;
        Load("MapChooseBeach");
        MapController.main.LuckyWheel();
        Engine.StepSeconds(0.5f);
        PopupLuckyWheel popup = Popup(PopupName.LuckyWheel).GetComponent<PopupLuckyWheel>();
        Assert.True(popup.buttonSpin[0].activeSelf);

        // The first free spin uses up the one saved free spin, setting it to 0, and swaps in the
        // video spin button. A second press while the wheel turns only shows a toast.
        popup.FreeSpin();
        Assert.Equal(0, PlayerPrefs.GetInt("LuckyWheel", -1));
        Assert.True(popup.buttonSpin[1].activeSelf);
        Engine.Step();
        popup.FreeSpin();
        Assert.Equal("Prize wheel is wheeling", Dialog.main.text.text);
        Engine.StepSeconds(4);
        Assert.False(popup.luckyWheel.IsWheeling());

        // Each sector spans 45 degrees, so the resting angle picks the row: for example 100
        // degrees gives 100 / 45 = 2, the row that pays one item 3.
        int sector = (int)(popup.luckyWheel.transform.localRotation.eulerAngles.z / 45);
        Assert.Equal(sectorPrizes[sector], Prizes());
        Assert.True(popup.popupReceive.activeSelf);
        Assert.True(PopupLuckyWheel.popupReceiverActive);

        // Doubling after a video leaves each balance at twice the sector's prize, for example 5
        // gems become 10, and closes the receive panel.
        popup.GetX2();
        WatchVideo();
        Assert.Equal(Array.ConvertAll(sectorPrizes[sector], p => p * 2), Prizes());
        Assert.False(popup.popupReceive.activeSelf);
    }

    [Fact]
    public void WithNoFreeSpinTheWheelSpinsForAVideo()
    {
        PopupLuckyWheel popup = Open<PopupLuckyWheel>(PopupName.LuckyWheel, PopupController.ActivePopupLuckyWheel);
        Assert.True(popup.buttonSpin[1].activeSelf);
        popup.Spin();
        WatchVideo();
        Assert.True(popup.luckyWheel.IsWheeling());
    }

    [Fact]
    public void LivesComeBackOverTimeWithATimer()
    {
        DataController.main.live = 2;
        DataController.main.SaveLive();
        // The timestamp is stored as text holding the DateTime's binary form, set 1300 seconds in
        // the past. With the ten minutes per life that the out-of-lives timer shows, that is two
        // lives (1200 seconds) plus 100 seconds toward the next one. So 2 lives become 4, and the
        // map shows 08:20, or 08:19 if a second passes.
        PlayerPrefs.SetString("LiveTime", DateTime.Now.AddSeconds(-1300).ToBinary().ToString());
        DataController data = Restarted();
        data.UpdateLive();
        Assert.Equal(4, data.live);
        Assert.Equal(100, data.liveTime, 0);

        Load("MapChooseBeach");
        Engine.StepSeconds(0.2f);
        Assert.Equal("4", MapController.main.textLive.text);
        Assert.Matches("^08:(20|19)$", MapController.main.textLiveTime.text);

        // From 4 lives the same 1300 seconds would add two, but lives stop at 5 and the leftover
        // time is dropped.
        data.liveTime = 0;
        PlayerPrefs.SetString("LiveTime", DateTime.Now.AddSeconds(-1300).ToBinary().ToString());
        data = Restarted();
        data.UpdateLive();
        Assert.Equal(5, data.live);
        Assert.Equal(0, data.liveTime, 1);
    }

    [Fact]
    public void OutOfLivesGivesALifeForAVideoAndReopensTheLevel()
    {
        DataController.main.live = 0;
        DataController.main.SaveLive();
        Load("MapChooseBeach");
        // Tapping a level with no lives opens the out-of-lives popup instead of the level target,
        // with a fresh ten-minute timer.
        TapLevel(0);
        PopupOutOfLife outOfLife = Popup(PopupName.OutOfLive).GetComponent<PopupOutOfLife>();
        Assert.True(outOfLife.gameObject.activeSelf);
        Assert.False(Popup(PopupName.ShowTarget).activeSelf);
        Assert.Matches("^(10:00|09:59)$", outOfLife.timeNextLife.text);

        // The video gives one life and then opens the level's target popup that the tap was
        // blocked from.
        outOfLife.WatchVideo();
        WatchVideo();
        Engine.StepSeconds(0.5f);
        Assert.Equal(1, DataController.main.live);
        Assert.True(Popup(PopupName.ShowTarget).activeSelf);
    }

    [Fact]
    public void FiveLivesCostFiveGems()
    {
        DataController.main.live = 1;
        DataController.main.UpdateDiamond(4);
        Load("MapChooseBeach");
        MapController.main.PopupBuyLive();
        Engine.StepSeconds(0.5f);
        PopupOutOfLife outOfLife = Popup(PopupName.OutOfLive).GetComponent<PopupOutOfLife>();
        // Full lives cost 5 gems. With 4 gems nothing changes. With 5 the lives fill to 5, the
        // balance drops to 0, and the lives survive a restart.
        outOfLife.BuyFullLive();
        Assert.Equal(1, DataController.main.live);
        Assert.Equal(4, DataController.main.diamond);

        DataController.main.UpdateDiamond(1);
        outOfLife.BuyFullLive();
        Assert.Equal(5, DataController.main.live);
        Assert.Equal(0, DataController.main.diamond);
        Assert.Equal(5, Restarted().live);
    }
}
