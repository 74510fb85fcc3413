using System;
using System.Reflection;
using SDK.Api;
using SDK.Common;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void Ads_load_at_start_and_again_after_each_show()
    {
        // Before any ad has loaded, the failure callback runs at once, inside ShowRewardVideo.
        bool failed = false;
        AdManager.ShowRewardVideo(() => { }, () => failed = true);
        Assert.True(failed);
        // Both SDK ads finish loading within 2.5 s of start.
        Do("wait 2.5");
        Assert.True(AdManager.interstitial.isLoaded);
        Assert.True(AdManager.rewardBasedVideo.isLoaded);
        InterstitialAdControl shown = AdManager.interstitial;
        AdManager.ShowAdUnit();
        // Showing the interstitial replaces the control with a new one, which loads the next ad.
        Assert.NotSame(shown, AdManager.interstitial);
        bool rewarded = false;
        // A null failure callback is accepted while an ad is loaded.
        AdManager.ShowRewardVideo(() => rewarded = true, null);
        // The reward is deferred: it has not run when ShowRewardVideo returns, but has within 0.5
        // s.
        Assert.False(rewarded);
        Do("wait 0.5");
        Assert.True(rewarded);
        Assert.True(AdManager.interstitial.isLoaded);
        Assert.True(AdManager.rewardBasedVideo.isLoaded);
    }

    [Fact]
    public void The_interstitial_retries_until_the_fourth_failure()
    {
        // Failures 1 to 3 each swap in a fresh control to retry; the fourth leaves the failed
        // control in place.
        for (int failure = 1; failure <= 4; failure++)
        {
            InterstitialAdControl failed = AdManager.interstitial;
            ((IAdListener)failed).onError("start_app", "no fill");
            // True for failures 1 to 3, where a new control is expected.
            Assert.Equal(failure < 4, failed != AdManager.interstitial);
        }
    }

    [Fact]
    public void An_interstitial_shows_on_the_menu_after_a_song_from_level_7()
    {
        Do("play songs 1", "back");
        // Below level 7 (HighestLevel in PlayerPrefs), finishing a song and going back sets no ad.
        Assert.False(AdManager.checkShowAds);
        PlayerPrefs.SetInt("HighestLevel", 7);
        Do("play songs 1", "back");
        Assert.True(AdManager.checkShowAds);
    }

    [Fact]
    public void Sdk_controls_pass_calls_to_the_client_and_raise_its_callbacks()
    {
        BannerAdControl banner = new BannerAdControl();
        banner.showBanner(2);
        // The private field is read by name, so renaming "client" breaks this test.
        BannerAdClient client = (BannerAdClient)typeof(BannerAdControl).GetField("client", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(banner);
        Assert.True(client.shown);
        Assert.Equal(2, client.position);
        banner.hideBanner();
        Assert.False(client.shown);

        InterstitialAdControl inter = new InterstitialAdControl();
        string loaded = null, dismissed = null;
        inter.AdLoaded += (s, e) => loaded = e.param;
        inter.AdDismissed += (s, e) => dismissed = e.param;
        inter.loadAds("menu");
        inter.showAds("pause");
        Assert.True(inter.isLoaded);
        // The parameter passed to loadAds comes back in AdLoaded, and the one passed to showAds in
        // AdDismissed, before the calls return.
        Assert.Equal("menu", loaded);
        Assert.Equal("pause", dismissed);

        RewaredAdControl reward = new RewaredAdControl();
        int events = 0;
        reward.AdRewardedVideoAdLoaded += (s, e) => events++;
        reward.AdRewardedFinish += (s, e) => events += 10;
        reward.loadAndShowRewarded("unit");
        Assert.True(reward.isLoaded);
        // Loaded adds 1 and finish adds 10, so 11 means each was raised exactly once; a double
        // raise would give 12 or 21.
        Assert.Equal(11, events);
    }
}
