// App-tracking sender (install, payment and progress events): writes its events to the log.
namespace Garsatia.Core.Log
{
    public class TrackAppSender : VerticaLogSender
    {
        /// <summary>The application run's id on the TrackApp timeline (set once at start).</summary>
        public static string VerticaSID { get; set; }

        public TrackAppSender() : base("trackapp", UserEventType.start_game, UserEventType.donation, UserEventType.level_up, UserEventType.tutorial_comleted)
        {
        }
    }
}
