// Page request sender: writes its events to the log.
namespace Garsatia.Core.Log
{
    public class PageRequestLogSender : VerticaLogSender
    {
        public PageRequestLogSender() : base("pgr", UserEventType.pgr)
        {
        }
    }
}
