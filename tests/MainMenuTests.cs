/*
 * Exercises the main menu. The constructor lays out six UIButtons down a "MainMenu" object, adds a
 * text label under MoreGames, attaches mainmenu and runs one frame so the menu has started. Each
 * test then clicks a child found by name and checks what the host recorded: levels asked for, URLs
 * opened, a quit call, and the static health, pause and ad flags.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : WorldTest
{
    readonly GameObject menu;

    public MainMenuTests()
    {
        menu = Make("MainMenu");
        string[] names = { "PlayGame", "MoreGames", "Rate", "QuitGame", "Twitter", "DisableAds" };
        for (int i = 0; i < names.Length; i++)
            Button<UIButton>(names[i], menu, 0f, 14f - 2f * i);
        // The escape test later expects this label to read "More Games".
        Make<tk2dTextMesh>("Label", menu.transform.Find("MoreGames").gameObject);
        menu.AddComponent<mainmenu>();
        Host.Frame();
    }

    GameObject Child(string name) { return menu.transform.Find(name).gameObject; }

    [Fact]
    public void PlayGameRefillsHealthUnpausesAndAsksForTheLoadScreen()
    {
        Healthbar.Health = 0f;
        UIStuff.Pause = true;

        Click(Child("PlayGame"));

        Assert.Equal(new[] { "GameLoadScreen" }, Host.Levels);
        Assert.Equal(Healthbar.MaximumHealth, Healthbar.Health);
        Assert.False(UIStuff.Pause);
    }

    [Fact]
    public void MoreGamesRateAndTwitterOpenTheirPages()
    {
        Click(Child("MoreGames"));
        Click(Child("Rate"));
        Click(Child("Twitter"));

        // Each click adds one URL in click order, so indices 0, 1 and 2 belong to MoreGames, Rate
        // and Twitter.
        Assert.Equal(3, Host.Urls.Count);
        Assert.Contains("mobappbox", Host.Urls[0]);
        Assert.Contains("play.google.com", Host.Urls[1]);
        Assert.Contains("twitter.com", Host.Urls[2]);
    }

    [Fact]
    public void QuitGameRemovesItsButtonShowsTheExitAdAndQuitsThreeSecondsLater()
    {
        Ads();
        int shown = AdMob.InterstitialsShown;

        Click(Child("QuitGame"));

        Assert.Null(menu.transform.Find("QuitGame"));
        Assert.Equal(shown + 1, AdMob.InterstitialsShown);
        // At 2.5 s the quit has not happened yet. After 1 s more, 3.5 s in all, it has, which
        // brackets the three-second delay.
        Host.Run(2.5f);
        Assert.False(Host.QuitCalled);
        Host.Run(1f);
        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void EscapeRemovesTheWebViewThatBlocksPlayGame()
    {
        // While a UniWebView sits on the menu, the PlayGame click asks for no level.
        menu.AddComponent<UniWebView>();
        Click(Child("PlayGame"));
        Assert.Empty(Host.Levels);

        Host.PressKey(KeyCode.Escape);
        // Destroy only takes effect at the end of a frame, so frames must pass after the key press
        // before GetComponent can return null.
        Host.Frame();
        Host.Frame();

        Assert.Null(menu.GetComponent<UniWebView>());
        Assert.Equal("More Games", menu.GetComponentInChildren<tk2dTextMesh>().text);
        Click(Child("PlayGame"));
        Assert.Equal(new[] { "GameLoadScreen" }, Host.Levels);
    }

    [Fact]
    public void DisableAdsIsHiddenOnceAdsWereBought()
    {
        Assert.True(Child("DisableAds").active);

        // The flag is saved after the menu's first frame, so the hidden button shows the menu
        // reads it again after start.
        PlayerPrefs.SetInt(StaticGameVariables.IAdSave, 1);
        Host.Frame();

        Assert.False(Child("DisableAds").active);
    }

    [Fact]
    public void AFullyFadedWhiteOutRemovesTheMenuAndAsksForGameloading()
    {
        GameObject whiteOut = Make("InitialWhiteOut");
        Make<tk2dSprite>("WhiteOut", whiteOut);
        whiteOut.AddComponent<InitialWhiteOut>();

        // At 0.5 s the menu is still there. By 1.1 s the white-out has fully faded, the menu is
        // gone and "Gameloading" is requested.
        Host.Run(0.5f);
        Assert.False(menu == null);
        Host.Run(0.6f);

        Assert.True(menu == null);
        Assert.Equal(new[] { "Gameloading" }, Host.Levels);
    }
}
