// Development milestone logger: writes each milestone, with the time since
// start, to the log under the "DEV" tag.
using System.Diagnostics;

public class DevelopmentLogger : ServiceBase
{
    private static DevelopmentLogger _instance;
    private readonly Stopwatch _clock = Stopwatch.StartNew();

    public static DevelopmentLogger Instance
    {
        get { return _instance ?? (_instance = new DevelopmentLogger()); }
    }

    public DevelopmentLogger()
    {
        if (_instance == null)
            _instance = this;
    }

    public void Log(string message)
    {
        DebugLogs.D.Log("DEV", string.Format("{0:0.000}s {1}", _clock.Elapsed.TotalSeconds, message));
    }
}
