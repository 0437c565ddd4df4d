// Install/payment tracking SDK bridge: writes each tracked event to the log.
namespace Garsatia.Core.Log
{
    /// <summary>
    /// Every call only writes a line to DebugLogs under the "Tracker" tag.
    /// </summary>
    public static class EventTracker
    {
        public static void reportAppOpen()
        {
            DebugLogs.D.Log("Tracker", "app open");
        }

        public static void SendActivatedEvent()
        {
            DebugLogs.D.Log("Tracker", "activated");
        }

        public static void SendCheckoutEvent()
        {
            DebugLogs.D.Log("Tracker", "checkout");
        }

        /// <summary>
        /// Example: 4.99, "USD" and 2 log "payment 4.99 USD x2", with the price formatted in the
        /// current culture.
        /// </summary>
        public static void SendPaymentEvent(float price, string currency, int count)
        {
            DebugLogs.D.Log("Tracker", string.Format("payment {0} {1} x{2}", price, currency, count));
        }
    }
}
