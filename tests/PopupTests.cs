/*
 * Drives the popup system through the game's own controls and checks what a player would see. It
 * covers popups stacking and coming back on Escape, and sound and music switches that last across
 * scene loads. It also covers the pause, quit-level and restart chain during play, and the timed
 * toast message. Each test loads a scene or calls a controller, then advances the engine by frames
 * or seconds so animations can finish. It then asserts on active objects, sprite names and audio
 * state.
 */
using UnityEngine;
using Xunit;

public class PopupTests : GameTest
{
    [Fact]
    public void APopupOverAnotherStacksItAndClosingBringsItBack()
    {
        Load("MapChooseBeach");
        GameObject setting = Popup(PopupName.Setting), shop = Popup(PopupName.Shop);
        MapController.main.Setting();
        Engine.Step();
        Assert.True(PopupController.main.background.enabled);
        // Right after opening, the popup is still below full size; half a second later it is
        // expected to reach scale 1 within three decimal places.
        Assert.True(setting.transform.localScale.x < 1);
        Engine.StepSeconds(0.5f);
        Assert.Equal(1, setting.transform.localScale.x, 3);

        // Opening the shop over the settings hides the settings instead of closing them, so Escape
        // can bring them back in the reverse of the order they were opened.
        MapController.main.ShowShop();
        Engine.StepSeconds(0.5f);
        Assert.False(setting.activeSelf);
        Assert.True(shop.activeSelf);

        Engine.PressKey(KeyCode.Escape);
        Engine.StepSeconds(0.5f);
        Assert.False(shop.activeSelf);
        Assert.True(setting.activeSelf);

        Engine.PressKey(KeyCode.Escape);
        Engine.StepSeconds(0.5f);
        Assert.False(setting.activeSelf);
        Assert.False(PopupController.main.background.enabled);
        Assert.True(MapController.main);

        // With no popup left, Escape acts on the map itself: two frames later the map controller
        // is gone and an object named Rate exists.
        Engine.PressKey(KeyCode.Escape);
        Engine.Step(2);
        Assert.False(MapController.main);
        Assert.NotNull(GameObject.Find("Rate"));
    }

    [Fact]
    public void SettingsSwitchSoundAndMusicAndKeepThem()
    {
        Load("MapChooseBeach");
        PopupSetting setting = Open<PopupSetting>(PopupName.Setting, MapController.main.Setting);
        Assert.Equal("SoundOn", setting.sound.sprite.name);

        // Both switches are turned off, so music should stop, a button click should make no sound,
        // and the static checks should read both flags back as false.
        setting.SwitchSound();
        setting.SwitchMusic();
        Assert.Equal("SoundOff", setting.sound.sprite.name);
        Assert.Equal("MusicOff", setting.music.sprite.name);
        Assert.False(Controller.main.music.isPlaying);
        Controller.main.SoundButton();
        Assert.False(Controller.main.sound.isPlaying);
        Assert.False(PopupSetting.CheckSound() || PopupSetting.CheckMusic());

        setting.Resume();
        Engine.StepSeconds(0.5f);
        Assert.False(setting.gameObject.activeSelf);
        // Reloading the scene checks that the off state survives: music stays silent and the
        // settings popup reopens with the music-off sprite.
        Load("MapChooseBeach");
        Assert.False(Controller.main.music.isPlaying);
        setting = Open<PopupSetting>(PopupName.Setting, MapController.main.Setting);
        Assert.Equal("MusicOff", setting.music.sprite.name);

        setting.SwitchMusic();
        setting.SwitchSound();
        Assert.True(Controller.main.music.isPlaying);
        Controller.main.SoundButton();
        Assert.Equal("SoundButton", Controller.main.sound.clip.name);

        // With the shared controller cleared, switching music still has to update the saved flag
        // and the sprite, turning music off from its on state.
        Controller.main = null;
        setting.SwitchMusic();
        Assert.Equal("MusicOff", setting.music.sprite.name);
        Assert.False(PopupSetting.CheckMusic());
    }

    [Fact]
    public void PauseLeadsToQuitAndRestart()
    {
        Load("Gameplay");
        PopupSetting pause = Open<PopupSetting>(PopupName.Pause, PopupController.ActivePopupPause);
        Assert.True(PopupController.IsPopupPauseActive());
        // Going to the map from pause first asks for confirmation; Escape on that confirmation
        // returns to pause rather than leaving the level.
        pause.GotoMap();
        Engine.StepSeconds(0.5f);
        Assert.True(PopupController.IsPopupQuitLevelActive());

        PopupController.Escape();
        Engine.StepSeconds(0.5f);
        Assert.True(PopupController.IsPopupPauseActive());
        pause.Reload();
        Engine.StepSeconds(0.5f);
        Assert.True(Popup(PopupName.RestartLevel).activeSelf);
    }

    [Fact]
    public void QuitLevelGoesBackToTheMapWithNoPopupLeft()
    {
        Load("Gameplay");
        Open<PopupQuitLevel>(PopupName.QuitLevel, PopupController.ActivePopupQuitLevel).QuitLevel();
        Engine.StepSeconds(0.5f);
        // Quitting is expected to load the map and leave no popup recorded as active.
        Assert.True(MapController.main);
        Assert.False(PopupController.currentActive);
    }

    [Fact]
    public void ToastShowsItsTextFadesInAndGoes()
    {
        Dialog.ShowText("Hello");
        Assert.True(Dialog.main.gameObject.activeSelf);
        Assert.Equal("Hello", Dialog.main.text.text);
        // The toast starts fully transparent and fades to about 0.8 alpha within 0.3 seconds. Its
        // background is expected to be 210 wide for this short text, and it hides itself about two
        // seconds later.
        Assert.Equal(0, Dialog.main.render.color.a);
        Engine.StepSeconds(0.3f);
        Assert.Equal(0.8f, Dialog.main.render.color.a, 1);
        Assert.Equal(210, Dialog.main.render.rectTransform.sizeDelta.x);
        Engine.StepSeconds(2);
        Assert.False(Dialog.main.gameObject.activeSelf);
    }
}
