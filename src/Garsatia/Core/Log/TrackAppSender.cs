// Stand-in for the game's app-tracking sender (install, payment and progress events): writes its events to the log.
namespace Garsatia.Core.Log
{
    public class TrackAppSender : VerticaLogSender
    {
        public TrackAppSender() : base("trackapp", UserEventType.start_game, UserEventType.donation, UserEventType.level_up, UserEventType.tutorial_comleted)
        {
        }
    }
}
