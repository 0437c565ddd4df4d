// Error report sender: writes its events to the log.
namespace Garsatia.Core.Log
{
    public class ErrorLogSender : VerticaLogSender
    {
        public ErrorLogSender() : base("error", UserEventType.error, UserEventType.crash)
        {
        }
    }
}
