/*
 * Builds a character-select screen and an unlock-window prefab, then checks how the screen reads
 * and writes PlayerPrefs. The screen has a portrait of hat, glasses and hair sprites, a mineral
 * count and three customize buttons, and each button carries a Lock sprite. The unlock window has
 * Quit and Upgrade buttons, a price, an accessory sprite and a link to a CoinStore prefab. Each
 * test seeds PlayerPrefs and runs a frame so the screen loads them. It then clicks buttons and
 * reads back saved keys, portrait sprite names and lock alpha.
 */
using UnityEngine;
using Xunit;

public class CharacterTests : WorldTest
{
    readonly GameObject screen;
    readonly GameObject portrait;

    public CharacterTests()
    {
        GameObject digit = Host.Prefab("Digit");
        digit.AddComponent<tk2dSprite>();
        GameObject unlock = Host.Prefab("UnlockWindow");
        Button<UIButton>("Quit", unlock, 3f);
        Button<UIButton>("Upgrade", unlock, -3f);
        Numbers(Make("Price", unlock), digit);
        Make<tk2dSprite>("Accessory", unlock);
        unlock.AddComponent<Swipe>().FinishOffset = new Vector3(0f, -30f, 0f);
        unlock.AddComponent<UnlockFace>().PurchaseCoins = Host.Prefab("CoinStore");

        screen = Make("CharacterSelect", null, 0f, 8f, -10f);
        portrait = Make("Portrait", screen, -6f);
        foreach (string part in new[] { "Hat", "Glasses", "Hair" })
            Make<tk2dSprite>(part, portrait);
        portrait.AddComponent<tk2dSprite>();
        portrait.AddComponent<Portrait>();
        Button<UIButton>("Quit", screen, 8f, 8f);
        Numbers(Make("MineralCount", screen, -8f, 8f), digit);
        GameObject buttons = Make("BaseCharacterButtons", screen);
        string[] names = { "guy2", "hair1", "hat1" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject button = Button<UIButton>(names[i], buttons, 3f * i - 3f, -4f).gameObject;
            Make<tk2dSprite>("Lock", button);
            button.AddComponent<CustomizeButton>();
        }
        screen.AddComponent<Swipe>().FinishOffset = new Vector3(0f, 30f, 0f);
        screen.AddComponent<characterselect>().UnlockWindow = unlock;
    }


    /// <summary>
    /// Throws a NullReferenceException when the path is absent, so a check that a child is missing
    /// calls transform.Find directly, as the second test does.
    /// </summary>
    GameObject Child(string path) { return screen.transform.Find(path).gameObject; }

    tk2dSprite Part(string name) { return portrait.transform.Find(name).GetComponent<tk2dSprite>(); }

    /// <summary>
    /// A button counts as locked while its Lock sprite has any alpha; only an alpha of exactly 0
    /// reads as unlocked.
    /// </summary>
    bool Locked(string button) { return Child("BaseCharacterButtons/" + button + "/Lock").GetComponent<tk2dSprite>().color.a > 0f; }

    /// <summary>
    /// The window is a copy of the prefab made under the screen, so its name carries the "(Clone)"
    /// suffix that Instantiate adds.
    /// </summary>
    GameObject UnlockWindow() { return Child("UnlockWindow(Clone)"); }

    [Fact]
    public void FirstRunDefaultsALockedHatIsBoughtAndAppliedAndQuitSaves()
    {
        // There are 500 minerals before the purchase and 200 after it, so the locked hat costs
        // 300.
        PlayerPrefs.SetInt("Minerals", 500);
        Host.Frame();
        // With no saved Face, the first frame defaults to guy1, whose hair1 is applied and shown
        // unlocked.
        Assert.Equal("guy1", PlayerPrefs.GetString("Face"));
        Assert.Equal("guy1_hair1", Part("Hair").SpriteName);
        Assert.False(Locked("hair1"));
        Assert.True(Locked("hat1"));

        Click(Child("BaseCharacterButtons/hat1"));
        GameObject window = UnlockWindow();
        Assert.Equal("guy1_hat1", window.transform.Find("Accessory").GetComponent<tk2dSprite>().SpriteName);
        Click(window.transform.Find("Upgrade").gameObject);
        Host.Run(1f);

        // Compared with == because a destroyed UnityEngine.Object equals null only through its
        // overloaded operator; Assert.Null would still see a live reference.
        Assert.True(window == null);
        Assert.Equal(200, PlayerPrefs.GetInt("Minerals"));
        Assert.Equal("guy1_hat1", Part("Hat").SpriteName);
        Assert.Equal(Color.white, Part("Hat").color);
        Assert.False(Locked("hat1"));
        Click(Child("Quit"));
        Host.Run(1f);
        Assert.True(screen == null);
        Assert.Equal("guy1_hat1", PlayerPrefs.GetString("Hat"));
    }

    [Fact]
    public void ASavedPortraitLoadsUnlockedPartsApplyAtOnceAndTooFewMineralsOpenTheCoinStore()
    {
        // 100 minerals is below the 300 the hat costs, so Upgrade must open the coin store and
        // spend nothing.
        PlayerPrefs.SetInt("Minerals", 100);
        PlayerPrefs.SetString("Face", "gal1");
        PlayerPrefs.SetString("Hair", "gal1_hair1");
        // A nonzero int under a part's name marks it unlocked, so guy2 and its hair apply at once
        // with no unlock window.
        PlayerPrefs.SetInt("guy2", 1);
        PlayerPrefs.SetInt("guy2_hair1", 1);
        Host.Frame();
        Assert.Equal("gal1", portrait.GetComponent<tk2dSprite>().SpriteName);
        Assert.Equal(0f, Part("Hat").color.a);

        Click(Child("BaseCharacterButtons/guy2"));
        Assert.Null(screen.transform.Find("UnlockWindow(Clone)"));
        Assert.Equal("guy2", PlayerPrefs.GetString("Face"));
        Assert.Equal("guy2_hair1", PlayerPrefs.GetString("Hair"));

        Click(Child("BaseCharacterButtons/hat1"));
        GameObject window = UnlockWindow();
        Click(window.transform.Find("Upgrade").gameObject);

        Assert.NotNull(window.transform.Find("CoinStore(Clone)"));
        Assert.Equal(100, PlayerPrefs.GetInt("Minerals"));
        // An unset int key reads 0, so the hat was never unlocked.
        Assert.Equal(0, PlayerPrefs.GetInt("guy2_hat1"));
        Assert.Equal(0f, Part("Hat").color.a);
    }
}
