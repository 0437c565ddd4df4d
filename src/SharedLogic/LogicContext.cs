// The shared logic's entry point (the Haxe side of the bridge): runs the registered
// commands and queries against haxe.root.Context, applies the server's state, and reports each
// command's changes and state hash.
using System;
using System.Security.Cryptography;
using System.Text;
using haxe.lang;
using mimevel.core;

namespace SharedLogic
{
    public class LogicContext : IContext
    {
        /// <summary>
        /// The environment this context logs to and forwards server commands through.
        /// </summary>
        private readonly IEnvironment _env;
        /// <summary>
        /// The raw definitions JSON, kept so updateGroup can rebuild the definitions for another
        /// group.
        /// </summary>
        private string _definitions;
        private QueryExecutor _queries;

        public LogicContext(IEnvironment env)
        {
            _env = env;
        }

        public haxe.root.Context Context { get; private set; }

        /// <summary>The player's groups (group to definitions patch) the definitions are patched for.</summary>
        public object Group { get; private set; }

        /// <summary>Builds the context over an empty storage; definitions is the JSON text of the definitions.</summary>
        public void init(string definitions, object group)
        {
            _definitions = definitions;
            Group = group;
            // The storage starts with null data, and the definitions are parsed from the JSON and
            // patched for the group.
            Context = new haxe.root.Context(null, HaxeHelper.FromJson(definitions), group, _env);
            _queries = new QueryExecutor();
            // The query table is filled once per init by InitQueriesCommand, and query looks names
            // up in it.
            new mimevel.commands.init.InitQueriesCommand().execute(_queries);
        }

        public void updateGroup(object group)
        {
            Group = group;
            // Only the definitions are rebuilt; the storage and the query table are kept.
            Context.defs = new mimevel.DefGenerator(HaxeHelper.FromJson(_definitions), group);
        }

        public object execute(string name, object @params, string hash)
        {
            return Run(name, @params, false);
        }

        /// <summary>As execute, but the storage is left as it was.</summary>
        public object tryExecute(string name, object @params, string hash)
        {
            return Run(name, @params, true);
        }

        /// <summary>
        /// {hash, long_hash, changes} after a command, or {error} when it failed; the changes
        /// stay in the storage until the environment commits or rolls back.
        /// </summary>
        private object Run(string name, object @params, bool restore)
        {
            DataStorage storage = Context.storage;
            // For a trial run, the data is deep-copied before the command so the finally block can
            // put it back whatever happens.
            object before = restore ? HaxeHelper.CopyObject(storage.data) : null;
            try
            {
                // The command's time comes from the params' time field, so commands run against
                // the time the caller gives.
                Context.execution_time = Runtime.toDouble(haxe.root.Reflect.field(@params, "time"));
                Dispatch(name, @params);
                // The hash covers the whole storage data after the command. hash is the first 8 of
                // the 40 hex digits, and long_hash is the full SHA-1.
                string longHash = Hash(storage.data);
                // The changes are copied, so the returned record is not altered when later
                // commands change the storage.
                return DataStorage.record(new object[] { "hash", longHash.Substring(0, 8), "long_hash", longHash, "changes", HaxeHelper.CopyObject(storage.changes) });
            }
            catch (Exception e)
            {
                return DataStorage.record(new object[] { "error", ToError(e) });
            }
            finally
            {
                // On a trial run the data is restored and the change list emptied, even after an
                // exception, so tryExecute leaves nothing behind but its result.
                if (restore)
                {
                    storage.data = before;
                    storage.changes = new haxe.root.Array<object>();
                }
            }
        }

        private void Dispatch(string name, object args)
        {
            // An unknown name, a guild-only command outside a guild, and a record with neither a
            // class nor a function each throw a Haxe error with its own code. Run turns that error
            // into {error}.
            if (!Executors.isRegistered(name))
                throw HaxeException.wrap(new haxe.root.Error("No executor for command " + name, "executor_not_found"));
            ExecutorRecord record = Record(name);
            if (record.onlyInGuild && !Context.player.guild.isInGuild())
                throw HaxeException.wrap(new haxe.root.Error("Command " + name + " run outside a guild", "guild_command_execution_not_in_guild"));
            // A class executor is used in preference to a function when both are set.
            if (record.executorClass != null)
                ((ICommandExecutor)Executors.instance.getExecutor(name)).execute(args);
            else if (record.executorFunction != null)
                haxe.root.Reflect.callMethod(null, record.executorFunction, new haxe.root.Array<object>(new object[] { args }));
            else
                throw HaxeException.wrap(new haxe.root.Error("Command " + name + " has no executor", "executor_not_correct"));
            // Only dispatches that did not throw reach this log line.
            _env.log("execute " + name);
        }

        private static ExecutorRecord Record(string name)
        {
            // Returns null for unregistered names, so the is...Command predicates below answer
            // false for them.
            return Executors.isRegistered(name) ? (ExecutorRecord)haxe.root.Reflect.field(Executors.instance.classBindings, name) : null;
        }

        private static haxe.root.Error ToError(Exception e)
        {
            HaxeException haxeException = e as HaxeException;
            haxe.root.Error error = haxeException != null ? haxeException.obj as haxe.root.Error : null;
            // A thrown Haxe Error is returned as it is. Any other Haxe value is turned into a
            // string, and a .NET exception uses its full text; both get the code "exception".
            return error ?? new haxe.root.Error(haxeException != null ? Runtime.toString(haxeException.obj) : e.ToString(), "exception");
        }

        public static string Hash(object data)
        {
            // This is the SHA-1 of the data's JSON as UTF-8, written as 40 lowercase hex digits,
            // two per byte.
            using (SHA1 sha = SHA1.Create())
            {
                byte[] bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(HaxeHelper.ToJson(data)));
                StringBuilder text = new StringBuilder();
                foreach (byte b in bytes)
                    text.Append(b.ToString("x2"));
                return text.ToString();
            }
        }

        /// <summary>An enum value: index 0 with the query's result, or index 1 with its error.</summary>
        public object query(string name, object args)
        {
            try
            {
                // The args must be a Haxe Array. Any other object makes the cast throw, which is
                // reported as index 1 with the error.
                return new ParamEnum(0, new object[] { _queries.execute(name, (haxe.root.Array)args) });
            }
            catch (Exception e)
            {
                return new ParamEnum(1, new object[] { ToError(e) });
            }
        }

        /// <summary>
        /// The server's reply to init or a room switch: its state (with its options) becomes the
        /// storage; returns {changes} with one [key, value, the value it replaces] per top-level key, or {error}.
        /// </summary>
        public object handle_server_response(object response)
        {
            try
            {
                // A missing state becomes an empty object. The state is copied, so the storage
                // never shares objects with the response.
                object data = HaxeHelper.CopyObject(haxe.root.Reflect.field(response, "state")) ?? HaxeHelper.NewObject();
                object options = haxe.root.Reflect.field(response, "options");
                if (options != null)
                {
                    // Each option field of the response is copied over the state's own options
                    // object, replacing same-named fields and keeping the rest. For example,
                    // {a:1,b:2} with response options {b:3} gives {a:1,b:3}.
                    object stored = haxe.root.Reflect.field(data, "options") ?? HaxeHelper.NewObject();
                    haxe.root.Array<object> names = haxe.root.Reflect.fields(options);
                    for (int i = 0; i < names.length; i++)
                        haxe.root.Reflect.setField(stored, (string)names[i], HaxeHelper.CopyObject(haxe.root.Reflect.field(options, (string)names[i])));
                    haxe.root.Reflect.setField(data, "options", stored);
                }
                // The old data is kept only to report previous values, and any pending changes are
                // dropped.
                object old = Context.storage.data;
                Context.storage.data = data;
                Context.storage.changes = new haxe.root.Array<object>();
                haxe.root.Array<object> changes = new haxe.root.Array<object>();
                // Only keys of the new state are reported, each as [key, copy of new value, copy
                // of old value or null]. A key present only in the old data gets no entry.
                haxe.root.Array<object> keys = haxe.root.Reflect.fields(data);
                for (int i = 0; i < keys.length; i++)
                    changes.push(new haxe.root.Array<object>(new object[] { keys[i], HaxeHelper.CopyObject(haxe.root.Reflect.field(data, (string)keys[i])),
                        old == null ? null : HaxeHelper.CopyObject(haxe.root.Reflect.field(old, (string)keys[i])) }));
                return DataStorage.record(new object[] { "changes", changes });
            }
            catch (Exception e)
            {
                return DataStorage.record(new object[] { "error", ToError(e) });
            }
        }

        public void resetStorage()
        {
            // The storage is replaced by a new one over null data, as init creates it.
            Context.storage = new DataStorage(null);
        }

        public object getDefinitions()
        {
            return Context.defs.defs;
        }

        public bool isGuildCommand(string name)
        {
            // These four predicates read flags from the command's executor record, and each
            // answers false for an unregistered command.
            ExecutorRecord record = Record(name);
            return record != null && record.onlyInGuild;
        }

        public bool isImmediateCommand(string name)
        {
            ExecutorRecord record = Record(name);
            return record != null && record.executesImmediatellyNotBatchable;
        }

        public bool isDelayedCommand(string name)
        {
            ExecutorRecord record = Record(name);
            return record != null && record.waitsForServerExecution;
        }

        public bool isSkippableCommand(string name)
        {
            ExecutorRecord record = Record(name);
            return record != null && record.canBeSkippedIfFailed;
        }

        /// <summary>A known service whose failure the player need not be told about.</summary>
        public bool isSkippableService(string name)
        {
            // A new Guild_UseGuildServiceResultCommand is built on every call only to read its
            // service table.
            mimevel.commands.Services services = new mimevel.commands.first_line.Guild_UseGuildServiceResultCommand().services;
            // An unregistered name is not skippable. A registered one is skippable when its
            // record's notifyOnFail is false.
            return services.is_registered(name) && !((mimevel.commands.Services.Record)haxe.root.Reflect.field(services.records, name)).notifyOnFail;
        }

        /// <summary>The command that applies a service's result: the guild one for the guild services.</summary>
        public string getUseServiceCommandName(string serviceId)
        {
            // Any service not registered with the guild command gets null.
            return new mimevel.commands.first_line.Guild_UseGuildServiceResultCommand().services.is_registered(serviceId) ? "guild_use_guild_service_result" : null;
        }

        public void createServerCommand(string guild_id, string name, object args)
        {
            // The environment takes the name before the guild id, the reverse of this method's
            // parameter order.
            _env.createServerCommand(name, guild_id, args);
        }
    }
}
