// Stand-in for Ultimate Mobile's cross-platform billing: it connects at once, but no purchase
// is ever paid and nothing is owned unless a test marks it.
using System;
using System.Collections.Generic;

public class UM_InAppPurchaseManager
{
    private static readonly UM_InAppPurchaseManager single = new UM_InAppPurchaseManager();
    private static readonly HashSet<string> ownedProducts = new HashSet<string>();

    public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
    public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;

    private UM_InAppPurchaseManager()
    {
    }

    public static UM_InAppPurchaseManager instance
    {
        get { return single; }
    }

    public bool IsInited { get; private set; }

    public void Init()
    {
        IsInited = true;
        Console.WriteLine("[Billing] connected");
        // Raised from a copy, as handlers unsubscribe themselves while it runs.
        Action<UM_BillingConnectionResult> handler = OnBillingConnectFinishedAction;
        if (handler != null)
        {
            handler(new UM_BillingConnectionResult { isSuccess = true });
        }
    }

    public bool IsProductPurchased(string id)
    {
        return ownedProducts.Contains(id);
    }

    public void Purchase(string id)
    {
        Console.WriteLine("[Billing] purchase " + id + ": not paid");
        Action<UM_PurchaseResult> handler = OnPurchaseFlowFinishedAction;
        if (handler != null)
        {
            handler(new UM_PurchaseResult { isSuccess = false });
        }
    }

    /// <summary>
    /// Marks a product as owned. Only tests call this; nothing in the program does.
    /// </summary>
    public static void SetProductOwnedForTests(string id)
    {
        ownedProducts.Add(id);
    }

    public static void Reset()
    {
        single.IsInited = false;
        ownedProducts.Clear();
        OnBillingConnectFinishedAction = null;
        OnPurchaseFlowFinishedAction = null;
    }
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
}
