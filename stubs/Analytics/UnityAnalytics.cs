// Stand-in for Unity Cloud Analytics: nothing is sent; each call prints what it would send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void StartSDK(string appId)
        {
            Console.WriteLine("[Analytics] start appId=" + appId);
        }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            StringBuilder line = new StringBuilder("[Analytics] event " + customEventName);
            if (eventData != null)
            {
                foreach (KeyValuePair<string, object> entry in eventData)
                {
                    line.Append(' ').Append(entry.Key).Append('=')
                        .Append(Convert.ToString(entry.Value, CultureInfo.InvariantCulture));
                }
            }
            Console.WriteLine(line.ToString());
        }

        public static void Transaction(string productId, decimal amount, string currency,
                                       string receiptPurchaseData, string signature)
        {
            Console.WriteLine("[Analytics] transaction " + productId
                              + " amount=" + amount.ToString(CultureInfo.InvariantCulture)
                              + " currency=" + currency
                              + " receipt=" + (receiptPurchaseData ?? "none")
                              + " signature=" + (signature ?? "none"));
        }
    }
}
