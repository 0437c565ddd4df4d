using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>The game started as the Player starts it: the server stand-in where the config points, Core on its object, frames until the main screen.</summary>
    internal sealed class Boot : IDisposable
    {
        public readonly Server.GameServer Server;
        public readonly Core Core;

        public Boot()
        {
            Assert.NotNull(Game.Config);
            EngineLoop.Reset();
            Locator.Container = null;
            Server = new Server.GameServer(CdnFolder());
            Server.Start(new Uri(Game.Config.SERVER_STATUS_API_URL).Port);
            Core = new GameObject("Core").AddComponent<Core>();
            typeof(Core).GetField("mGuiManager", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(Core, new GameObject("GUIManager").AddComponent<GUIManager>());
            Assert.True(EngineLoop.RunUntil(() => Get("mInitializer") != null && Get("mLoadingPrefab") == null, 3600), "the game did not start");
        }

        public object Get(string field)
        {
            return typeof(Core).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Core);
        }

        public void Dispose()
        {
            Server.Stop();
            EngineLoop.Reset();
        }

        private static string CdnFolder()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "stubs", "Server", "cdn")))
                    return Path.Combine(d.FullName, "stubs", "Server", "cdn");
            return null;
        }
    }
}
