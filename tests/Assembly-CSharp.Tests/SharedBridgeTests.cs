/*
 * Drives the shared-logic bridge the way SharedController does. A SharedLogicLoader loads the
 * definitions, and the context then handles an init reply, which is committed. Commands and
 * queries run against that context, and their change lists go through a ContextEventDispatcher to
 * a handler that records them. Every test calls Start first, because _context and _environment are
 * set only there. Commit and Rollback on the environment decide which changes stay in the storage.
 */
using System.Collections.Generic;
using CoreShared;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The C# side of the shared logic as SharedController drives it: the loader's context and
    /// environment, values made by the factory, and the changes handed to the models.
    /// </summary>
    [Collection("SharedLogic")]
    public class SharedBridgeTests
    {
        /// <summary>
        /// A handler that records each change it receives as a dotted path and its JSON value, so a
        /// test can compare exactly what a model would be given.
        /// </summary>
        private sealed class Recorder : AContextEventHandler
        {
            public readonly List<string> Changes = new List<string>();

            public Recorder() : base(null)
            {
            }

            public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
            {
                Changes.Add(string.Join(".", splitPropertyName) + "=" + Logic.Json(propertyValue));
            }
        }

        private readonly IFactory _factory = new JSCoreFactory();
        private readonly ContextEventDispatcher _dispatcher = new ContextEventDispatcher();
        private readonly Recorder _recorder = new Recorder();
        private ISharedContext _context;
        private ISharedEnvironment _environment;

        /// <summary>
        /// Loads the definitions and wraps the state in an init reply with a fixed server time and
        /// session id. It handles the reply and commits it so that later rollbacks cannot undo the
        /// init. The returned value holds the reply's change list under "changes".
        /// </summary>
        private AJSValue Start(string defs, string state)
        {
            SharedLogicLoader loader = new SharedLogicLoader();
            loader.Load(defs);
            _context = loader.GetContext();
            _environment = loader.GetEnvironment();
            AJSValue result = _context.HandleServerResponse(new JSCoreFactory.JSON().ToValue("{state:" + state + ", options:{server_time:1700000000, sq_session_id:'s1'}}"));
            _environment.Commit();
            return result;
        }

        private ExecuteResult Execute(string name, Dictionary<string, object> args)
        {
            // Every command here needs a time, a command id and an archipelago id. They are
            // written into the caller's dictionary, so that dictionary gains these keys.
            args["time"] = 1000L;
            args["command_id"] = 1;
            args["archipelago_id"] = "a1";
            return _context.Execute(name, _factory.CreateValue(args));
        }

        [Fact]
        public void InitReplyFillsTheStorageAndReachesTheModels()
        {
            AJSValue result = Start("{}", "{player:{game_balance:5}}");
            // Adding the handler after the init reply still works, because changes reach handlers
            // only through DispatchStorageEvents. The handler on "player" gets one change for the
            // whole player object, while the storage also holds the options from the reply.
            _dispatcher.AddHandler("player", _recorder);
            _dispatcher.DispatchStorageEvents(result["changes"]);
            Logic.AssertJson("{player:{game_balance:5}, options:{server_time:1700000000, sq_session_id:'s1'}}", haxe.root.globals.context.storage.data);
            Assert.Equal(new[] { "player={\"game_balance\":5}" }, _recorder.Changes);
        }

        [Fact]
        public void CommandChangesTheStorageCommitsAndDispatchesItsChanges()
        {
            Start("{common_data:{dragons:{feeds_per_level:3}}}", "{map:{dragons:{'7':{item_id:7, type_id:'fire_dragon', feed_counter:0}}}}");
            _dispatcher.AddHandler("map.dragons", _recorder);
            ExecuteResult result = Execute("feed_dragon", new Dictionary<string, object> { { "item_id", 7 } });
            Assert.Null(result.Error);
            // Only the hash's length is checked, not its value.
            Assert.Equal(8, result.Hash.Length);
            // Committing before the dispatch closes the transaction. The Rollback below therefore
            // has nothing to undo, and the feed counter stays at 1.
            _environment.Commit();
            _dispatcher.DispatchStorageEvents(result.Changes);
            Assert.Equal(new[] { "map.dragons.7.feed_counter=1" }, _recorder.Changes);
            _environment.Rollback();
            Logic.AssertJson("1", Logic.Read("map.dragons.7.feed_counter"));
        }

        [Fact]
        public void FailedCommandIsRolledBack()
        {
            Start("{map_items:{tree:{clean_dragons:{dragons:[{}, {}]}, states:[{}, {duration:60}]}, fire_dragon:{}}}",
                "{map:{items:{'12':{item_id:12, type_id:'tree'}}, dragons:{'7':{item_id:7, type_id:'fire_dragon'}}}}");
            // The tree's definitions ask for two dragons. id_2 names dragon 8, which the state
            // does not have, so the command fails. It has already set dragon 7's activity by then,
            // and that change stays in the storage until Rollback removes it.
            ExecuteResult result = Execute("clean_obstacle_dragon", new Dictionary<string, object> { { "item_id", 12 }, { "id_1", 7 }, { "id_2", 8 } });
            Assert.Equal("Не куплен дракон в слот 1", result.Error.Message);
            Assert.NotNull(Logic.Read("map.dragons.7.activity"));
            _environment.Rollback();
            Assert.Null(Logic.Read("map.dragons.7.activity"));
        }

        [Fact]
        public void CanBuyBookForAnUnknownDragonAnswersDragonNotFound()
        {
            Start("{}", "{}");
            // The query takes a one-element list that holds a dictionary of arguments. The answer
            // is an enum value: dragon 99 is absent from the empty state, so it comes back as
            // index 0 with "dragon_not_found" as its first parameter.
            AJSValue args = _factory.CreateValue(new List<object> { new Dictionary<string, object> { { "BookType", "library_book_simple" }, { "DragonId", 99 }, { "Parameter", "library_upgrade_attack" }, { "Time", 1000 } } });
            AJSValue answer = _context.Query("library.canBuyBook", args);
            IJSValueUtil util = new JSValueUtil(_factory);
            Assert.Equal(0, util.GetEnumIndex(answer));
            Assert.Equal("dragon_not_found", util.GetEnumParams(answer)[0].AsString);
        }
    }
}
