using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>The game started as the Player starts it: the server stand-in, Core on its object, frames until the main screen.</summary>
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
            Core = new GameObject("Core").AddComponent<Core>();
            typeof(Core).GetField("mGuiManager", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(Core, new GameObject("GUIManager").AddComponent<GUIManager>());
            if (untilReady)
                Assert.True(EngineLoop.RunUntil(() => Get("mInitializer") != null && Get("mLoadingPrefab") == null, 3600), "the game did not start");
        }

        /// <summary>Points the config's status check at a route of the server stand-in.</summary>
        public void StatusRoute(string route)
        {
            StatusUrl.SetValue(Game.Config, Server.BaseUrl + route);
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

        /// <summary>The shop prefab's cell for each of its six categories (a placeholder cannot know how many it holds).</summary>
        public static void ShopCells()
        {
            GameObject prefab = ResourceStorage.Instance.Get<GameObject>(GuiMediatorsMap.Shared[typeof(DialogMarketMediator)]);
            DialogMarketMediator shop = prefab.GetComponent<DialogMarketMediator>() ?? prefab.AddComponent<DialogMarketMediator>();
            typeof(DialogMarketMediator).GetField("mCategoryCells", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(shop, Enumerable.Range(0, 6).Select(i =>
            {
                GameObject cell = new GameObject("Cell" + i);
                cell.transform.SetParent(prefab.transform.Find("CategoryGrid"), false);
                return cell;
            }).ToArray());
        }

        public void Dispose()
        {
            Server.Stop();
            EngineLoop.Reset();
            StatusUrl.SetValue(Game.Config, mConfigStatusUrl);
        }
    }
}
