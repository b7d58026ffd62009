// Stand-in for Unity Analytics, not the service: it keeps the events it was sent, in order, where
// a run can read them, and logs them; nothing leaves the machine.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        internal static readonly List<string> sent = new List<string>();
        public static IReadOnlyList<string> Sent { get { return sent; } }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Keep("CustomEvent " + customEventName + " " + string.Join(",", eventData.Select(e => e.Key + "=" + e.Value)));
        }

        public static void Transaction(string productId, decimal amount, string currency)
        {
            Keep("Transaction " + productId + " " + amount.ToString(CultureInfo.InvariantCulture) + " " + currency);
        }

        static void Keep(string analyticsEvent)
        {
            sent.Add(analyticsEvent);
            Debug.Log("Analytics: " + analyticsEvent);
        }
    }
}
