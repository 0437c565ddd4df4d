using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class FriendsTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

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
        public void VisitingAFriendClosesTheDialogsAndShowsTheFriendsIslandWithHelpOnItsHabitat()
        {
            using (Boot game = new Boot())
            {
                Server.ServerPlayer friend = game.Server.CreatePlayer();
                friend.State = World(3, 2);
                OpenFriends();
                new TabContentViewModel(Locator.Container, Locator.Container.Use<IViewModelFactory>()).VisitFriendHandler(new Guilds.Models.UserId(friend.Uid));
                Assert.Null(GUIManager.I.Dialog.Current);
                Assert.True(EngineLoop.RunUntil(() => Locator.GlobalModel.MapProxy.HasItem(3), 600), "the visit did not load");
                HabitatMapObjectView habitat = (HabitatMapObjectView)Locator.Container.Use<IMapView>().GetView(3);
                Assert.Equal(new[] { 3 }, Locator.GlobalModel.PlayerModel.GetFriendInfo(new Guilds.Models.UserId(friend.Uid)).Help.HabitatIds);
                Assert.True(habitat.CanHelpFriend);
            }
        }
    }
}
