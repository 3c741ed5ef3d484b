/*
 * Checks home-side features from the Loading scene the base class starts in: choosing a map theme,
 * the rate and share buttons, and the ad calls. Outcomes are read from PlayerPrefs, scene state
 * and the engine log, where opened URLs, Android intents, ad calls and analytics events appear as
 * text.
 */
using UnityEngine;
using Xunit;

public class HomeAndAdsTests : GameTest
{
    [Fact]
    public void ChoosingAThemeSavesItReloadsTheMapAndCreatesItsPrefab()
    {
        Load("MapChooseBeach");
        PopupThemesController themes = Open<PopupThemesController>(PopupName.ThemesChoose, MapController.main.ButtonThemes);
        themes.Candy();
        Assert.NotNull(GameObject.Find("ThemeCandy(Clone)"));
        Engine.StepSeconds(0.5f);
        Assert.Equal("Candy", PlayerPrefs.GetString("Themes"));
        Assert.True(Logged("Scene loaded: MapChooseCandy"));
        Assert.True(MapController.main);
        Assert.False(themes.gameObject.activeSelf);

        themes = Open<PopupThemesController>(PopupName.ThemesChoose, MapController.main.ButtonThemes);
        themes.Candy();
        // Cancel after Candy must load no further map: the log still holds just two map loads, the
        // Beach load of this test and the Candy reload.
        themes.Cancel();
        Engine.StepSeconds(0.5f);
        Assert.False(themes.gameObject.activeSelf);
        Assert.Equal(2, Engine.log.FindAll(l => l.Contains("Scene loaded: MapChoose")).Count);
    }

    [Fact]
    public void HighRatingsOpenTheStorePageAndLowOnesAFeedbackMail()
    {
        Rate rate = GameObject.Find("Rate").GetComponent<Rate>();
        // Rating stays disabled until a star is picked, and every star starts in the dark colour.
        Assert.False(rate.RateBtn.interactable);
        Assert.Equal(ColorController.main.colorDark, rate.star1.color);
        rate.Star4();
        Assert.Equal("4 Star", rate.starTxt.text);
        Assert.Equal(Color.white, rate.star4.color);
        Assert.Equal(ColorController.main.colorDark, rate.star5.color);
        rate.RateButton();
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id="));
        Assert.True(PlayerPrefs.HasKey("Rate"));

        // Three stars lead to a feedback mail through an Android send intent instead of the store
        // page, and close the rate panel.
        rate.Star3();
        rate.RateButton();
        Engine.Step();
        Assert.True(Logged("startActivity(android.content.Intent().createChooser(android.content.Intent(){setAction(ACTION_SEND), setType(message/rfc822), putExtra(EXTRA_SUBJECT, Feedback"));
        Assert.False(rate.gameObject.activeSelf);
    }

    [Fact]
    public void ShareSendsTheGameLinkAsText()
    {
        Rate host = GameObject.Find("Rate").GetComponent<Rate>();
        Share.OnAndroidTextSharingClick(host);
        RateAndShare.OnAndroidTextSharingClick(host);
        Engine.Step();
        Assert.True(Logged("setType(text/plain), putExtra(EXTRA_SUBJECT, GodLine), putExtra(EXTRA_TEXT, https://play.google.com"));
        Assert.True(Logged("putExtra(EXTRA_SUBJECT, Amazing Dots)"));
        Assert.Equal("SoundButton", Controller.main.sound.clip.name);
        RateAndShare.Rate();
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id="));
    }

    [Fact]
    public void AdsSetUpShowABannerAnInterstitialOnResumeAndOneShotRewards()
    {
        Assert.True(Logged("Ad SDK stand-in: init"));
        Assert.True(Logged("banner shown banner"));
        Engine.Pause(true);
        Engine.Pause(false);
        Assert.True(Logged("interstitial shown interstitial"));
        Engine.Step(3);

        int rewards = 0, closes = 0;
        // Returns true when a video is shown; the second call passes no callback, so the counts
        // stay at one reward and one interstitial close.
        Assert.True(Ads.main.ShowRewardBasedVideo(() => rewards++));
        WatchVideo();
        Ads.main.ShowRewardBasedVideo();
        WatchVideo();
        Assert.True(Ads.main.ShowVideoInters(() => closes++));
        WatchVideo();
        Assert.Equal(1, rewards);
        Assert.Equal(1, closes);

        Load("Loading");
        Assert.True(Ads.main.ShowRewardBasedVideo(() => rewards++));
        WatchVideo();
        Assert.Equal(2, rewards);
        Assert.Equal(4, Engine.log.FindAll(l => l == "Analytics event: Reward_video_rewarded").Count);

        // Once the ad SDK reports no reward video ready, the call must return false.
        Polymer.PolyBaseApi.rewardReady = false;
        Assert.False(Ads.main.ShowRewardBasedVideo(() => rewards++));
    }
}
