using System;
using System.IO;
using Network.WebRequestBridge;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>The game's config and services over a temp data folder, and the server stand-in.</summary>
    internal static class Game
    {
        /// <summary>The device's config override, which Config reads once with the bundled config.</summary>
        public const int OverrideRequestTimeout = 12;

        public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        static Game()
        {
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            File.WriteAllText(Path.Combine(DataPath, "cfg_override.txt"), "{\"requestTimeout\": " + OverrideRequestTimeout + "}");
            Assert.Equal(DataPath, Application.persistentDataPath);
        }

        public static Config Config
        {
            get { return Config.Instance; }
        }

        /// <summary>A container holding the config and the request factory, as the boot registers them.</summary>
        public static IServiceContainer Services()
        {
            IServiceContainer container = new Container();
            container.RegisterInstance<IConfig>(Config);
            container.RegisterInstance<IRequestFactory>(new Network.WebRequestBridge.UniWeb.WebRequestFactory());
            container.RegisterType<CacheProvider, CacheProvider>();
            container.RegisterType<PriteRen.Loading.IBundleNameProvider, PriteRen.Loading.CDN.CdnBundleNameProvider>();
            return container;
        }

        public static AJSValue Value(string json)
        {
            return Config.Factory.CreateValue(JsonFx.Json.JsonReader.Deserialize(json));
        }

        /// <summary>Starts the server stand-in and applies its status reply to the config.</summary>
        public static Server.GameServer StartServer(string contentFolder = null)
        {
            EngineLoop.Reset();
            Server.GameServer server = new Server.GameServer(contentFolder);
            server.Start();
            string status = new System.Net.Http.HttpClient().GetStringAsync(server.StatusUrl).Result;
            Config.Initialize(Value(status));
            Server.ServerPlayer player = server.CreatePlayer();
            Config.SetAuthorizationInfo(player.Uid, player.Key);
            return server;
        }

        /// <summary>Runs frames until the service call finishes; true when it completed.</summary>
        public static bool Run(AServiceCall call, object data)
        {
            bool completed = false, cancelled = false;
            call.OnComplete += t => completed = true;
            call.OnCancel += t => cancelled = true;
            call.Queue = new TaskQueue();
            call.Call(data);
            Assert.True(EngineLoop.RunUntil(() => completed || cancelled, 600), "no reply");
            return completed;
        }
    }
}
