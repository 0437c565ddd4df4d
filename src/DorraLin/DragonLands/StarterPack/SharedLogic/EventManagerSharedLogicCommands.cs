// Event manager commands: each runs the shared logic's event command through ISharedController.OnAction; a start or an end refreshes the active events.
using System.Collections.Generic;
using DorraLin.DragonLands.EventManager.Models;
using LibraryUpgrades.SharedLogic;
using Guilds.Models.Services;

namespace DorraLin.DragonLands.StarterPack.SharedLogic
{
    public class EventManagerSharedLogicCommands : ServiceBase, IEventManagerSharedLogicCommands
    {
        public void StartEvent(EventArguments args)
        {
            Run("event_manager_start_event", args);
        }

        public void EndEvent(EventArguments args)
        {
            Run("event_manager_end_event", args);
        }

        public void DeleteExpiredQiests()
        {
            // Only the server time is sent, under the Time key, and no refresh of the active
            // events follows this command.
            Use<ISharedController>().OnAction("event_manager_delete_expired_quests", new Dictionary<string, object> { { "Time", Use<ISharedController>().GetServerTimeNow() } }, false);
        }

        private void Run(string name, ServiceArguments args)
        {
            // Writes the server time into the caller's arguments object before it is turned into
            // parameters.
            args.Time = Use<ISharedController>().GetServerTimeNow();
            Use<ISharedController>().OnAction(name, LibrarySharedLogicCommands.ToParams(args), false);
            // The refresh comes after the command, once for each start or end.
            Use<IActiveEventsHolder>().UpdateCurrentEvents();
        }
    }
}
