/*
 * Tests four areas: choosing the UI language from a language list, loading and caching avatars,
 * the CDN queue loading bundles and retrying, and what callers get when a text resource is absent.
 * Bundles are built in memory as zip archives that AssetBundle.CreateFromMemory reads. The locale
 * tests register an IConfig proxy that reports an international build, so the locale task reads
 * languagesInt. They also reset Locale and PlayerPreferences.Locale in finally, since both keep
 * state between tests. The avatar and CDN tests serve files from the cdn14 folder through a
 * started GameServer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Helpers;
using Garsatia.Core.Config;
using Guilds.Models;
using Network.WebRequestBridge;
using PriteRen.Loading;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>The UI language from the language list, avatars and bundles from the CDN.</summary>
    [Collection("SharedLogic")]
    public class ResourcesTests
    {
        /// <summary>The bundled config as an international build's: that build reads "languagesInt".</summary>
        public class IntConfig : DispatchProxy
        {
            /// <summary>
            /// DispatchProxy routes every IConfig member through here. The two getters matched by
            /// name return fixed answers, and every other call is forwarded by reflection to the
            /// bundled Game.Config.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args)
            {
                if (method.Name == "get_BuildTypeId")
                    return BuildType.Android_INT;
                if (method.Name == "get_IsIntVersion")
                    return true;
                return method.Invoke(Game.Config, args);
            }
        }

        /// <summary>
        /// Arguments come in pairs, an entry name and then its text. For example, Zip("a.xml", "x",
        /// "b.json", "y") gives two entries, while an odd count throws at nameThenText[i + 1].
        /// </summary>
        private static byte[] Zip(params string[] nameThenText)
        {
            var bytes = new MemoryStream();
            using (var zip = new ZipArchive(bytes, ZipArchiveMode.Create))
                for (int i = 0; i < nameThenText.Length; i += 2)
                    using (var entry = new StreamWriter(zip.CreateEntry(nameThenText[i]).Open()))
                        entry.Write(nameThenText[i + 1]);
            // The bytes are taken after the archive is disposed so that its central directory has
            // been written.
            return bytes.ToArray();
        }

        /// <summary>
        /// The hex range 0020-007E becomes characters 32 to 126, as the first locale test asserts.
        /// </summary>
        private const string English = "<language name='English' shortcut='en' culture='en-US' native='English' inputRanges='0020-007E'/>";

        /// <summary>Puts key_map and languagesInt into the resource storage from a bundle, as the loaders do, and runs the locale task.</summary>
        private static void ChooseLanguage(string stored, string languages)
        {
            // In the key map, "ok" under int maps to "ok_button", and ru is empty.
            AssetBundle bundle = AssetBundle.CreateFromMemory(Zip("key_map.json", "{int:{ok:'ok_button'}, ru:{}}",
                "languagesInt.xml", "<languages>" + languages + "</languages>")).assetBundle;
            foreach (string name in new[] { "key_map", "languagesInt" })
                ResourceStorage.Instance.AddResources(name, bundle.Load(name, typeof(TextAsset)));
            IServiceContainer container = Game.Services();
            // The proxy is registered on the container the task queue uses before the task runs,
            // so the task sees the international build.
            container.RegisterInstance<IConfig>(DispatchProxy.Create<IConfig, IntConfig>());
            Locale.Instance.Reset();
            // An empty stored locale means no saved choice, so the task picks the language itself.
            PlayerPreferences.Locale = stored;
            var task = new ProcessLocaleTaskBundleReady();
            var queue = new ContainerQueue(container);
            queue.AddTask(task);
            // Start runs the task at once, and an exception thrown by the task comes out of Start,
            // as the FormatException test relies on.
            queue.Start();
        }

        [Fact]
        public void LocaleTaskChoosesTheConfiguredLanguageFromTheList()
        {
            try
            {
                ChooseLanguage("", English);
                LanguageInfo language = Locale.Instance.CurrentLanguage;
                Assert.Equal("en", language.Shortcut);
                Assert.Same(language, LocalizationHelper.CurrentLanguage);
                // '~' is 126, the top of the range, so it is allowed. 'é' is 233, so it is
                // refused.
                Assert.Equal(new[] { 32, 126 }, new[] { language.InputRanges.Single().Start, language.InputRanges.Single().End });
                Assert.True(language.IsCharInputAllowed('~'));
                Assert.False(language.IsCharInputAllowed('é'));
                // The chosen shortcut is written back to the player preferences.
                Assert.Equal("en", PlayerPreferences.Locale);
                Assert.True(Locale.IsInitialized);
                // "ok" resolves through the key map's int entry to ok_button, whose text is "OK".
                Assert.Equal("OK", Locale.Instance.GetString("ok"));
            }
            finally
            {
                Locale.Instance.Reset();
                PlayerPreferences.Locale = "";
            }
        }

        [Fact]
        public void LanguageListKeepsTheFirstOfEachNativeNameAndTheStoredChoiceWins()
        {
            try
            {
                // X has no native name and Swiss is the second "Deutsch", and both are left out of
                // SupportedLanguages. The stored "de" then wins over the first entry.
                ChooseLanguage("de", English + "<language name='X' shortcut='xx' culture='xx' inputRanges='0020-007E'/>"
                    + "<language name='German' shortcut='de' culture='de-DE' native='Deutsch' inputRanges='0020-007E, 00C0-00FF'/>"
                    + "<language name='Swiss' shortcut='ch' culture='de-CH' native='Deutsch' inputRanges='0020-007E'/>");
                Assert.Equal(new[] { "en", "de" }, Locale.Instance.SupportedLanguages.Select(l => l.Shortcut));
                Assert.Equal("de", Locale.Instance.CurrentLanguage.Shortcut);
                // 'ä' is 228, which falls inside German's second range, 00C0-00FF (192 to 255).
                Assert.True(Locale.Instance.CurrentLanguage.IsCharInputAllowed('ä'));
            }
            finally
            {
                Locale.Instance.Reset();
                PlayerPreferences.Locale = "";
            }
        }

        [Fact]
        public void RangeWithoutItsEndStopsTheLocaleTask()
        {
            try
            {
                // The trailing comma leaves an empty range, whose parsing throws FormatException
                // before the locale is initialized. For that reason only the preference needs
                // resetting afterwards.
                Assert.Throws<FormatException>(() => ChooseLanguage("", English.Replace("0020-007E", "0020-007E,")));
                Assert.False(Locale.IsInitialized);
            }
            finally
            {
                PlayerPreferences.Locale = "";
            }
        }

        /// <summary>A PNG header of the given size: all the texture stand-in reads.</summary>
        private static byte[] Png(int width, int height)
        {
            // Only byte 19 gets the width and byte 23 the height. The cast keeps the low byte, so
            // sizes above 255 wrap; Png(5, 3) reads as 5×3.
            var png = new byte[24];
            new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(png, 0);
            png[19] = (byte)width;
            png[23] = (byte)height;
            return png;
        }

        private static UserInfo Friend(Server.GameServer server, string id, string file)
        {
            // The photo URL points at the server's cdn route, so each fetch shows up in
            // server.Requests.
            return new UserInfo { UserId = new UserId(id), PhotoUrl = server.BaseUrl + "cdn/" + file, SocialNetwork = SocialNetwork.FB };
        }

        private static string Folder()
        {
            // Created if missing and returned on every call, so tests can write into it before
            // starting the server.
            string folder = Path.Combine(Game.DataPath, "cdn14");
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void AvatarIsLoadedOnceThenServedFromTheCache()
        {
            File.WriteAllBytes(Path.Combine(Folder(), "f1.png"), Png(5, 3));
            using (Server.GameServer server = Game.StartServer(Folder()))
            {
                var storage = new AvatarStorage(4);
                var answers = new List<Texture>();
                storage.Get(Friend(server, "fb1", "f1.png"), answers.Add);
                // The second Get is issued before the first reply arrives, yet both callbacks
                // receive the same texture.
                storage.Get(Friend(server, "fb1", "f1.png"), answers.Add);
                Assert.True(EngineLoop.RunUntil(() => answers.Count == 2, 300), "no avatar");
                Assert.Equal(new[] { 5, 3 }, new[] { answers[0].width, answers[0].height });
                Assert.Same(answers[0], answers[1]);
                storage.Get(Friend(server, "fb1", "f1.png"), answers.Add);
                Assert.Same(answers[0], answers[2]);
                // The third Get is answered from the cache, so the route was requested only once.
                Assert.Single(server.Requests, r => r.Route == "cdn/f1.png");
            }
        }

        [Fact]
        public void AvatarThatFailsIsAnsweredNullAndNotCached()
        {
            // The text is not an image, so the avatar cannot be decoded.
            File.WriteAllText(Path.Combine(Folder(), "f2.txt"), "not an image");
            using (Server.GameServer server = Game.StartServer(Folder()))
            {
                var storage = new AvatarStorage(4);
                var answers = new List<Texture>();
                for (int i = 1; i <= 2; i++)
                {
                    storage.Get(Friend(server, "fb2", "f2.txt"), answers.Add);
                    Assert.True(EngineLoop.RunUntil(() => answers.Count == i, 300), "no answer");
                }
                Assert.Equal(new Texture[] { null, null }, answers);
                // A failed avatar is not cached, so each Get requests the file again: two Gets
                // give two requests.
                Assert.Equal(2, server.Requests.Count(r => r.Route == "cdn/f2.txt"));
            }
        }

        [Fact]
        public void CdnQueueLoadsABundleByItsVersionedName()
        {
            byte[] shop = Zip("Shop.xml", "<Resources/>");
            File.WriteAllBytes(Path.Combine(Folder(), "Shop.unity3d"), shop);
            using (Server.GameServer server = Game.StartServer(Folder()))
            {
                IServiceContainer services = Game.Services();
                services.Use<CacheProvider>().ClearCache("Shop");
                var queue = new PriteRen.Loading.CDN.ResourceQueue(2, services);
                var loaded = new List<OneRes>();
                queue.OnLoaded += loaded.Add;
                // Crc is the zip's MD5 as the server computes it.
                var res = new OneRes { Name = "Shop.unity3d", Version = 7, Crc = Server.GameServer.Md5(shop) };
                Assert.True(queue.StartLoadingBundle(res, res.Crc));
                // The queue was built with 2 and has 1 free slot after one load starts.
                Assert.Equal(1, queue.FreeSpace);
                Assert.True(EngineLoop.RunUntil(() => loaded.Count > 0, 600), "no bundle");
                Assert.Same(res, loaded.Single());
                // The version is inserted before the extension, so Shop.unity3d at version 7 is
                // requested as Shop.7.unity3d.
                Assert.Equal("cdn/Shop.7.unity3d", server.Requests.Last().Route);
                Assert.NotNull(res.ResBundle.AssetBundle.Load("Shop", typeof(TextAsset)));
                Assert.Equal(0, queue.Count);
            }
        }

        [Fact]
        public void CdnQueueGivesUpOnAMissingBundleAfterSixTries()
        {
            using (Server.GameServer server = Game.StartServer(Folder()))
            {
                var queue = new PriteRen.Loading.CDN.ResourceQueue(2, Game.Services());
                int failed = 0, loaded = 0;
                queue.OnFailed += () => failed++;
                queue.OnLoaded += r => loaded++;
                Assert.True(queue.StartLoadingBundle(new OneRes { Name = "Gone.unity3d", Version = 3 }));
                // The test calls queue.Update every frame because retries only advance there. The
                // missing file is requested six times before OnFailed fires.
                Assert.True(EngineLoop.RunUntil(() => { queue.Update(); return failed > 0; }, 3000), "never gave up");
                Assert.Equal(0, loaded);
                Assert.Equal(6, server.Requests.Count(r => r.Route == "cdn/Gone.3.unity3d"));
                Assert.Equal(0, queue.Count);
            }
        }

        [Fact]
        public void AContentListThatCannotBeReadShowsTheErrorDialog()
        {
            using (Boot game = new Boot())
            {
                // The server's content folder holds a contentAndroid.unity3d directory whose XML
                // has an unclosed Resources element and cannot be parsed.
                string content = Path.Combine(Folder(), "broken", "contentAndroid.unity3d");
                Directory.CreateDirectory(content);
                File.WriteAllText(Path.Combine(content, "contentAndroid.xml"), "<Resources>");
                game.Server.ContentFolder = Path.GetDirectoryName(content);
                game.Start(false);
                Assert.True(EngineLoop.RunUntil(() => Locator.HasError, 600), "no error dialog");
            }
        }

        [Fact]
        public void ATextTheBuildDoesNotShipIsHandedAsNullToItsCallers()
        {
            using (new Boot())
            {
                // The build ships no allowed_chars text, so even 'a' is refused.
                Assert.False(new AllowedCharsPool("allowed_chars").CheckSymbolAllowed('a'));
                var task = new FinishProcessLocaleTask();
                var queue = new ContainerQueue(Locator.Container);
                queue.AddTask(task);
                queue.Start();
                // The finishing task completes even without that text.
                Assert.True(task.IsFinished);

                // A missing include gives an empty string rather than an error.
                Assert.Equal("", IncludePreprocessor.ApplyInclude("no_such_script.js"));
                ResourceStorage.Instance.AddResources("key_map", null); // drops a key map an earlier test added
                queue = new ContainerQueue(Locator.Container);
                queue.AddTask(new ProcessLocaleTaskBundleReady());
                // With key_map set to null, the locale task throws this message out of Start.
                Assert.Equal("No locale key map file in storage", Assert.Throws<Exception>(() => queue.Start()).Message);
            }
        }
    }
}
