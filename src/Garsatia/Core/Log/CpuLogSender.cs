// Device CPU data sender: writes its events to the log.
namespace Garsatia.Core.Log
{
    public class CpuLogSender : VerticaLogSender
    {
        public CpuLogSender() : base("cpu", UserEventType.cpu_data_dragonlands)
        {
        }
    }
}
