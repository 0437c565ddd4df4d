using System.Linq;
using System.Reflection;
using Guilds.Models;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class GuildTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void Click(UIButton button)
        {
            EventDelegate.Execute(button.onClick);
        }

        /// <summary>Another world on the server holding an open guild "Knights" (g1) of two members.</summary>
        private static void Knights(Boot game, int type = 0)
        {
            game.Server.CreatePlayer().State["guild"] = JObject.Parse("{\"guild_id\":\"g1\",\"name\":\"Knights\",\"level\":3,\"guild_type\":" + type
                + ",\"minimum_entry_level\":0,\"guild_members\":{\"u1\":{\"guild_role\":\"Head\"},\"u2\":{\"guild_role\":\"GuildMember\"}}}");
        }

        /// <summary>The guilds dialog, as the guild house's button opens it, once the dialogs of the start are closed.</summary>
        private static DialogGuildsMediator Open()
        {
            for (IView front = GUIManager.I.Dialog.Current; front != null; front = GUIManager.I.Dialog.Current)
                front.Close();
            DialogGuildsMediator dialog = GUIManager.I.ShowDialog<DialogGuildsMediator>();
            EngineLoop.RunFrames(5);
            return dialog;
        }

        [Fact]
        public void TheGuildsDialogOpensOnSearchAndAsksTheDirectory()
        {
            using (Boot game = new Boot())
            {
                DialogGuildsMediator dialog = Open();
                Assert.Equal(DialogGuildsViewModel.EContentCases.Join, dialog.ViewModel.ContentCases);
                Assert.True(EngineLoop.RunUntil(() => Locator.GlobalModel.Guild.GuildHouse.GuildSearchFinished, 300));
                Assert.Contains(game.Server.Requests, r => r.Route == "app/guild_search");
            }
        }

        [Fact]
        public void ASearchByNameListsTheGuildsTheServerHolds()
        {
            using (Boot game = new Boot())
            {
                Knights(game);
                GuildSearchMediator search = Field<GuildSearchMediator>(Open(), "_search");
                Field<UIInput>(search, "_inputLabel").value = "kni";
                search.OnSearch();
                GuildHouse house = Locator.GlobalModel.Guild.GuildHouse;
                Assert.True(EngineLoop.RunUntil(() => house.GuildSearchFinished, 300));
                Assert.Equal("Knights", house.GuildSearchResults.Values.Single().Name);
            }
        }

        [Fact]
        public void TheTopListHoldsTheGuildsTheServerHolds()
        {
            using (Boot game = new Boot())
            {
                Knights(game);
                Locator.Container.Use<IGuildService>().GetGuildsTop();
                GuildModel model = Locator.GlobalModel.Guild;
                Assert.True(EngineLoop.RunUntil(() => model.IsGlobalTopReady, 300));
                Assert.Equal("Knights", model.GuildsGlobalTop.Values.Single().Name);
            }
        }

        private static GuildCreateMediator CreatePage(DialogGuildsMediator dialog, string name)
        {
            Click(dialog.CreateTab.Button);
            GuildCreateMediator create = Field<GuildCreateMediator>(dialog, "_create");
            Field<UIInput>(create, "_nameInput").value = name;
            return create;
        }

        [Fact]
        public void WithoutTheCreationCostTheGuildIsRefused()
        {
            using (Boot game = new Boot())
            {
                Click(Field<UIButton>(CreatePage(Open(), "Dragons"), "_createButton"));
                EngineLoop.RunFrames(2);
                Assert.Null(Locator.GlobalModel.Guild.CurrentGuild);
                Assert.IsType<DialogYesNoMediator>(GUIManager.I.Dialog.Current);
            }
        }

        [Fact]
        public void WithTheCreationCostTheGuildIsCreatedAndShown()
        {
            using (Boot game = new Boot())
            {
                game.Server.Players.Single().State["player"] = JObject.Parse("{\"game_balance\":1500}");
                game.Start();
                DialogGuildsMediator dialog = Open();
                long gold = Locator.GlobalModel.PlayerModel.GameBalance;
                Click(Field<UIButton>(CreatePage(dialog, "Dragons"), "_createButton"));
                EngineLoop.RunFrames(2);
                Guild guild = Locator.GlobalModel.Guild.CurrentGuild;
                Assert.Equal("Dragons", guild.Name);
                Assert.Equal(GuildRole.Head, guild.GuildMembers.Values.Single().GuildRole);
                Assert.Equal(gold - 1000, Locator.GlobalModel.PlayerModel.GameBalance);
                Assert.Equal(DialogGuildsViewModel.EContentCases.Info, dialog.ViewModel.ContentCases);
            }
        }

        [Fact]
        public void JoiningAnOpenGuildFoundInSearchEntersIt()
        {
            using (Boot game = new Boot())
            {
                Knights(game);
                DialogGuildsMediator dialog = Open();
                GuildHouse house = Locator.GlobalModel.Guild.GuildHouse;
                Assert.True(EngineLoop.RunUntil(() => house.GuildSearchFinished && house.GuildSearchResults.Count > 0, 300));
                dialog.ViewModel.GuildInfo = house.GuildSearchResults.Values.Single();
                dialog.ViewModel.ContentCases = DialogGuildsViewModel.EContentCases.SearchResult;
                EngineLoop.RunFrames(2);
                Click(Field<UIButton>(Field<Garsatia.Gui.GuildInfoMediator>(dialog, "_info"), "_editGuildButton"));
                EngineLoop.RunFrames(5);
                Guild guild = Locator.GlobalModel.Guild.CurrentGuild;
                Assert.Equal("g1", guild.GuildId.ToString());
                Assert.Equal(3, guild.GuildMembers.Count);
            }
        }
    }
}
