// Vertica mtu sender: writes its events to the log.
namespace Garsatia.Core.Log
{
    public class MtuVerticaSender : VerticaLogSender
    {
        public MtuVerticaSender() : base("mtu", UserEventType.mtu)
        {
        }
    }
}
