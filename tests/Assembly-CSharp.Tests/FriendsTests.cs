/*
 * Exercises the friends dialog, visits to a friend's world and the guild chat's mute menu on a
 * booted game. OpenFriends closes every dialog before showing the friends dialog. Row builds a
 * friend's row from the social user's friend entry, and Pick clicks through that row's drop-down,
 * choosing food when a gift selection opens. Sent collects the actions of a given name from the
 * batches the server received, so the tests can wait until a command has really been sent.
 * Server-side worlds are written as JSON into a player's state before the game starts or visits
 * them.
 */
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

        /// <summary>
        /// Builds a world with island 1 and one fire habitat whose item id and state_id are given.
        /// The same id is listed in item_type_index, the archipelago and items, and last_item_id is
        /// set to it.
        /// </summary>
        private static Newtonsoft.Json.Linq.JObject World(int id, int state)
        {
            return Newtonsoft.Json.Linq.JObject.Parse("{map:{last_item_id:" + id + ", item_type_index:{island_1:{'1':true}, habitat_fire_1:{'" + id + "':true}}, archipelagos:{archipelago_1:{'1':true, '" + id + "':true}}, "
                + "islands:{'1':{item_id:1, type_id:'island_1', state:{state_id:2}}}, items:{'" + id + "':{item_id:" + id + ", type_id:'habitat_fire_1', state:{state_id:" + state + "}, rotation:0, coords:{x:4, y:4}}}}}");
        }

        private static System.Collections.Generic.IEnumerable<Newtonsoft.Json.Linq.JToken> Sent(Server.ServerPlayer player, string command)
        {
            // A batch without an actions array contributes nothing instead of failing the lookup.
            return player.Batches.SelectMany(b => b["actions"] ?? new Newtonsoft.Json.Linq.JArray()).Where(a => (string)a["name"] == command);
        }

        /// <summary>A friend's row, as the friends list would make it for the player's friend.</summary>
        private static FriendItemMediator Row(string uid)
        {
            FriendItemMediator row = GUIManager.I.CreateView<FriendItemMediator>();
            // The friend is looked up in the social user's Friends by its GGS link id, so that
            // entry has to be added first, as the gift test does after the start.
            row.SetItem(new TabContentViewModel(Locator.Container, Locator.Container.Use<IViewModelFactory>()).CreatePlayerInfo(Locator.Container.Use<ISocialUser>().Friends[new Guilds.Models.SocialLinkId(uid, SocialNetwork.GGS)], FriendType.Friend));
            return row;
        }

        /// <summary>The row's menu, its entry with the id given (0 wish, 1 gift) and, in the gift selection it opens, the food gift.</summary>
        private static void Pick(FriendItemMediator row, int id)
        {
            // After one frame the drop-down is found as the scene's DropDownButtonMediator. Its
            // buttons line up with ButtonValues, so the button at the index of the value with the
            // given id is clicked.
            EventDelegate.Execute(Field<FriendState>(row, "Friend").MenuButton.onClick);
            EngineLoop.RunFrame();
            DropDownButtonMediator menu = (DropDownButtonMediator)Object.FindObjectOfType(typeof(DropDownButtonMediator));
            EventDelegate.Execute(menu.GetComponentsInChildren<ColoredButton>(true)[menu.ViewModel.ButtonValues.FindIndex(v => v.Id == id)].GetComponent<UIButton>().onClick);
            EngineLoop.RunFrames(2);
            DialogSelectGiftMediator gifts = GUIManager.I.Dialog.Find<DialogSelectGiftMediator>();
            // Only the gift entry opens a gift selection; after a wish the dialog is absent and
            // nothing more is clicked.
            if (gifts != null)
                EventDelegate.Execute(Field<UIGrid>(gifts, "mGrid").transform.Find("food").GetComponent<UIButton>().onClick);
            EngineLoop.RunFrames(2);
        }

        // Nothing in this version fills the friends list: the server gives the player's two friends (player.friends), the
        // social user lists them and the test makes their rows as the list would.
        [Fact]
        public void AFirstGiftGoesFreeTheNextIsPaidAndAWishIsSentUntilNoneIsLeft()
        {
            using (Boot game = new Boot())
            {
                Server.ServerPlayer me = game.Server.Players.Single();
                string[] friends = { game.Server.CreatePlayer().Uid, game.Server.CreatePlayer().Uid };
                // The player starts at level 1 with 5 real balance, and both new players are
                // listed in player.friends, which the next Start loads.
                me.State["player"] = Newtonsoft.Json.Linq.JObject.Parse("{level:1, real_balance:5, friends:{'" + friends[0] + "':{}, '" + friends[1] + "':{}}}");
                game.Start();
                // After the start, both friends are entered into the social user as players of the
                // game.
                foreach (string uid in friends)
                    Locator.Container.Use<ISocialUser>().Friends[new Guilds.Models.SocialLinkId(uid, SocialNetwork.GGS)] = new UserInfo { UserId = new Guilds.Models.UserId(uid), IsPlayingGame = true };
                CounterWidget giftsLeft = Field<CounterWidget>(OpenFriends(), "mGiftsLeftCounter");
                // One gift is left at first. The first gift uses it and real balance stays at 5;
                // the second gift costs 1 real balance, taking it from 5 to 4.
                Assert.Equal(1, giftsLeft.Value);
                Pick(Row(friends[0]), 1);
                Assert.Equal(0, giftsLeft.Value);
                Assert.Equal(5, Locator.GlobalModel.PlayerModel.RealBalance);
                Pick(Row(friends[1]), 1);
                Assert.Equal(4, Locator.GlobalModel.PlayerModel.RealBalance);
                Assert.True(EngineLoop.RunUntil(() => Sent(me, "send_gift").Count() == 2, 600));
                // In sending order, the server sees for_real false for the free gift and true for
                // the paid one.
                Assert.Equal(new[] { false, true }, Sent(me, "send_gift").Select(a => (bool)a["params"]["for_real"]));

                // After a wish to the first friend, that friend can take no other. The wish to the
                // second friend then finds none left and shows the no_wishes_left question.
                Pick(Row(friends[0]), 0);
                Assert.False(Locator.GlobalModel.PlayerModel.GetFriendInfo(new Guilds.Models.UserId(friends[0])).CanSendWish());
                Pick(Row(friends[1]), 0);
                Assert.Equal(Locale.Get("no_wishes_left"), Field<UILabel>(GUIManager.I.Dialog.Find<DialogYesNoMediator>(), "mTextLabel").text);
                Assert.True(EngineLoop.RunUntil(() => Sent(me, "send_wish").Any(), 600));
            }
        }

        [Fact]
        public void AfterARefusedVisitVisitingAFriendShowsTheFriendsIslandWithHelpOnItsHabitat()
        {
            using (Boot game = new Boot())
            {
                Server.ServerPlayer friend = game.Server.CreatePlayer();
                // The friend's world holds habitat 3 in state 2, which the help info checked later
                // lists.
                friend.State = World(3, 2);
                OpenFriends();
                TabContentViewModel friends = new TabContentViewModel(Locator.Container, Locator.Container.Use<IViewModelFactory>());
                // A visit the server refuses (an unknown user) leaves the player at home and blocks no later visit.
                friends.VisitFriendHandler(new Guilds.Models.UserId("unknown_user"));
                // The refused visit is over once SwitchRoomInProgress clears, and the player is
                // still at home.
                Assert.True(EngineLoop.RunUntil(() => !Locator.Container.Use<IGameDataLoader>().SwitchRoomInProgress, 600));
                Assert.True(Locator.Container.Use<ISocialManager>().IsAtHome);
                friends.VisitFriendHandler(new Guilds.Models.UserId(friend.Uid));
                // The second visit starts with no dialog in front.
                Assert.Null(GUIManager.I.Dialog.Current);
                Assert.True(EngineLoop.RunUntil(() => Locator.GlobalModel.MapProxy.HasItem(3), 600), "the visit did not load");
                HabitatMapObjectView habitat = (HabitatMapObjectView)Locator.Container.Use<IMapView>().GetView(3);
                // After the visit the friend's help info lists habitat 3, and the habitat's view
                // reports that it can be helped.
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
                // The guild holds one text message from u1, the guild head, so the chat shows a
                // line whose context menu can be used.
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
                // Muting asks first. Only after the confirmation's yes button is u1 in the muted
                // list.
                Field<UnityEngine.UI.Button>(menu, "btnMute").onClick.Invoke();
                EngineLoop.RunFrames(2);
                Field<UIButton>(GUIManager.I.Dialog.Find<DialogYesNoMediator>(), "mYesButton").OnClick();
                EngineLoop.RunFrames(2);
                Assert.True(Locator.GlobalModel.Guild.Local.BlackList.Muted.ContainsKey(new Guilds.Models.UserId("u1")));
                Field<UnityEngine.UI.Button>(line, "contextMenuButton").onClick.Invoke();
                EngineLoop.RunFrames(2);
                menu = GUIManager.I.Dialog.Find<MessageContextMenuView>();
                Assert.Equal(Locale.Get("unmute"), menu.LabelButtonMute);
                // With u1 muted the menu offers unmute, which acts at once: no confirmation
                // appears and u1 leaves the list.
                Field<UnityEngine.UI.Button>(menu, "btnMute").onClick.Invoke();
                Assert.Null(GUIManager.I.Dialog.Find<DialogYesNoMediator>());
                Assert.False(Locator.GlobalModel.Guild.Local.BlackList.Muted.ContainsKey(new Guilds.Models.UserId("u1")));
            }
        }
    }
}
