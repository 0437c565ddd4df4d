// Vertica ins sender: writes its events to the log.
namespace Garsatia.Core.Log
{
    public class InsVerticaSender : VerticaLogSender
    {
        public InsVerticaSender() : base("ins", UserEventType.ins)
        {
        }
    }
}
