using System.Linq;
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
                game.Start();
                Assert.Equal(uid, game.Server.Players.Single().Uid);
                Assert.Equal(2, game.Server.Requests.Count(r => r.Route == "app/init"));
            }
        }
    }
}
