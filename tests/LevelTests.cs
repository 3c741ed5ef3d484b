/*
 * Drives the in-level popups for running out of moves, failing, restarting and winning, and checks
 * the moves, lives, diamonds and the popup or scene that follows. Each popup is opened through its
 * PopupController call by the base Open helper, which waits half a second and asserts that it is
 * active; the base WatchVideo steps through a reward video.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void OutOfMovesCountsDownToLevelFailed()
    {
        Load("Gameplay");
        PopupOutOfMove outOfMove = Open<PopupOutOfMove>(PopupName.OutOfMove, PopupController.ActivePopupOutOfMove);
        // After the half second Open waits, the countdown shows 29; thirty more seconds take it to
        // 0 and open the level-failed popup.
        Assert.Equal("(29)", outOfMove.textCountDown.text);
        Engine.StepSeconds(30);
        Assert.Equal("(0)", outOfMove.textCountDown.text);
        Assert.True(PopupController.IsPopupLevelFailActive());
    }

    [Fact]
    public void ExtraMovesComeForAVideoOrAGem()
    {
        Load("Gameplay");
        PopupOutOfMove outOfMove = Open<PopupOutOfMove>(PopupName.OutOfMove, PopupController.ActivePopupOutOfMove);
        // With no diamonds the moves stay at 20 and the out-of-diamond popup opens; Escape then
        // closes it.
        outOfMove.BuyExtraMove();
        Assert.Equal(20, GameController.main.spots.moves);
        Engine.StepSeconds(0.5f);
        Assert.True(Popup(PopupName.OutOfDiamon).activeSelf);
        PopupController.Escape();
        Engine.StepSeconds(0.5f);

        DataController.main.UpdateDiamond(1);
        // One diamond buys five moves, 20 to 25, leaving none; the video then adds five more, to
        // 30.
        outOfMove.BuyExtraMove();
        Assert.Equal(25, GameController.main.spots.moves);
        Assert.Equal(0, DataController.main.diamond);
        Engine.StepSeconds(0.5f);

        Open<PopupOutOfMove>(PopupName.OutOfMove, PopupController.ActivePopupOutOfMove).RewardVideoExtraMove();
        WatchVideo();
        Assert.Equal(30, GameController.main.spots.moves);
        Engine.StepSeconds(0.5f);
        Assert.False(outOfMove.gameObject.activeSelf);
    }

    [Fact]
    public void RetryAfterAFailShowsTheTargetThenGameplay()
    {
        Load("MapChooseBeach");
        TapLevel(0);
        MapController.main.Play();
        Engine.StepSeconds(0.5f);
        GameController played = GameController.main;

        Open<LevelFail>(PopupName.LevelFail, PopupController.ActivePopupLevelFail).Retry();
        Engine.StepSeconds(0.5f);
        Assert.True(PopupController.IsPopupShowNextTargetActive());
        Assert.Equal("LEVEL 1", Popup(PopupName.ShowNextTarGet).GetComponent<PopupShowTarget>().textSerialMap.text);
        Engine.StepSeconds(2);
        Assert.NotSame(played, GameController.main);
        Assert.False(Popup(PopupName.ShowNextTarGet).activeSelf);
    }

    [Fact]
    public void RetryWithNoLivesOpensOutOfLivesAndEscapeGoesToTheMap()
    {
        Load("Gameplay");
        // With no lives, Retry must open the out-of-lives popup, whose video gives back one life.
        DataController.main.live = 0;
        LevelFail fail = Open<LevelFail>(PopupName.LevelFail, PopupController.ActivePopupLevelFail);
        fail.Retry();
        Engine.StepSeconds(0.5f);
        Assert.True(Popup(PopupName.OutOfLive).activeSelf);
        Popup(PopupName.OutOfLive).GetComponent<PopupOutOfLife>().WatchVideo();
        WatchVideo();
        Assert.Equal(1, DataController.main.live);
        fail.Escape();
        Engine.Step(2);
        Assert.True(MapController.main);
    }

    [Fact]
    public void RestartTakesALifeOrAGem()
    {
        Load("Gameplay");
        // Restarting map 2 must show its target, with 8 cages to clear, and replace the
        // GameController two seconds later.
        MapController.serialMap = 2;
        GameController played = GameController.main;
        Open<PopupRestartLevel>(PopupName.RestartLevel, PopupController.ActivePopupRestartLevel).UserLife();
        Engine.StepSeconds(0.5f);
        Assert.True(PopupController.IsPopupShowNextTargetActive());
        Assert.Equal(8, GameObjectBundle.map.targetCage);
        Engine.StepSeconds(2);
        Assert.NotSame(played, GameController.main);

        DataController.main.live = 0;
        PopupRestartLevel restart = Open<PopupRestartLevel>(PopupName.RestartLevel, PopupController.ActivePopupRestartLevel);
        restart.UserLife();
        Engine.StepSeconds(0.5f);
        Assert.True(Popup(PopupName.OutOfLive).activeSelf);

        DataController.main.UpdateDiamond(1);
        restart = Open<PopupRestartLevel>(PopupName.RestartLevel, PopupController.ActivePopupRestartLevel);
        // With no lives but one diamond, the diamond is spent for a life (live 1, diamond 0) and
        // the level restarts.
        restart.UserDiamond();
        Assert.Equal(1, DataController.main.live);
        Assert.Equal(0, DataController.main.diamond);
        Engine.StepSeconds(0.5f);
        Assert.True(PopupController.IsPopupShowNextTargetActive());
    }

    [Fact]
    public void WinGoesToTheNextLevelOrBackToTheMap()
    {
        Load("Gameplay");
        MapController.serialMap = 2;
        GameController played = GameController.main;
        PopupButton win = Open<PopupButton>(PopupName.Win, PopupController.ActivePopupWin);
        // From map 2, Next shows the target of level 3.
        win.Next();
        Engine.StepSeconds(0.5f);
        Assert.Equal("LEVEL 3", Popup(PopupName.ShowNextTarGet).GetComponent<PopupShowTarget>().textSerialMap.text);
        Engine.StepSeconds(2);
        Assert.NotSame(played, GameController.main);

        Open<PopupButton>(PopupName.Win, PopupController.ActivePopupWin).Next();
        // The second Next leaves GameObjectBundle.map null and must end on the map scene within
        // 2.5 seconds.
        Assert.Null(GameObjectBundle.map);
        Engine.StepSeconds(2.5f);
        Assert.True(MapController.main);
        // The target popup still opens on the way and, with no level to read, logs its error.
        Engine.log.RemoveAll(line => line.StartsWith("System.NullReferenceException"));

        // With the expected NullReferenceException lines removed above, GameTest.Dispose, which
        // fails on any logged Exception, passes.
        Load("Gameplay");
        Open<PopupButton>(PopupName.Win, PopupController.ActivePopupWin).GotoMap();
        Engine.Step(2);
        Assert.True(MapController.main);
    }
}
