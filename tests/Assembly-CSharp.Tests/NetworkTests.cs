/*
 * Drives the game's network code against a local game server that each test starts and disposes in
 * a using block. The tests check four things: the form a service call posts and how it parses the
 * reply, the bundle request's MD5 check and what it caches, the resource storage supplying an
 * asset the built-in resources lack, and server-sent dialogs resolved through the native dialog
 * manager. The three bundle tests share LoadBundle. It writes the zipped shop to the CDN folder,
 * clears or seeds the bundle cache, and only returns once the request has finished. The dialog
 * tests collect Unity's log lines and answer the dialog through the AndroidListener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using Network.WebRequestBridge;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>The game's requests and service calls against the server stand-in.</summary>
    [Collection("SharedLogic")]
    public class NetworkTests
    {
        [Fact]
        public void ServiceCallPostsItsFieldsAndParsesTheReply()
        {
            using (Server.GameServer server = Game.StartServer())
            {
                Config config = Game.Config;
                // The call is aimed at the auth route. Game.Run sends the fields and reports
                // whether the call succeeded.
                var call = new ParametrizedServiceCall(CustomService.PlayerInfo, config.GetRouteURL(config.AuthRoute), Game.Services());
                var fields = new Dictionary<string, string> { { "link_code", "DEV" }, { "link_id", "d1" }, { "link_key", "k1" }, { "create", "true" } };
                Assert.True(Game.Run(call, fields));
                Server.ServerRequest request = server.Requests.Last();
                Assert.Equal("app/auth", request.Route);
                Assert.Equal("DEV", request.Form["link_code"]);
                // "format" is not among the given fields, so the call adds format=json to the
                // posted form itself.
                Assert.Equal("json", request.Form["format"]);
                // The uid and key parsed into call.Data are checked against the player the server
                // created for the DEV link. This proves that both the request and the reply
                // parsing worked.
                Server.ServerPlayer player = server.FindPlayer(call.Data["uid"].AsString);
                Assert.Equal("d1", player.Links["DEV"]);
                Assert.Equal(player.Key, call.Data["key"].AsString);
            }
        }

        [Fact]
        public void ServiceCallRefusesDataThatIsNotAFieldDictionary()
        {
            var call = new ParametrizedServiceCall(CustomService.PlayerInfo, "http://127.0.0.1:1/app/auth", Game.Services());
            var queue = new TaskQueue();
            call.Queue = queue;
            // Only string-to-string fields are accepted. A Dictionary<string, object> throws
            // before anything is queued, which is why the queue is still idle afterwards.
            Assert.Throws<InvalidOperationException>(() => call.Call(new Dictionary<string, object> { { "a", "1" } }));
            Assert.False(queue.IsRunning);
        }

        /// <summary>
        /// Zips a single Shop.xml entry holding an empty Resources element. These are the bytes the
        /// CDN serves as the shop bundle.
        /// </summary>
        private static byte[] Shop()
        {
            var bytes = new MemoryStream();
            using (var zip = new ZipArchive(bytes, ZipArchiveMode.Create))
            {
                ZipArchiveEntry file = zip.CreateEntry("Shop.xml");
                file.LastWriteTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero); // the same bytes on every call
                using (var entry = new StreamWriter(file.Open()))
                    entry.Write("<Resources/>");
            }
            // The bytes are read after the using block because ZipArchive writes its central
            // directory only when it is disposed.
            return bytes.ToArray();
        }

        private static string Md5(byte[] bytes)
        {
            // Hashes the bytes and strips the dashes, giving 32 uppercase hex digits, the form the
            // bundle request compares against.
            return BitConverter.ToString(MD5.Create().ComputeHash(bytes)).Replace("-", "");
        }

        /// <summary>Shop.7.unity3d from the CDN through the bundle cache, with the cache holding the given bytes first.</summary>
        private static AWebRequest LoadBundle(string crc, byte[] cached = null)
        {
            // The file on disk is Shop.unity3d while the request asks for Shop.7.unity3d, so the
            // tests rely on the server mapping the versioned name onto this file.
            string folder = Path.Combine(Game.DataPath, "cdn");
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "Shop.unity3d"), Shop());
            using (Server.GameServer server = Game.StartServer(folder))
            {
                IServiceContainer services = Game.Services();
                // The cache provider comes from shared services, so it is cleared first to stop
                // one test's cached shop from reaching the next.
                services.Use<CacheProvider>().ClearCache("Shop");
                if (cached != null)
                    services.Use<CacheProvider>().SetBytes("Shop", 7, cached);
                AWebRequest request = services.Use<IRequestFactory>().CreateBundleRequest(Game.Config.CdnURL + "Shop.7.unity3d", 7, crc, 30f, services);
                request.StartRequest();
                // Update is polled once per frame, up to 600 frames, until it reports completion.
                // The server is disposed on return, so callers only inspect the finished request.
                Assert.True(EngineLoop.RunUntil(() => request.Update(), 600), "no reply");
                return request;
            }
        }

        private static byte[] Cached()
        {
            return Game.Services().Use<CacheProvider>().GetBytes("Shop", 7);
        }

        [Fact]
        public void BundleRequestRefusesDataWhoseMd5Differs()
        {
            // The hash of a single byte cannot match the zip. The request therefore reports
            // CRC_MISMATCH, loads no bundle and caches nothing.
            AWebRequest request = LoadBundle(Md5(new byte[] { 1 }));
            Assert.Equal(LoaderErrorCode.CRC_MISMATCH, request.ErrorCode);
            Assert.Null(request.AssetBundle);
            Assert.Null(Cached());
        }

        [Fact]
        public void BundleRequestTakesMatchingDataAndCachesIt()
        {
            AWebRequest request = LoadBundle(Md5(Shop()).ToUpperInvariant());
            Assert.Equal(LoaderErrorCode.NONE, request.ErrorCode);
            Assert.NotNull(request.AssetBundle.Load("Shop", typeof(TextAsset)));
            // After a successful load the cache holds exactly the downloaded bytes.
            Assert.Equal(Shop(), Cached());
        }

        [Fact]
        public void StaleCachedBundleIsDownloadedAgain()
        {
            // The seeded bytes {1, 2, 3} do not match the hash, so the request downloads the
            // bundle again and the cache ends up holding the real zip.
            AWebRequest request = LoadBundle(Md5(Shop()), new byte[] { 1, 2, 3 });
            Assert.Equal(LoaderErrorCode.NONE, request.ErrorCode);
            Assert.Equal(Shop(), Cached());
        }

        [Fact]
        public void AnAssetOnlyACdnBundleHoldsLoadsThroughTheResourceStorage()
        {
            using (new Boot())
            {
                // Resources.Load finds nothing for this name, so the text can only come from
                // ResourceStorage, which Boot filled from a CDN bundle.
                Assert.Null(Resources.Load<TextAsset>("languagesRu"));
                Assert.Contains("shortcut=\"de\"", ResourceStorage.Instance.Get<TextAsset>("languagesRu").text);
            }
        }

        /// <summary>Resolves the server's message, presses the dialog's button and gives the log and the callback's answers.</summary>
        private static List<string> Dialog(string reply, bool press)
        {
            // Resets the engine loop and installs a fresh container, so the dialog manager is its
            // only registration and no earlier test's state leaks in.
            EngineLoop.Reset();
            Locator.Container = new Container();
            Locator.Container.RegisterType<INativeDialogManager, NativeDialogManager>();
            var log = new List<string>();
            Application.LogCallback onLog = (text, stack, type) => log.Add(text);
            Application.logMessageReceived += onLog;
            try
            {
                // The continuation logs "continue " plus its flag after the dialog's own log
                // lines, so the returned list also records the order of events.
                new ServerMessageResolver().ResolveMessage(Game.Value(reply), go => log.Add("continue " + go));
                ((AndroidListener)Locator.DialogManager.ActionListener).Answer(press);
            }
            finally
            {
                // Unsubscribing in finally keeps a failing step from leaving the handler
                // collecting log lines from later tests.
                Application.logMessageReceived -= onLog;
            }
            return log;
        }

        [Fact]
        public void ServerDialogWithOneButtonShowsOkAndStops()
        {
            List<string> log = Dialog("{dialog:{message:'m {0}', args:['x'], buttons:[{break:true}]}}", true);
            // The message "m {0}" is formatted with the args into "m x". A button without a
            // caption shows as [ok], and break:true makes the continuation get False.
            Assert.Equal(new[] { "Native dialog: : m x [ok]", "continue False" }, log);
        }

        [Fact]
        public void ServerDialogWithTwoButtonsRunsTheChosenButtonsActions()
        {
            List<string> log = Dialog("{dialog:{message:'m', buttons:[{caption:'later'}, "
                + "{caption:'update', break:true, actions:[{id:'gotolink', args:{link:'http://forum.example/'}}]}]}}", false);
            // Answer(false) picks the second button here, "update". Its gotolink action opens the
            // URL before the continuation runs, and its break gives False.
            Assert.Equal(new[] { "Native dialog: : m [later] [update]", "Application.OpenURL: http://forum.example/", "continue False" }, log);
        }

        [Fact]
        public void EachServerErrorInARunShowsItsDialogWhoseOkReloads()
        {
            using (new Boot())
            {
                // The count spans both passes, so each pass must add exactly one reload.
                int reloads = 0;
                Locator.Updater.OnReloadApp += (o, e) => reloads++;
                for (int error = 1; error <= 2; error++)
                {
                    // One upload the server refuses (auth_failed).
                    string uid = Config.Instance.UserHybridId, key = Config.Instance.AuthKey;
                    // Saving with a wrong key makes the server refuse the upload. The real key is
                    // restored straight after so that the reload which follows can sign in again.
                    Config.Instance.SetAuthorizationInfo(uid, "expired");
                    Locator.Transport.SaveGameDataImmidiately(true);
                    Config.Instance.SetAuthorizationInfo(uid, key);
                    Assert.True(EngineLoop.RunUntil(() => Locator.HasError, 600), "no error dialog");
                    ((AndroidListener)Locator.DialogManager.ActionListener).Answer(true);
                    Assert.Equal(error, reloads);
                    // Waits for the main screen so the second pass starts from a running game,
                    // proving that the dialog and reload happen again and not only once.
                    Assert.True(EngineLoop.RunUntil(() => GUIManager.I.Screen.Current is ScreenMainMediator, 3600), "no main screen");
                }
            }
        }

        [Fact]
        public void MessageWithoutDialogContinuesAtOnce()
        {
            bool? answer = null;
            // The reply has no dialog, so the callback runs synchronously with true before
            // ResolveMessage returns.
            new ServerMessageResolver().ResolveMessage(Game.Value("{uid:'u1', key:'k1'}"), go => answer = go);
            Assert.True(answer);
        }
    }
}
