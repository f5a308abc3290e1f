using System.Reflection;
using UnityEngine;
using Xunit;

public class AdsTests : WorldTest
{
    // The config request runs only until some manager of the process has begun; make this one ask.
    static void ForgetEarlierConfig()
    {
        const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
        typeof(JabberAdManager).GetField("AdsInitialized", flags).SetValue(null, false);
        typeof(JabberAdManager).GetField("m_admobId", flags).SetValue(null, null);
    }

    [Fact]
    public void AFailedConfigRequestFallsBackToDefaultsAndRunsBannersInterstitialsAndTheLoadingBlock()
    {
        ForgetEarlierConfig();
        JabberAdManager ads = JabSingleton<JabberAdManager>.Instance;

        FramesUntil(() => Host.Printed.Contains("SETTING DEFAULTS"));

        Assert.Equal("YOUR_ADMOB_PUBLISHER_ID", AdMob.PublisherId);
        Assert.True(AdMob.InterstitialLoaded);
        Assert.True(AdMob.BannerShown);
        Assert.Equal(AdMobBanner.BANNER, AdMob.BannerType);
        Assert.Equal(AdMobLocation.BOTTOM_CENTER, AdMob.BannerLocation);

        // Refresh and display times are 20-25 s each: hidden between 50 s and 60 s, shown again
        // between 75 s and 80 s.
        Host.Run(39.5f, 0.1f);
        Assert.True(AdMob.BannerShown);
        Host.Run(11f, 0.1f);
        Assert.False(AdMob.BannerShown);
        Host.Run(25f, 0.1f);
        Assert.True(AdMob.BannerShown);

        // The loading block's rectangle stays through the loop's hide (due by 100 s).
        ads.ShowLoadingBlock();
        Host.Run(25f, 0.1f);
        Assert.True(AdMob.BannerShown);
        Assert.Equal(AdMobBanner.IAB_MRREC, AdMob.BannerType);
        Assert.Equal(AdMobLocation.CENTER, AdMob.BannerLocation);
        ads.HideLoadingBlock();
        Assert.True(AdMob.BannerShown);
        Assert.Equal(AdMobBanner.BANNER, AdMob.BannerType);
        Assert.Equal(AdMobLocation.BOTTOM_CENTER, AdMob.BannerLocation);

        // Each shown interstitial is dismissed at once and the next one is loaded.
        int shown = AdMob.InterstitialsShown;
        ads.ShowGameLose();
        ads.ShowGameExit();
        Assert.Equal(shown + 2, AdMob.InterstitialsShown);
        Assert.True(AdMob.InterstitialLoaded);
    }

    [Fact]
    public void TheSingletonKeepsOneInstanceAndIsAliveMakesNone()
    {
        Assert.False(JabSingleton<JabberAdManager>.IsAlive);
        Assert.Null(Object.FindObjectOfType(typeof(JabberAdManager)));

        GameObject placed = Make("Ads");
        JabberAdManager inScene = placed.AddComponent<JabberAdManager>();
        Assert.True(JabSingleton<JabberAdManager>.IsAlive);
        Assert.Same(inScene, JabSingleton<JabberAdManager>.Instance);

        Object.Destroy(placed);
        Host.Frame();
        Assert.False(JabSingleton<JabberAdManager>.IsAlive);
        JabberAdManager made = JabSingleton<JabberAdManager>.Instance;
        Assert.NotSame(inScene, made);
        Assert.Same(made, JabSingleton<JabberAdManager>.Instance);
        Assert.True(JabSingleton<JabberAdManager>.IsAlive);
    }
}
