// Stand-in for iOS Native's billing manager: a restore succeeds with nothing restored.
using System;

public class IOSInAppPurchaseManager
{
    private static readonly IOSInAppPurchaseManager single = new IOSInAppPurchaseManager();

    public event Action<ISN_Result> OnRestoreComplete;

    private IOSInAppPurchaseManager()
    {
    }

    public static IOSInAppPurchaseManager Instance
    {
        get { return single; }
    }

    public void restorePurchases()
    {
        Console.WriteLine("[Billing] restore: nothing restored");
        // Raised from a copy, as handlers unsubscribe themselves while it runs.
        Action<ISN_Result> handler = OnRestoreComplete;
        if (handler != null)
        {
            handler(new ISN_Result(true));
        }
    }

    public static void Reset()
    {
        single.OnRestoreComplete = null;
    }
}

public class ISN_Result
{
    public ISN_Result(bool isSucceeded)
    {
        IsSucceeded = isSucceeded;
    }

    public bool IsSucceeded { get; private set; }
}
