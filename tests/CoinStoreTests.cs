/*
 * Builds a PurchaseCoins window with four buy buttons, a quit button and a blocker collider, then
 * checks what each press asks of Billing and what it credits. Inside WithStore, Billing.Store is
 * swapped for a TestStore, and the earlier store is put back afterwards. Outside it, the first
 * test expects every request to come back as a failed purchase. Billing.Requested records product
 * ids in request order, and Blocked reports whether the blocker is active.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoinStoreTests : WorldTest
{
    // A store that pays, or holds the request until the test cancels it.
    class TestStore : Billing
    {
        public bool Hold;
        /// <summary>
        /// Only the latest held product id is kept for Cancel.
        /// </summary>
        string held;

        protected override void Answer(string productId)
        {
            if (Hold) held = productId;
            else Paid(productId, "receipt", 1);
        }

        public void Cancel() { Cancelled(held); }
    }

    GameObject window;

    public CoinStoreTests()
    {
        // Requested is static, so it is emptied for each test; otherwise the exact lists asserted
        // below would include earlier tests' requests.
        Billing.Requested.Clear();
        window = Window();
    }

    static GameObject Window()
    {
        GameObject window = Make("PurchaseCoins", null, 0f, 8f, -10f);
        Make<tk2dSprite>("bg", window);
        GameObject blocker = Make("blocker", window, 0f, 0f, -1f);
        // The blocker sits one unit in front of the window on the UI layer, with a 30 by 30
        // collider over the button row.
        blocker.layer = LayerMask.NameToLayer("UI");
        blocker.AddComponent<BoxCollider>().size = new Vector3(30f, 30f, 1f);
        window.AddComponent<Swipe>().FinishOffset = new Vector3(0f, 30f, 0f);
        var coins = window.AddComponent<PurchaseCoins>();
        coins.Buy100Points = Button<UIButton>("Buy100Points", window, -6f).gameObject;
        coins.Buy1000Points = Button<UIButton>("Buy1000Points", window, -2f).gameObject;
        coins.Buy10000Points = Button<UIButton>("Buy10000Points", window, 2f).gameObject;
        coins.DoublePoints = Button<UIButton>("DoublePoints", window, 6f).gameObject;
        coins.Quit = Button<UIButton>("Quit", window, 0f, 6f).gameObject;
        // One frame runs so the window's start-up code is done before any press.
        Host.Frame();
        return window;
    }

    void Press(string button) { Click(window.transform.Find(button).gameObject); }

    bool Blocked { get { return window.transform.Find("blocker").gameObject.active; } }

    static void WithStore(Billing store, Action test)
    {
        Billing saved = Billing.Store;
        Billing.Store = store;
        // The finally puts the store back even when an assertion throws, so later tests keep the
        // default store.
        try { test(); }
        finally { Billing.Store = saved; }
    }

    [Fact]
    public void EachBuyButtonAsksForItsProductAnUnpaidAnswerOnlyUnblocksAndQuitRemovesTheWindows()
    {
        GameObject other = Make("PurchaseCoinsWindow", null, 0f, -2f, -10f);
        other.AddComponent<Swipe>().FinishOffset = new Vector3(0f, -30f, 0f);
        other.AddComponent<PurchaseCoinsWindow>().Quit = Button<UIButton>("Quit", other).gameObject;

        foreach (string button in new[] { "Buy100Points", "Buy1000Points", "Buy10000Points", "DoublePoints" })
            Press(button);

        // The default store fails all four requests, so this is simply the press order, and
        // nothing is credited.
        Assert.Equal(new[] { PurchaseConsts.FirstTierBuy, PurchaseConsts.SecondTierBuy, PurchaseConsts.ThirdTierBuy, PurchaseConsts.Doubler }, Billing.Requested);
        Assert.Equal(4, Host.Printed.Count(p => p.StartsWith("FAILED PURCHASE")));
        Assert.False(Blocked);
        Assert.Equal(0, PlayerPrefs.GetInt("Minerals"));
        Assert.Equal(0, PlayerPrefs.GetInt("Doubler"));
        Press("Quit");
        Click(other.transform.Find("Quit").gameObject);
        Host.Run(1f);
        Assert.True(window == null);
        Assert.True(other == null);
    }

    [Fact]
    public void ABuyBlocksUntilTheStoreAnswersACancelCreditsNothingAndPaidOnesCreditMineralsOrTheDoubler()
    {
        var store = new TestStore { Hold = true };
        WithStore(store, () =>
        {
            Press("Buy100Points");
            Assert.True(Blocked);
            // Pressed while blocked, this adds no request: Requested still holds only the first
            // one.
            Press("Buy1000Points");
            Assert.Equal(new[] { PurchaseConsts.FirstTierBuy }, Billing.Requested);

            store.Cancel();
            Assert.False(Blocked);
            Assert.Contains(Host.Printed, p => p.StartsWith("CANCELLED PURCHASE"));
            Assert.Equal(0, PlayerPrefs.GetInt("Minerals"));

            store.Hold = false;
            Press("Buy100Points");
            Press("DoublePoints");
        });

        Assert.False(Blocked);
        // One paid Buy100Points credits 1000 minerals here, and the paid DoublePoints sets Doubler
        // to 1.
        Assert.Equal(1000, PlayerPrefs.GetInt("Minerals"));
        Assert.Equal(1, PlayerPrefs.GetInt("Doubler"));
    }

    [Fact]
    public void AStoreOpenedTwiceCreditsAPaidBuyOnce()
    {
        // The first window is quit and destroyed before a second one is built. A single paid buy
        // must then credit 1000 once, not 2000.
        Press("Quit");
        Host.Run(1f);
        window = Window();

        WithStore(new TestStore(), () => Press("Buy100Points"));

        Assert.Equal(1000, PlayerPrefs.GetInt("Minerals"));
    }
}
