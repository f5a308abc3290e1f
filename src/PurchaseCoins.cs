/*
 * Store window for mineral packs and two flag purchases. Each buy button shows a blocker and
 * starts a Billing.Purchase, and the static success, failure and cancel handlers hide it again.
 * Blocker is static so those handlers can reach it. On success, OnPurchase adds minerals or sets a
 * PlayerPrefs flag, chosen by product identifier. When the swipe's outgoing transition ends, the
 * window destroys itself.
 */
using System;
using UnityEngine;

public class PurchaseCoins : MonoBehaviour
{
    public GameObject Quit;
    public GameObject Buy100Points;
    public GameObject Buy1000Points;
    public GameObject Buy10000Points;
    public GameObject DoublePoints;
    /// <summary>
    /// Null before any window starts. After its window is destroyed, Unity's null comparison also
    /// reports it as null, which the handler checks rely on.
    /// </summary>
    public static GameObject Blocker;
    private tk2dSprite blackBG;

    void Start()
    {
        Quit.GetComponent<UIButton>().OnExecute += OnQuit;
        GetComponent<Swipe>().OnOutTransition += OnOut;
        blackBG = transform.FindChild("bg").GetComponent<tk2dSprite>();
        // The backdrop starts fully transparent; Update sets its alpha.
        blackBG.color = new Color(0, 0, 0, 0);
        Blocker = transform.FindChild("blocker").gameObject;
        Blocker.active = false;
        DoublePoints.GetComponent<UIButton>().OnExecute += BuyDouble;
        Buy100Points.GetComponent<UIButton>().OnExecute += BuyOne;
        Buy1000Points.GetComponent<UIButton>().OnExecute += BuyTwo;
        Buy10000Points.GetComponent<UIButton>().OnExecute += BuyThree;
        PurchaseSetup();
    }
    void OnOut(Swipe s)
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Takes a boolean failure value and forwards it as the error text.
    /// </summary>
    public static void BillingFailed(bool meh )
    {
        print(meh);
        OnFail(meh.ToString(), String.Empty);
    }
    public static void OnFail(string error, string payload)
    {
        OnFail(error);
    }
    public static void OnFail(string error)
    {
        if (Blocker != null)
            Blocker.active = false;
        print("FAILED PURCHASE: " + error);
    }
    public static void OnCancel(string error, string meh)
    {
        OnCancel(error);
    }
    public static void OnCancel(string error)
    {
        if (Blocker != null)
            Blocker.active = false;
        print("CANCELLED PURCHASE: " + error);
    }
    /// <summary>
    /// Rewards by identifier: 1000, 3000 or 30000 minerals, or a saved flag (Doubler or the
    /// StaticGameVariables.IAdSave key). Minerals are read before the switch and written back after
    /// it, unchanged for flags or unknown identifiers.
    /// </summary>
    public static void OnPurchase(string productIdentifier, string receipt, int quantity)
    {
        if (Blocker != null)
            Blocker.active = false;
        int minerals = PlayerPrefs.GetInt("Minerals");
        switch (productIdentifier)
        {
            case "meteormania.firsttierbuy1":
                minerals += 1000;
                break;
            case "meteormania.secondtierbuy1":
                minerals += 3000;
                break;
            case "meteormania.thirdtierbuy":
                minerals += 30000;
                break;
            case "meteormania.doublerpaid":
                PlayerPrefs.SetInt("Doubler", 1);
                break;
            case "IADDisabled":
                PlayerPrefs.SetInt(StaticGameVariables.IAdSave, 1);
                break;
        }
        print("purchase success");
        PlayerPrefs.SetInt("Minerals", minerals);
    }
    void PurchaseSetup()
    {
        // Static handlers: taken off first, so a window opened again does not answer twice.
        Billing.PurchaseSucceeded -= OnPurchase;
        Billing.PurchaseSucceeded += OnPurchase;
        Billing.PurchaseFailed -= OnFail;
        Billing.PurchaseFailed += OnFail;
        Billing.PurchaseCancelled -= OnCancel;
        Billing.PurchaseCancelled += OnCancel;
    }
    /// <summary>
    /// Shows the blocker before buying; only a Billing callback hides it again.
    /// </summary>
    void BuyDouble(GameObject Sender)
    {
        Blocker.active = true;        
        Billing.Purchase(PurchaseConsts.Doubler);
    }

    void BuyOne(GameObject _Sender)
    {
        Blocker.active = true;        
        Billing.Purchase(PurchaseConsts.FirstTierBuy);
    }
    void BuyTwo(GameObject _Sender)
    {
        Blocker.active = true;        
        Billing.Purchase(PurchaseConsts.SecondTierBuy);
    }
    void BuyThree(GameObject _Sender)
    {
        Blocker.active = true;        
        Billing.Purchase(PurchaseConsts.ThirdTierBuy);
    }
    void OnQuit(GameObject _Sender)
    {
        GetComponent<Swipe>().SwipesState = Swipe.SwipeState.OUTGOING;
    }
    /// <summary>
    /// The backdrop alpha is the swipe's ModularTransitionPeriod × 0.8; for example, 1 gives 0.8
    /// and 0.5 gives 0.4.
    /// </summary>
    void Update()
    {
        if (this.GetComponent<Swipe>().SwipesState == Swipe.SwipeState.OUTGOING)
        {
            blackBG.color = new Color(0, 0, 0, GetComponent<Swipe>().ModularTransitionPeriod * 0.8f);
        }
        else
        {
            blackBG.color = new Color(0, 0, 0, GetComponent<Swipe>().ModularTransitionPeriod * 0.8f);
        }
    }
}
