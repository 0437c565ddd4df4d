using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class GuildTests
    {
        [Fact]
        public void TheGuildsDialogOpensOnSearchAndAsksTheDirectory()
        {
            using (Boot game = new Boot())
            {
                DialogGuildsMediator dialog = GUIManager.I.ShowDialog<DialogGuildsMediator>();
                EngineLoop.RunFrames(5);
                Assert.Equal(DialogGuildsViewModel.EContentCases.Join, dialog.ViewModel.ContentCases);
                Assert.True(EngineLoop.RunUntil(() => Locator.GlobalModel.Guild.GuildHouse.GuildSearchFinished, 300));
                Assert.Contains(game.Server.Requests, r => r.Route == "app/guild_search");
            }
        }
    }
}
