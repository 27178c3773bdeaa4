/*
 * Tests the repair screens built on Google Mobile Ads interstitials and Unity Ads rewarded videos.
 * Repair loads armor and nitro from prefs, shows one interstitial at start and refills both to 100
 * only for a finished video. repairMP does the same for armorMP but shows its interstitial only
 * when the showAds pref is set. Advertisement.outcome and ready decide how each ShowRewardedAd
 * call ends.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RepairTests : World
{
    [Fact]
    public void Repair_shows_the_save_and_one_interstitial_and_a_watched_video_refills()
    {
        PlayerPrefs.SetFloat("armor", 20f);
        PlayerPrefs.SetFloat("nitro", 10f);
        Repair repair = Wire(Add<Repair>());
        // Within 0.1 s the saved 20 and 10 appear and exactly one interstitial has been shown.
        Engine.Run(0.1f);
        Assert.Equal(new[] { 20f, 10f }, new[] { repair.armor.value, repair.nitro.value });
        Assert.Equal(1, InterstitialAd.shown);
        Assert.False(repair.error.activeSelf);

        Advertisement.outcome = ShowResult.Failed;
        // A failed video shows the error panel. A finished one sets both sliders and both prefs to
        // 100 and hides the error panel.
        repair.ShowRewardedAd();
        Assert.True(repair.error.activeSelf);
        Advertisement.outcome = ShowResult.Finished;
        repair.ShowRewardedAd();
        Assert.Equal(new[] { 100f, 100f, 100f, 100f }, new[] { repair.armor.value, repair.nitro.value, PlayerPrefs.GetFloat("armor"), PlayerPrefs.GetFloat("nitro") });
        Assert.False(repair.error.activeSelf);
    }

    [Fact]
    public void Repair_gives_nothing_for_a_skipped_video_or_when_none_is_ready()
    {
        PlayerPrefs.SetFloat("armor", 20f);
        Repair repair = Wire(Add<Repair>());
        Engine.Frame();
        Advertisement.outcome = ShowResult.Skipped;
        // Neither a skipped video nor a call with no video ready changes the saved 20 or shows the
        // error.
        repair.ShowRewardedAd();
        Advertisement.outcome = ShowResult.Finished;
        Advertisement.ready = false;
        repair.ShowRewardedAd();
        Assert.Equal(20f, repair.armor.value);
        Assert.Equal(20f, PlayerPrefs.GetFloat("armor"));
        Assert.False(repair.error.activeSelf);
    }

    [Fact]
    public void Multiplayer_repair_shows_an_interstitial_only_when_asked_and_refills_armorMP()
    {
        PlayerPrefs.SetFloat("armorMP", 30f);
        repairMP repair = Wire(Add<repairMP>());
        Engine.Run(0.1f);
        Assert.Equal(30f, repair.armorMP.value);
        Assert.Equal(0, InterstitialAd.shown);
        // With showAds at 1, the next update shows one interstitial and resets the flag to 0, so
        // one request gives one ad.
        PlayerPrefs.SetInt("showAds", 1);
        Engine.Run(0.1f);
        Assert.Equal(1, InterstitialAd.shown);
        Assert.Equal(0, PlayerPrefs.GetInt("showAds"));

        Advertisement.outcome = ShowResult.Skipped;
        repair.ShowRewardedAd();
        Assert.Equal(30f, PlayerPrefs.GetFloat("armorMP"));
        Advertisement.outcome = ShowResult.Finished;
        repair.ShowRewardedAd();
        Assert.Equal(new[] { 100f, 100f, 100f }, new[] { repair.armorMP.value, repair.nitroMP.value, PlayerPrefs.GetFloat("armorMP") });
    }
}
