// The host side of the shared logic: the server clock, facts about the client, the log,
// analytics, the services a command uses, and commit/rollback of the context's storage.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SharedLogic
{
    public class LogicEnvironment : IEnvironment
    {
        private double _timeOffset;
        private object _committed;

        /// <summary>What getInfo answers ("client_type", "network_code").</summary>
        public readonly Dictionary<string, object> Info = new Dictionary<string, object>();

        /// <summary>The services used and created since the last commit: [service_id, args].</summary>
        public readonly List<object[]> Services = new List<object[]>();

        public object getInfo(string name)
        {
            object value;
            return Info.TryGetValue(name, out value) ? value : null;
        }

        private static double Now()
        {
            return (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
        }

        /// <summary>Server time in milliseconds: the last synced time advanced by the local clock.</summary>
        public double getTime()
        {
            return Now() + _timeOffset;
        }

        public void setTime(double time)
        {
            _timeOffset = time - Now();
        }

        public void useService(string service_id, object args)
        {
            Services.Add(new object[] { service_id, args });
            log("use service " + service_id);
        }

        public void createService(string service_id, object args)
        {
            Services.Add(new object[] { service_id, args });
            log("create service " + service_id);
        }

        public void log(string message)
        {
            Debug.Log("[SharedLogic] " + message);
        }

        /// <summary>Keeps the storage as it is now; rollback returns to it.</summary>
        public void commit()
        {
            mimevel.core.DataStorage storage = haxe.root.globals.context.storage;
            _committed = HaxeHelper.CopyObject(storage.data);
            storage.changes = new haxe.root.Array<object>();
            Services.Clear();
        }

        public void rollback()
        {
            mimevel.core.DataStorage storage = haxe.root.globals.context.storage;
            storage.data = _committed == null ? HaxeHelper.NewObject() : HaxeHelper.CopyObject(_committed);
            storage.changes = new haxe.root.Array<object>();
            Services.Clear();
        }

        /// <summary>An analytics event of the logic, to the game's writers; its level comes as a Haxe Null&lt;Int&gt;.</summary>
        public void trackEvent(string st1, string st2, string st3, string name, int value, object level, object data)
        {
            object number = level is haxe.lang.Null<int> ? ((haxe.lang.Null<int>)level).toDynamic() : level;
            UserEventLog.LogEvent(UserEventType.custom_evt, HaxeHelper.ToJson(data), value, st1, st2, st3, name, number);
        }

        public void createServerCommand(string name, string guild_id, object args)
        {
            log("server command " + name + " for guild " + guild_id + ": " + HaxeHelper.ToJson(args));
        }
    }
}
