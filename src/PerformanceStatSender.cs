// Performance statistics sender: writes the fps and memory metrics to
// the log (it takes no user events).
public class PerformanceStatSender : Garsatia.Core.Log.VerticaLogSender
{
    public PerformanceStatSender() : base("performance")
    {
    }

    public void SendMetric(string name, string value)
    {
        DebugLogs.D.Log("Vertica", string.Format("performance: {0}={1}", name, value));
    }
}
