/*
 * Turns each analytics event into a single log line of the form "Analytics: name {key=value,
 * ...}". RecordIAP and SendFunnelEvent only build the parameter dictionary for their event and
 * hand it to SendCustomEvent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

namespace SelneRa
{
    /// <summary>
    /// Sends the game's analytics events; no analytics service is reached, so each event is written to the log.
    /// </summary>
    public static class CGAnalyticsManager
    {
        public static void SendCustomEvent(string inEventName, Dictionary<string, object> inParams)
        {
            // A null dictionary logs empty braces; otherwise the pairs are joined as key=value in
            // enumeration order, so SendFunnelEvent("game_progress", "level_start") logs
            // Analytics: game_progress {step=level_start}.
            string values = inParams == null ? string.Empty : string.Join(", ", inParams.Select(p => p.Key + "=" + p.Value));
            Debug.Log("Analytics: " + inEventName + " {" + values + "}");
        }

        public static void RecordIAP(Product inProduct, string inCurrency, int inQuantity)
        {
            SendCustomEvent("iap", new Dictionary<string, object> { { "product", inProduct.definition.id }, { "currency", inCurrency }, { "quantity", inQuantity }, { "price", inProduct.metadata.localizedPrice } });
        }

        public static void SendFunnelEvent(string inFunnelName, string inStepName)
        {
            SendCustomEvent(inFunnelName, new Dictionary<string, object> { { "step", inStepName } });
        }
    }
}
