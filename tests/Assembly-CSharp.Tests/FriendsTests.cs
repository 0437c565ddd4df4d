using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static AssemblyCSharp.Tests.Boot;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class FriendsTests
    {
        private static DialogFriendsMediator OpenFriends()
        {
            GUIManager.I.Dialog.CloseAll();
            return GUIManager.I.Dialog.ShowDialog<DialogFriendsMediator>();
        }

        private static Newtonsoft.Json.Linq.JObject World(int id, int state)
        {
            return Newtonsoft.Json.Linq.JObject.Parse("{map:{last_item_id:" + id + ", item_type_index:{island_1:{'1':true}, habitat_fire_1:{'" + id + "':true}}, archipelagos:{archipelago_1:{'1':true, '" + id + "':true}}, "
                + "islands:{'1':{item_id:1, type_id:'island_1', state:{state_id:2}}}, items:{'" + id + "':{item_id:" + id + ", type_id:'habitat_fire_1', state:{state_id:" + state + "}, rotation:0, coords:{x:4, y:4}}}}}");
        }

        [Fact]
        public void AfterARefusedVisitVisitingAFriendShowsTheFriendsIslandWithHelpOnItsHabitat()
        {
            using (Boot game = new Boot())
            {
                Server.ServerPlayer friend = game.Server.CreatePlayer();
                friend.State = World(3, 2);
                OpenFriends();
                TabContentViewModel friends = new TabContentViewModel(Locator.Container, Locator.Container.Use<IViewModelFactory>());
                // A visit the server refuses (an unknown user) leaves the player at home and blocks no later visit.
                friends.VisitFriendHandler(new Guilds.Models.UserId("unknown_user"));
                Assert.True(EngineLoop.RunUntil(() => !Locator.Container.Use<IGameDataLoader>().SwitchRoomInProgress, 600));
                Assert.True(Locator.Container.Use<ISocialManager>().IsAtHome);
                friends.VisitFriendHandler(new Guilds.Models.UserId(friend.Uid));
                Assert.Null(GUIManager.I.Dialog.Current);
                Assert.True(EngineLoop.RunUntil(() => Locator.GlobalModel.MapProxy.HasItem(3), 600), "the visit did not load");
                HabitatMapObjectView habitat = (HabitatMapObjectView)Locator.Container.Use<IMapView>().GetView(3);
                Assert.Equal(new[] { 3 }, Locator.GlobalModel.PlayerModel.GetFriendInfo(new Guilds.Models.UserId(friend.Uid)).Help.HabitatIds);
                Assert.True(habitat.CanHelpFriend);
                // Home again: the social manager outlives the game (one per process).
                Locator.Container.Use<IScreenMapServices>().GoHome();
                Assert.True(EngineLoop.RunUntil(() => Locator.Container.Use<ISocialManager>().IsAtHome, 600));
            }
        }

        [Fact]
        public void TheChatMessageMenuMutesTheSenderAfterTheConfirmationAndThenUnmutesAtOnce()
        {
            using (Boot game = new Boot())
            {
                Server.ServerPlayer me = game.Server.Players.Single();
                me.State["guild"] = Newtonsoft.Json.Linq.JObject.Parse("{guild_id:'g1', name:'Knights', level:3, guild_members:{'" + me.Uid + "':{guild_role:'GuildMember'}, u1:{guild_role:'Head'}}, "
                    + "chat:{messages:{'1':{'$metaType':'TextMessage', id:1, lifetime:{creation_time:0, can_expire:false, duration:0}, sender:'u1', text:'Hi'}}}}");
                game.Start();
                GUIManager.I.Dialog.CloseAll();
                EventDelegate.Execute(((ScreenMainMediator)GUIManager.I.Screen.Current).GuildChatButton.Button.onClick);
                EngineLoop.RunFrames(2);
                Guilds.TextMessageView line = (Guilds.TextMessageView)Object.FindObjectOfType(typeof(Guilds.TextMessageView));
                Field<UnityEngine.UI.Button>(line, "contextMenuButton").onClick.Invoke();
                EngineLoop.RunFrames(2);
                MessageContextMenuView menu = GUIManager.I.Dialog.Find<MessageContextMenuView>();
                Assert.Equal(Locale.Get("mute"), menu.LabelButtonMute);
                Field<UnityEngine.UI.Button>(menu, "btnMute").onClick.Invoke();
                EngineLoop.RunFrames(2);
                Field<UIButton>(GUIManager.I.Dialog.Find<DialogYesNoMediator>(), "mYesButton").OnClick();
                EngineLoop.RunFrames(2);
                Assert.True(Locator.GlobalModel.Guild.Local.BlackList.Muted.ContainsKey(new Guilds.Models.UserId("u1")));
                Field<UnityEngine.UI.Button>(line, "contextMenuButton").onClick.Invoke();
                EngineLoop.RunFrames(2);
                menu = GUIManager.I.Dialog.Find<MessageContextMenuView>();
                Assert.Equal(Locale.Get("unmute"), menu.LabelButtonMute);
                Field<UnityEngine.UI.Button>(menu, "btnMute").onClick.Invoke();
                Assert.Null(GUIManager.I.Dialog.Find<DialogYesNoMediator>());
                Assert.False(Locator.GlobalModel.Guild.Local.BlackList.Muted.ContainsKey(new Guilds.Models.UserId("u1")));
            }
        }
    }
}
