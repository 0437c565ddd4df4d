// Stand-in for the game's performance statistics sender: writes fps/memory metrics and the
// events it is given to the log.
public class PerformanceStatSender : Garsatia.Core.Log.VerticaLogSender
{
    public PerformanceStatSender() : base("performance", UserEventType.cpu_data_dragonlands)
    {
    }

    public void SendMetric(string name, string value)
    {
        DebugLogs.D.Log("Vertica", string.Format("performance: {0}={1}", name, value));
    }
}
