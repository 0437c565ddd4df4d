using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>The game started as the Player starts it: the server stand-in, the scene's objects (Program.BuildScene), frames until the main screen.</summary>
    internal sealed class Boot : IDisposable
    {
        private static readonly FieldInfo StatusUrl = typeof(Config).GetField("mCurrentStatusURL", BindingFlags.Instance | BindingFlags.NonPublic);
        private readonly object mConfigStatusUrl;
        public readonly Server.GameServer Server;
        public Core Core;

        public Boot()
        {
            Assert.NotNull(Game.Config);
            Server = new Server.GameServer(global::Server.GameServer.CheckoutCdnFolder());
            // A device with no stored session (IdStorage).
            PlayerPrefs.DeleteKey("LastId");
            PlayerPrefs.DeleteKey("authKeys");
            Server.Start();
            // The config's connection, pointed at this run's port (tests may run beside the start).
            mConfigStatusUrl = StatusUrl.GetValue(Game.Config);
            StatusUrl.SetValue(Game.Config, Server.StatusUrl);
            try
            {
                Start();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>A start of the app on this device (its stored prefs and session stay), by default until the main screen.</summary>
        public void Start(bool untilReady = true)
        {
            EngineLoop.Reset();
            Locator.Container = null;
            Core = (Core)Program.BuildScene(typeof(Core));
            if (untilReady)
                Assert.True(EngineLoop.RunUntil(() => Get("mInitializer") != null && Get("mLoadingPrefab") == null, 3600), "the game did not start");
        }

        /// <summary>Points the config's status check at a route of the server stand-in.</summary>
        public void StatusRoute(string route)
        {
            StatusUrl.SetValue(Game.Config, Server.BaseUrl + route);
        }

        /// <summary>Keys of a build's config (Content/config.json: resourceLoader, baseUrl, buildType), read as Config reads its config files.</summary>
        public static void BuildConfig(params string[] keyThenValue)
        {
            var config = new Dictionary<string, object>();
            for (int i = 0; i < keyThenValue.Length; i += 2)
                config[keyThenValue[i]] = keyThenValue[i + 1];
            typeof(Config).GetMethod("SetCommonProperties", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Game.Config, new object[] { config, false });
        }

        public object Get(string field)
        {
            return typeof(Core).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Core);
        }

        /// <summary>A view's private field, as its prefab or its enclosing view sets it.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>A finger's press, drag or release at a world point's place on the screen, as the engine hands it to the scene's input (NGUI's fall-through).</summary>
        public static void Touch(string message, int finger, Vector3 world, object arg)
        {
            UICamera.currentTouchID = finger;
            UICamera.lastTouchPosition = Camera.main.WorldToScreenPoint(world);
            UICamera.fallThrough.SendMessage(message, arg, SendMessageOptions.RequireReceiver);
        }

        /// <summary>A tap on a world point: pressed for a frame, then released.</summary>
        public static void Tap(Vector3 world)
        {
            Touch("OnPress", 0, world, true);
            EngineLoop.RunFrame();
            Touch("OnPress", 0, world, false);
            EngineLoop.RunFrame();
        }

        public void Dispose()
        {
            Server.Stop();
            EngineLoop.Reset();
            StatusUrl.SetValue(Game.Config, mConfigStatusUrl);
        }
    }
}
