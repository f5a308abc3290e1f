/*
 * Drives the two loading screens through the test host. Each test builds a screen from bare
 * objects, steps frames or simulated seconds, and then reads the static pause and alive flags, the
 * levels the host was asked to load and the banner recorded on AdMob. Both tests call NoRunningAds
 * first, so the screen is built with no ad manager running.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : WorldTest
{
    // A tap whose press and release frames each hold a fixed step, where LoadingGame reads it.
    static void Tap()
    {
        Host.SetMouse(Vector3.zero, true);
        Host.Frame(0.02f);
        Host.SetMouse(Vector3.zero, false);
        Host.Frame(0.02f);
    }

    static void AssertBanner(AdMobBanner type, AdMobLocation location)
    {
        Assert.True(AdMob.BannerShown);
        Assert.Equal(type, AdMob.BannerType);
        Assert.Equal(location, AdMob.BannerLocation);
    }

    // A manager has begun once but none runs when the loading screen asks for its block.
    static void NoRunningAds()
    {
        Object.Destroy(Ads().gameObject);
        // Object.Destroy takes effect at the end of a frame, so this frame makes sure the manager
        // is gone before the screen is built.
        Host.Frame();
    }

    [Fact]
    public void TheLoadingScreenLoadsTheGameAfterThreeSecondsAndATapOnceReadyRemovesItAndItsAdBlock()
    {
        NoRunningAds();
        GameObject loadGame = Host.Prefab("LoadGame");
        loadGame.AddComponent<LoadGameLevel>();
        GameObject screen = Make("LoadingScreen");
        var loading = screen.AddComponent<LoadingGame>();
        loading.LoadGame = loadGame;
        loading.LoadingText = Make("LoadingText", screen);
        loading.Background = Make<tk2dSprite>("Background", screen);
        loading.Sponsor = Make<TextMesh>("Sponsor", screen);
        loading.PlayButton = Make<tk2dSprite>("PlayButton", screen);
        // The play button starts fully transparent, so the later alpha check of 1 shows that it
        // faded in.
        loading.PlayButton.color = new Color(1f, 1f, 1f, 0f);

        Host.Frame();
        Assert.NotEmpty(loading.Sponsor.text);
        Assert.False(loading.Sponsor.gameObject.active);
        Assert.True(UIStuff.Pause && LoadingGame.IsAlive);
        AssertBanner(AdMobBanner.IAB_MRREC, AdMobLocation.CENTER);

        // Timeline: 1 s, then the 0.04 s tap, then 1.8 s comes to 2.84 s, just under three, and no
        // level has loaded. The next 0.3 s passes three seconds and "Game" is requested.
        Host.Run(1f);
        Tap();
        Host.Run(1.8f);
        Assert.Empty(Host.Levels);
        Host.Run(0.3f);
        Assert.Equal(new[] { "Game" }, Host.Levels);
        // Loading the game level leaves the screen in place. The early tap at 1 s did not remove
        // it either.
        Assert.False(screen == null);
        Host.Run(1f);
        Assert.Equal(1f, loading.PlayButton.color.a);

        // With the button at full alpha, this tap destroys the screen, clears IsAlive and moves
        // the banner to the bottom strip.
        Tap();

        Assert.True(screen == null);
        Assert.False(LoadingGame.IsAlive);
        AssertBanner(AdMobBanner.BANNER, AdMobLocation.BOTTOM_CENTER);
    }

    [Fact]
    public void GameloadingWhitesOutTheScreenKeepsThePauseAndShowsTheAdLoadingBlock()
    {
        NoRunningAds();
        GameObject loading = Make("Gameloading");
        tk2dSprite whiteOut = Make<tk2dSprite>("WhiteOut", loading);
        whiteOut.color = new Color(1f, 1f, 1f, 0f);
        loading.AddComponent<Gameloading>();

        Host.Frame();
        // The pause is cleared after the first frame, so the check below shows that Gameloading
        // sets it again during the following second, not just on its first frame.
        UIStuff.Pause = false;
        Host.Run(1f);

        Assert.Equal(1f, whiteOut.color.a);
        Assert.True(UIStuff.Pause);
        AssertBanner(AdMobBanner.IAB_MRREC, AdMobLocation.CENTER);
    }
}
