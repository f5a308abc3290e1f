/*
 * Tests the upgrade shop: buying levels with minerals stored in PlayerPrefs, lit bars, rising
 * prices, the coin store opened when minerals run short, shot purchases once an upgrade is maxed,
 * and the details window reached from an upgrade button. Bit builds one upgrade entry with its
 * button, bar set, icon and text fields, names it after the upgrade type and points its IAPWindow
 * at the CoinStore prefab. The helpers read texts, count lit bars by sprite name, press an entry's
 * UpgradeButton and look for a CoinStore clone in the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UpgradeTests : WorldTest
{
    readonly GameObject coinStore;

    public UpgradeTests() { coinStore = Host.Prefab("CoinStore"); }

    GameObject Bit(UpgradeBit.UpgradeType type, GameObject parent = null, float x = 0f)
    {
        // Named with the enum's ToString, so a LASER entry is a child called LASER at z -10.
        GameObject bit = Make(type.ToString(), parent, x, 0f, -10f);
        Button<UIButton>("UpgradeButton", bit, 0f, -2f);
        GameObject sets = Make("UpgradeSets", bit);
        Make<tk2dSprite>("BaseSprite", sets);
        sets.AddComponent<UpgradeSets>();
        Make<tk2dSprite>("Icon", bit);
        foreach (string text in new[] { "UpgradeCost", "UpgradeDesc", "UpgradeName" })
            Make<TextMesh>(text, bit);
        var upgrade = bit.AddComponent<UpgradeBit>();
        upgrade.m_Type = type;
        upgrade.IAPWindow = coinStore;
        return bit;
    }

    static string Text(GameObject bit, string child) { return bit.transform.Find(child).GetComponent<TextMesh>().text; }

    /// <summary>
    /// A bar counts as lit by its sprite name alone, so any tk2dSprite under the entry with that
    /// name is counted.
    /// </summary>
    static int LitBars(GameObject bit) { return bit.GetComponentsInChildren<tk2dSprite>().Count(s => s.SpriteName == "upgradebitlit"); }

    static void Buy(GameObject bit) { Click(bit.transform.Find("UpgradeButton").gameObject); }

    static bool CoinStoreOpened()
    {
        // Instantiated objects take the prefab's name plus (Clone), so this finds an opened coin
        // store anywhere in the scene.
        return UnityEngine.Object.FindSceneObjectsOfType(typeof(Transform)).Any(t => t.name == "CoinStore(Clone)");
    }

    [Fact]
    public void BuyingALevelCostsMineralsLightsABarRaisesThePriceAndQuitRemovesTheScreen()
    {
        PlayerPrefs.SetInt("Minerals", 1700);
        GoalManager.GoalA = GoalManager.BuyUpgrade;
        GoalManager.GoalB = 4;
        GoalManager.GoalC = 5;
        GameObject digit = Host.Prefab("Digit");
        digit.AddComponent<tk2dSprite>();
        GameObject screen = Make("Upgrades", null, 0f, 8f);
        Make<tk2dSprite>("darkbg", screen);
        GameObject quit = Button<UIButton>("Quit", screen, 8f, 8f).gameObject;
        GameObject count = Make<tk2dSprite>("MineralCount", screen, -8f, 8f).gameObject;
        var numbers = count.AddComponent<Numbers>();
        numbers.m_Number = digit;
        numbers.DisplayNumber = "";
        GameObject laser = Bit(UpgradeBit.UpgradeType.LASER, screen);
        screen.AddComponent<Swipe>().FinishOffset = new Vector3(0f, 30f, 0f);
        var upgrades = screen.AddComponent<Upgrades>();
        upgrades.QuitButton = quit;
        upgrades.MineralCount = count;
        Host.Frame();
        // Going from level 0 to 1 costs 500, and the entry builds five bars with none lit.
        Assert.Equal("500", Text(laser, "UpgradeCost"));
        Assert.Equal("Laser", Text(laser, "UpgradeName"));
        Assert.Equal(5, laser.GetComponentsInChildren<tk2dSprite>().Count(s => s.name == "BaseSprite(Clone)"));
        Assert.Equal(0, LitBars(laser));

        Buy(laser);

        // 1700 minus 500 leaves 1200, both in PlayerPrefs and on the mineral counter, and the next
        // level costs 1000.
        Assert.Equal(1200, PlayerPrefs.GetInt("Minerals"));
        Assert.Equal("1200", numbers.DisplayNumber);
        Assert.Equal(1, PlayerPrefs.GetInt("Laser"));
        Assert.Equal(1, LitBars(laser));
        Assert.Equal("1000", Text(laser, "UpgradeCost"));
        Assert.True(GoalManager.GoalCompleted(GoalManager.BuyUpgrade));
        Click(quit);
        Host.Run(1f);
        Assert.True(screen == null);
    }

    [Fact]
    public void TooFewMineralsOpenTheCoinStoreAndChargeNothing()
    {
        PlayerPrefs.SetInt("Minerals", 499);
        GameObject laser = Bit(UpgradeBit.UpgradeType.LASER);
        Host.Frame();

        Buy(laser);

        // 499 is one short of the 500 price, so nothing changes except that the coin store opens.
        Assert.True(CoinStoreOpened());
        Assert.Equal(499, PlayerPrefs.GetInt("Minerals"));
        Assert.Equal(0, PlayerPrefs.GetInt("Laser"));
        Assert.Equal(0, LitBars(laser));
    }

    [Fact]
    public void AMaxedUpgradeBuysShotsAtTheShotPriceAndAMaxedRepairStationCostsNothing()
    {
        PlayerPrefs.SetInt("Minerals", 5000);
        PlayerPrefs.SetInt("Laser", 4);
        PlayerPrefs.SetInt("health", 5);
        GameObject laser = Bit(UpgradeBit.UpgradeType.LASER, null, -5f);
        GameObject repair = Bit(UpgradeBit.UpgradeType.REPAIR_STATION, null, 5f);
        Host.Frame();
        // A repair station at the full health of 5 shows a cost of 0.
        Assert.Equal("0", Text(repair, "UpgradeCost"));

        // Level 4 to 5 costs 4000, taking 5000 down to 1000; at level 5 the entry switches to shot
        // purchases priced at 2100.
        Buy(laser);
        Assert.Equal(5, PlayerPrefs.GetInt("Laser"));
        Assert.Equal(1000, PlayerPrefs.GetInt("Minerals"));
        Assert.Equal("2100", Text(laser, "UpgradeCost"));
        Assert.Equal("Purchase additional\nlaser shots", Text(laser, "UpgradeDesc"));

        PlayerPrefs.SetInt("Minerals", 2100);
        // With exactly 2100 the shot purchase spends every mineral and records one shot while the
        // level stays 5, and pressing the maxed repair station spends nothing and opens no store.
        Buy(laser);
        Buy(repair);

        Assert.False(CoinStoreOpened());
        Assert.Equal(1, PlayerPrefs.GetInt("PurchasedLaserShots"));
        Assert.Equal(0, PlayerPrefs.GetInt("Minerals"));
        Assert.Equal(5, PlayerPrefs.GetInt("Laser"));
        Assert.Equal(5, PlayerPrefs.GetInt("health"));
        Assert.Equal(5, LitBars(repair));
    }

    [Fact]
    public void AnUpgradeButtonOpensADetailsWindowThatBuysALevelAndBothScreensQuit()
    {
        PlayerPrefs.SetInt("Minerals", 499);
        GoalManager.GoalA = GoalManager.BuyUpgrade;
        GameObject details = Host.Prefab("UpgradeWindowDetails");
        foreach (string text in new[] { "Title", "Description", "price" })
            Make<TextMesh>(text, details);
        Button<UIButton>("Quit", details, 3f);
        Button<UIButton>("UpgradeButton", details, -3f);
        Make<tk2dSprite>("BaseSprite", Make("UpgradeSets", details));
        details.transform.Find("UpgradeSets").gameObject.AddComponent<UpgradeSets>();
        details.AddComponent<BoxCollider>();
        details.AddComponent<Swipe>().FinishOffset = new Vector3(0f, -30f, 0f);
        details.AddComponent<UpgradeWindowDetails>();
        GameObject screen = Make("UpgradeScreen", null, 0f, 8f, -10f);
        GameObject title = Make("Title", screen);
        Button<UIButton>("quit", title, 8f, 8f);
        title.AddComponent<Swipe>().FinishOffset = new Vector3(0f, 30f, 0f);
        GameObject laser = Button<UIButton>("Laser", screen, -8f).gameObject;
        laser.AddComponent<tk2dSprite>();
        var button = laser.AddComponent<UpgradeButton>();
        button.UpgradeType = UpgradeBit.UpgradeType.LASER;
        button.Description = "Laser power";
        var upgrades = screen.AddComponent<baseupgradescreen>();
        upgrades.UpgradeWindowDetails = details;
        upgrades.UpgradeButtons = new[] { laser };
        Host.Frame();

        // Clicking the Laser button opens the details window as a clone under the screen, copies
        // its description and marks the button selected.
        Click(laser);
        GameObject window = screen.transform.Find("UpgradeWindowDetails(Clone)").gameObject;
        Assert.Equal("Laser power", window.GetComponent<UpgradeWindowDetails>().Description);
        Assert.True(button.Selected);
        Assert.Equal(5, window.GetComponentsInChildren<tk2dSprite>().Count(s => s.name == "BaseSprite(Clone)"));
        // At 499 the first press charges nothing and completes no goal; at 500 the second buys
        // level 1, leaving 0 minerals and a price of 1000.
        Click(window.transform.Find("UpgradeButton").gameObject);
        Assert.Equal(499, PlayerPrefs.GetInt("Minerals"));
        Assert.False(GoalManager.GoalCompleted(GoalManager.BuyUpgrade));
        PlayerPrefs.SetInt("Minerals", 500);
        Click(window.transform.Find("UpgradeButton").gameObject);
        Host.Frame();

        Assert.Equal(0, PlayerPrefs.GetInt("Minerals"));
        Assert.True(GoalManager.GoalCompleted(GoalManager.BuyUpgrade));
        Assert.Equal(1, PlayerPrefs.GetInt("Laser"));
        Assert.Equal(1, LitBars(window));
        Assert.Equal("1000", Text(window, "price"));
        // Quitting the window destroys it and clears the button's Selected flag; the title's quit
        // then removes the whole screen.
        Click(window.transform.Find("Quit").gameObject);
        Host.Run(1f);
        Assert.True(window == null);
        Assert.False(button.Selected);
        Click(title.transform.Find("quit").gameObject);
        Host.Run(1f);
        Assert.True(screen == null);
    }
}
