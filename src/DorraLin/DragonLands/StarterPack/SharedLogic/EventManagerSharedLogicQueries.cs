// Event manager queries: canStartEvent, eventIsActive and checkEvents through ISharedController.Query.
using System.Collections.Generic;
using DorraLin.DragonLands.EventManager.Models;
using LibraryUpgrades.SharedLogic;

namespace DorraLin.DragonLands.StarterPack.SharedLogic
{
    public class EventManagerSharedLogicQueries : ServiceBase, IEventManagerSharedLogicQueries
    {
        public bool CanStartEvent(EventArguments args)
        {
            // A null answer counts as false.
            return Flag(Ask("canStartEvent", args));
        }

        public bool IsActive(EventArguments args)
        {
            return Flag(Ask("eventIsActive", args));
        }

        /// <summary>Every event type of the definitions judged at the server time now.</summary>
        public EventsCheckResult CheckEvents()
        {
            // Only the time is sent; this query takes no event arguments.
            Dictionary<string, object> args = new Dictionary<string, object> { { "Time", Use<ISharedController>().GetServerTimeNow() } };
            AJSValue value = Use<ISharedController>().Query("checkEvents", args);
            // Each dictionary holds only the types the shared logic listed, each mapped to true; a
            // type not listed is absent rather than false, so read it with ContainsKey or
            // TryGetValue.
            return new EventsCheckResult { CanStartEvents = Flags(value, "CanStartEvents"), ActiveEvents = Flags(value, "ActiveEvents") };
        }

        private AJSValue Ask(string name, EventArguments args)
        {
            // Overwrites the caller's Time with the server time, so every query is judged at the
            // current time.
            args.Time = Use<ISharedController>().GetServerTimeNow();
            return Use<ISharedController>().Query(name, LibrarySharedLogicCommands.ToParams(args));
        }

        private static bool Flag(AJSValue value)
        {
            return !value.IsNull && value.AsBool;
        }

        private static Dictionary<string, bool> Flags(AJSValue value, string name)
        {
            Dictionary<string, bool> result = new Dictionary<string, bool>();
            // A null result or a missing list gives an empty dictionary, e.g. no ActiveEvents
            // property means no event is active.
            if (value.IsNull || !value.HasProperty(name))
                return result;
            // The shared logic lists the event types that are so.
            foreach (AJSValue type in value[name].ToList())
                result[type.AsString] = true;
            return result;
        }
    }
}
