/*
 * Checks the start-up path from sign-in to the main screen against the test server. The tests
 * cover which player the device signs in as, how often app/init is requested, and the bundle cache
 * being wiped when the build changes. They also cover the retry after a failed status check, the
 * stored interface language, and the remote resource loader. Several tests call game.Start again
 * on the same Boot to see what a second start keeps.
 */
using System.Linq;
using Network.WebRequestBridge;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class BootTests
    {
        [Fact]
        public void TheStartSignsInANewWorldLoadsItAndShowsTheMainScreen()
        {
            using (Boot game = new Boot())
            {
                Server.ServerPlayer player = game.Server.Players.Single();
                // The device's hybrid id equals the uid of the server's only player, so the first
                // start signed in as a newly created world.
                Assert.Equal(player.Uid, Config.Instance.UserHybridId);
                Assert.Contains(game.Server.Requests, r => r.Route == "app/init");
                Assert.NotNull(Locator.GlobalModel.PlayerModel);
                Assert.True(Locator.SharedController.IsInitialized);
                Assert.IsType<ScreenMainMediator>(GUIManager.I.Screen.Current);
            }
        }

        [Fact]
        public void ASecondStartSignsInToTheSameWorld()
        {
            using (Boot game = new Boot())
            {
                string uid = Config.Instance.UserHybridId;
                // A second start reuses the stored id. The server still holds a single player with
                // the same uid, but it has answered app/init twice.
                game.Start();
                Assert.Equal(uid, game.Server.Players.Single().Uid);
                Assert.Equal(2, game.Server.Requests.Count(r => r.Route == "app/init"));
            }
        }

        [Fact]
        public void ANewBuildNumberWipesTheBundleCacheOnce()
        {
            Assert.NotNull(Game.Config); // the tests' device folder first
            CacheProvider cache = new CacheProvider();
            // prevVersion 0.9 differs from the build number, so the boot clears the cached Shop
            // bundle (version 3) and stores the current build number. On the second start the
            // numbers match, so the bytes written after the first start survive.
            PlayerPrefs.SetString("prevVersion", "0.9");
            cache.SetBytes("Shop", 3, new byte[] { 1 });
            using (Boot game = new Boot())
            {
                Assert.Null(cache.GetBytes("Shop", 3));
                Assert.Equal(Config.Instance.BuildNumber, PlayerPrefs.GetString("prevVersion"));
                cache.SetBytes("Shop", 3, new byte[] { 1 });
                game.Start();
                Assert.NotNull(cache.GetBytes("Shop", 3));
            }
        }

        [Fact]
        public void AFailedServerCheckShowsAnErrorWhoseOkStartsAgainOnceTheServerAnswers()
        {
            using (Boot game = new Boot())
            {
                // The status route is made to answer as down, so Start(false) ends in the error
                // dialog. Once the route answers again, a yes on the dialog listener starts the
                // game over and reaches the main screen.
                game.StatusRoute("down");
                game.Start(false);
                Assert.True(EngineLoop.RunUntil(() => Locator.HasError, 600), "no error dialog");
                game.StatusRoute("status");
                ((AndroidListener)Locator.DialogManager.ActionListener).Answer(true);
                Assert.True(EngineLoop.RunUntil(() => GUIManager.I.Screen.Current is ScreenMainMediator, 3600), "no main screen");
            }
        }

        [Fact]
        public void AStoredLanguageIsTheInterfacesLanguageAtTheNextStart()
        {
            using (Boot game = new Boot())
            {
                // The language, a translated title and the language count are captured during the
                // de start. The locale is then set back to en and the game started again, so the
                // asserts check values read under de.
                PlayerPreferences.Locale = "de";
                game.Start();
                string language = Locale.Instance.CurrentLanguage.Shortcut, title = Locale.Get("server_error_title");
                int languages = Locale.Instance.SupportedLanguages.Count;
                PlayerPreferences.Locale = "en";
                game.Start();
                Assert.Equal("de", language);
                Assert.Equal("Verbindungsfehler", title);
                Assert.Equal(2, languages);
            }
        }

        [Fact]
        public void ARemoteLoaderBuildLoadsItsBundlesFromItsBaseUrlAndShowsTheMainScreen()
        {
            using (Boot game = new Boot())
            {
                try
                {
                    // BuildConfig switches the loader to REMOTE with the server's cdn/ path, and
                    // finally restores CDN so later tests boot with the usual loader. The cached
                    // Locale bundle is cleared so it has to be fetched from the base url.
                    Boot.BuildConfig("resourceLoader", "REMOTE", "baseUrl", game.Server.BaseUrl + "cdn/");
                    new CacheProvider().ClearCache("Locale");
                    game.Start();
                    Assert.IsType<ScreenMainMediator>(GUIManager.I.Screen.Current);
                    Assert.Contains(game.Server.Requests, r => r.Route == "cdn/Locale.unity3d");
                }
                finally
                {
                    Boot.BuildConfig("resourceLoader", "CDN");
                }
            }
        }

        [Fact]
        public void ARemoteLoaderBuildWhoseContentListIsMissingShowsTheErrorDialogAfterOneRequest()
        {
            using (Boot game = new Boot())
            {
                try
                {
                    // The nowhere/ base url has no content list. Assert.Single shows that it was
                    // requested exactly once before the error dialog appeared.
                    Boot.BuildConfig("resourceLoader", "REMOTE", "baseUrl", game.Server.BaseUrl + "nowhere/");
                    game.Start(false);
                    Assert.True(EngineLoop.RunUntil(() => Locator.HasError, 600), "no error dialog");
                    Assert.Single(game.Server.Requests, r => r.Route == "nowhere/contentAndroid.unity3d");
                }
                finally
                {
                    Boot.BuildConfig("resourceLoader", "CDN");
                }
            }
        }
    }
}
