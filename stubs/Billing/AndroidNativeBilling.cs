// Stand-in for Android Native's billing manager: product details are "retrieved" at once and
// change nothing; ownership is read from UM_InAppPurchaseManager.
using System;

public class AndroidInAppPurchaseManager
{
    private static readonly AndroidInAppPurchaseManager single = new AndroidInAppPurchaseManager();

    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    private AndroidInAppPurchaseManager()
    {
    }

    public static AndroidInAppPurchaseManager instance
    {
        get { return single; }
    }

    public void retrieveProducDetails()
    {
        Console.WriteLine("[Billing] product details retrieved");
        // Raised from a copy, as handlers unsubscribe themselves while it runs.
        Action<BillingResult> handler = ActionRetrieveProducsFinished;
        if (handler != null)
        {
            handler(new BillingResult());
        }
    }

    public static void Reset()
    {
        ActionRetrieveProducsFinished = null;
    }
}

/// <summary>
/// A plain successful result; the game reads none of its members.
/// </summary>
public class BillingResult
{
}
