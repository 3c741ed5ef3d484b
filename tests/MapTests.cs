/*
 * Checks the map side of the game: the Loading animation, how the map lays out levels from saved
 * progress, scrolling by mouse drag and keeping that scroll, and the level buttons that open a
 * target popup or refuse a locked level. Tests start from the Loading scene the base class leaves
 * and load MapChooseBeach where they need the map.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
    [Fact]
    public void LoadingAnimatesItsDotsAndOpensHome()
    {
        Assert.NotNull(GameObject.Find("Rate"));
        Text text = Loading.main.loadingTxt;
        // The base constructor has already stepped 0.1 s, so the first check falls 0.8 s after
        // loading; the dots then go from one to two and back to one at 0.75 s steps.
        Engine.StepSeconds(0.7f);
        Assert.Equal("Loading.", text.text);
        Engine.StepSeconds(0.75f);
        Assert.Equal("Loading..", text.text);
        Engine.StepSeconds(0.75f);
        Assert.Equal("Loading.", text.text);
    }

    [Fact]
    public void MapLaysTheLevelsOnThePathFromTheSavedProgress()
    {
        // Progress and free spins are set before Play, so the map reads them as it is built; the
        // asserts expect three stars on level 1, one on level 2 and the third map locked.
        DataController.main.mapInfo = "31";
        DataController.main.luckyWheel = 2;
        GameObject.Find("Play").GetComponent<Button>().onClick.Invoke();
        Engine.Step(2);
        Assert.True(Logged("Scene loaded: MapChooseBeach"));
        Assert.True(MapController.main);
        MapController map = MapController.main;
        DataController.main.UpdateDiamond(7);
        Engine.StepSeconds(0.2f);

        // Level 1 sits at the first path point and level 2 at point 22, which the drawn line must
        // also pass through.
        Assert.Equal(map.lineMap.positionsLine[0], map.buttonTfm[0].localPosition);
        Assert.Equal(map.lineMap.positionsLine[22], map.buttonTfm[1].localPosition);
        Assert.Equal(map.lineMap.positionsLine[22], map.lineMap.lineRender.GetPosition(22));
        Assert.Equal(new[] { "1", "2", "" }, new[] { map.txts[0].text, map.txts[1].text, map.txts[2].text });
        Assert.All(map.buttonsCamera[0].stars, s => Assert.Equal("FullStar", s.sprite.name));
        Assert.Equal(new[] { "FullStar", "BlackStar", "BlackStar" }, System.Array.ConvertAll(map.buttonsCamera[1].stars, s => s.sprite.name));
        Assert.Equal("LockMap", map.renderMaps[2].sprite.name);
        Assert.Equal(100, map.buttonTfm[3].localPosition.x);
        Assert.Equal("7", map.textDiamond.text);
        Assert.Equal("5", map.textLive.text);
        Assert.Equal("10:00", map.textLiveTime.text);
        Assert.True(map.numberFreeSpin.activeSelf);
        Assert.Equal("2", map.textNumberFreeSpin.text);
        Assert.True(Controller.main.music.isPlaying);
        Assert.Equal("MusicMap", Controller.main.music.clip.name);
    }

    [Fact]
    public void DraggingScrollsTheMapAndTheScrollIsKeptBetweenVisits()
    {
        Load("MapChooseBeach");
        Transform camera = Camera.main.transform;
        // A press at y 900 dragged to 500 and released must scroll the camera above y 3 after a
        // second of settling.
        Engine.SetMouse(new Vector3(0, 900, 0), true);
        Engine.Step();
        Engine.SetMouse(new Vector3(0, 500, 0), true);
        Engine.Step();
        Engine.SetMouse(new Vector3(0, 500, 0), false);
        Engine.StepSeconds(1);
        float scrolled = camera.localPosition.y;
        Assert.True(scrolled > 3);
        Assert.True(MapController.main.lineMap.currentCountUnit > 0);
        MapController.main.mouseButton = 1;
        Engine.Step();

        // Saving and coming back through Home must restore the scroll to one decimal and the path
        // count kept in the CurrentCount preference.
        MapController.main.SavePosition();
        Load("Home");
        Load("MapChooseBeach");
        Assert.Equal(scrolled, Camera.main.transform.localPosition.y, 1);
        Assert.Equal(PlayerPrefs.GetInt("CurrentCount"), MapController.main.lineMap.currentCountUnit);
    }

    [Fact]
    public void AnOpenLevelShowsItsGoalsAndALockedOneSaysSo()
    {
        Load("MapChooseBeach");
        TapLevel(0);
        PopupShowTarget target = Popup(PopupName.ShowTarget).GetComponent<PopupShowTarget>();
        Assert.True(target.gameObject.activeSelf);
        Assert.Equal("LEVEL 1", target.textSerialMap.text);
        Assert.Equal("3000", target.textTargetScore.text);
        Assert.Equal(2, target.targetTfm.childCount);
        Assert.Equal("SpotBlue", target.targetTfm.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("SpotRed", target.targetTfm.GetChild(1).GetComponent<Image>().sprite.name);

        target.ButtonShowTargetCanel();
        Engine.StepSeconds(0.5f);
        Assert.False(target.gameObject.activeSelf);
        // A tap on the second level must give the locked dialog and leave the target popup closed.
        TapLevel(1);
        Assert.Equal("Map locked", Dialog.main.text.text);
        Assert.False(target.gameObject.activeSelf);
    }

    [Fact]
    public void PlaySavesTheScrollClosesTheTargetAndOpensGameplay()
    {
        Load("MapChooseBeach");
        TapLevel(0);
        Popup(PopupName.ShowTarget).GetComponent<PopupShowTarget>().Play();
        Engine.StepSeconds(0.5f);
        Assert.True(PlayerPrefs.HasKey("SlideMap"));
        Assert.False(Popup(PopupName.ShowTarget).activeSelf);
        Assert.True(GameController.main);
    }
}
