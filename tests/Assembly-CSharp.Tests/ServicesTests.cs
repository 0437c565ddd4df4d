/*
 * Checks the client's service layer with the UI left out: the config built from the bundled file
 * and a server status reply, the container's task queue, frame-driven timers, the service locator,
 * and one path from a map tap to an analytics log line. The tests touch static state such as
 * Game.Config, Locator.Container, Time.timeScale and the EngineLoop clock. For that reason the
 * class belongs to the SharedLogic collection, whose tests xUnit runs one at a time. The timer and
 * locator tests call EngineLoop.Reset first so that frames left over from other tests do not
 * count.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>The config, the task queue and the timers.</summary>
    [Collection("SharedLogic")]
    public class ServicesTests
    {
        /// <summary>
        /// A status reply written in relaxed JSON with unquoted keys and single quotes. The route
        /// table gives a value for every route the config asks for, so each route URL is app_url
        /// with that value appended.
        /// </summary>
        private const string Status = "{app_url:'http://h/app/', assets_url:'http://h/cdn/', manifest_url:'http://h/m', stats_key:null, stats_disabled:true, "
            + "halts_disabled:{a:'unsufficient_space'}, app_routes:{player_info:'pi', leaderboard:'lb', hybrid_users:'hu', auth:'auth', link:'link', get_group:'gg', "
            + "set_token:'st', init:'init', batch:'batch', switch:'sw', fighting_leaderboard:'fl', fighting_player_info:'fp', ad_reward:'ar'}}";

        [Fact]
        public void ConfigReadsTheBundledConfigThenTheDeviceOverride()
        {
            // Reads only values that come from the bundled config and the device override, and no
            // server status.
            Config config = Game.Config;
            Assert.Equal("1.0.0", config.BuildNumber);
            Assert.Equal("google", config.ClientType);
            Assert.Equal("http://127.0.0.1:8080/status", config.SERVER_STATUS_API_URL);
            // The request timeout comes from Game.OverrideRequestTimeout and not from the bundled
            // file, while the bundle timeout keeps its bundled value of 60.
            Assert.Equal(Game.OverrideRequestTimeout, config.RequestTimeout);
            Assert.Equal(60, config.BundleRequestTimeout);
        }

        [Fact]
        public void ServerConfigGivesTheRouteUrls()
        {
            Config config = Game.Config;
            // Initialize takes the parsed status. After it, GetRouteURL appends the route's value
            // to app_url, so the auth route 'auth' and the ad reward route 'ar' become paths under
            // the app folder.
            config.Initialize(Game.Value(Status));
            Assert.Equal("http://h/app/auth", config.GetRouteURL(config.AuthRoute));
            Assert.Equal("http://h/app/ar", config.GetRouteURL(config.AdRewardRoute));
            Assert.Equal("http://h/cdn/", config.CdnURL);
            // Halt checks match the values of halts_disabled and not its keys: the halt name
            // passes and the key "a" does not.
            Assert.True(config.IsHaltDisabled("unsufficient_space"));
            Assert.False(config.IsHaltDisabled("a"));
        }

        [Fact]
        public void ContainerQueueRunsTwoTasksInOrderAndReportsDone()
        {
            IServiceContainer container = Game.Services();
            ContainerQueue queue = new ContainerQueue(container);
            List<string> done = new List<string>();
            int queueDone = 0;
            queue.QueueComlete += () => queueDone++;
            foreach (ContainerAsyncTask task in new ContainerAsyncTask[] { new LoadLocaleKeyMapTask(), new LoadSelectedLocaleStringsTask() })
            {
                // Records each finished task's type name, with a suffix when the task's Container
                // is not this container, so the order check below also proves that the queue
                // handed each task its container.
                task.OnComplete += t => done.Add(t.GetType().Name + (((ContainerAsyncTask)t).Container == container ? "" : " without container"));
                queue.AddTask(task);
            }
            Assert.Empty(done);
            // The queue runs synchronously inside Start. Nothing completes before it; both tasks
            // finish in the order they were added; QueueComlete fires once; and IsRunning is false
            // again when Start returns.
            queue.Start();
            Assert.Equal(new[] { "LoadLocaleKeyMapTask", "LoadSelectedLocaleStringsTask" }, done);
            Assert.Equal(1, queueDone);
            Assert.False(queue.IsRunning);
        }

        [Fact]
        public void DummyTimerFiresOnceItsTimeHasPassedInFrames()
        {
            EngineLoop.Reset();
            DummyTimer timer = Timer.Create<DummyTimer>();
            int up = 0;
            timer.OnTimeIsUp += t => up++;
            // Ten frames minus a small margin. After nine frames the elapsed time is still short
            // of the target. The tenth frame passes it even if summing the float frame times
            // rounds slightly low.
            timer.SetTime(10 * EngineLoop.FrameTime - 0.001f, 0);
            EngineLoop.RunFrames(9);
            Assert.Equal(0, up);
            EngineLoop.RunFrame();
            Assert.Equal(1, up);
        }

        [Fact]
        public void DummyTimerStandsStillWhileTheGameIsPaused()
        {
            EngineLoop.Reset();
            DummyTimer timer = Timer.Create<DummyTimer>();
            int up = 0;
            timer.OnTimeIsUp += t => up++;
            timer.SetTime(2 * EngineLoop.FrameTime - 0.001f, 0);
            // With timeScale at 0 the five frames add no timer time, so nothing fires. After
            // timeScale goes back to 1, two frames cover the two-frame target minus the margin.
            Time.timeScale = 0;
            EngineLoop.RunFrames(5);
            Assert.Equal(0, up);
            Time.timeScale = 1;
            EngineLoop.RunFrames(2);
            Assert.Equal(1, up);
        }

        [Fact]
        public void ServiceRegisteredOnceIsTheSameThroughUseAndLocator()
        {
            EngineLoop.Reset();
            // A fresh container keeps registrations from other tests out. Use builds the
            // registered type, Locator.DialogManager reads the same instance back, and that
            // instance is a scene object that FindObjectOfType can find.
            Locator.Container = new Container();
            Locator.Container.RegisterType<INativeDialogManager, NativeDialogManager>();
            INativeDialogManager manager = Locator.Container.Use<INativeDialogManager>();
            Assert.Same(manager, Locator.DialogManager);
            Assert.Same(manager, Object.FindObjectOfType(typeof(NativeDialogManager)));

            // The reverse direction: assigning Locator.DialogManager on a new, empty container
            // makes Use return that instance with no RegisterType call.
            Locator.Container = new Container();
            Locator.DialogManager = manager;
            Assert.Same(manager, Locator.Container.Use<INativeDialogManager>());
        }

        [Fact]
        public void AClawStartedByHabitatTapsGoesToTheAnalyticsWritersWithThePlayersLevel()
        {
            using (Boot game = new Boot())
            {
                // The base status has stats_disabled set to true, so this extra turns stats on and
                // lets the analytics writers log. The saved state gives the player level 3 and one
                // fire habitat with item id 1.
                game.Server.StatusExtra = JObject.Parse("{stats_disabled:false}");
                game.Server.Players.Single().State = JObject.Parse("{player:{level:3, month_daily_rewards:{day:1}}, map:{last_item_id:1, item_type_index:{habitat_fire_1:{'1':true}}, "
                    + "archipelagos:{archipelago_1:{'1':true}}, items:{'1':{item_id:1, type_id:'habitat_fire_1', state:{state_id:3}, rotation:0, coords:{x:4, y:4}}}}}");
                game.Start();
                object habitat = Locator.Container.Use<IMapView>().GetView(1);
                var log = new List<string>();
                Application.LogCallback onLog = (message, trace, type) => log.Add(message);
                // The log is captured only around the taps. The handler is removed before the
                // assertion so that log lines from later tests never reach this list.
                Application.logMessageReceived += onLog;
                for (int i = 0; i < 3; i++)
                    typeof(HabitatMapObjectView).GetMethod("ClickHandler", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(habitat, new object[] { null });
                Application.logMessageReceived -= onLog;
                // The logged event ends with the claw kind and the player level 3 taken from the
                // saved state.
                Assert.Contains(log, line => line.StartsWith("[Vertica] evt: custom_evt [] 1 [clow, fall, , gold, 3]"));
            }
        }
    }
}
