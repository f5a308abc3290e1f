// Stand-in for the in-app billing service: it takes purchase requests for a product id and, with
// no store behind it, always answers unpaid, through the failure event.
using System;
using System.Collections.Generic;

public class Billing
{
    /// <summary>What answers the requests.</summary>
    public static Billing Store = new Billing();

    /// <summary>Every product asked for, in order.</summary>
    public static readonly List<string> Requested = new List<string>();

    public static event Action<string, string, int> PurchaseSucceeded;
    public static event Action<string, string> PurchaseFailed;
    public static event Action<string, string> PurchaseCancelled;

    public static void Purchase(string productId)
    {
        Requested.Add(productId);
        Store.Answer(productId);
    }

    protected virtual void Answer(string productId)
    {
        if (PurchaseFailed != null) PurchaseFailed("unpaid", productId);
    }

    protected static void Paid(string productId, string receipt, int quantity)
    {
        if (PurchaseSucceeded != null) PurchaseSucceeded(productId, receipt, quantity);
    }

    protected static void Cancelled(string productId)
    {
        if (PurchaseCancelled != null) PurchaseCancelled("cancelled", productId);
    }
}
