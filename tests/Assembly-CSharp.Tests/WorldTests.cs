/*
 * Seeds the server player's saved map, starts the game and checks what the start builds from it.
 * Models appear in the map and the model pool, and a view is built for the building on
 * archipelago_1 but not on archipelago_2. A second player's world is then visited and left, and
 * the test checks that the map items and their views are swapped each way.
 */
using System.Linq;
using Guilds.Models;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>A saved world (the server stand-in's state) loaded by the game's start: the shared logic hands the map whole.</summary>
    [Collection("SharedLogic")]
    public class WorldTests
    {
        /// <summary>
        /// One fire habitat (item 1) on the named archipelago and one dragon (item 5) whose
        /// location_id is 1, the habitat's id. The state is written before Start so the game loads
        /// this map.
        /// </summary>
        private static Boot GameWith(string archipelago)
        {
            Boot game = new Boot();
            game.Server.Players.Single().State = JObject.Parse("{map:{last_item_id:5, item_type_index:{habitat_fire_1:{'1':true}}, archipelagos:{"
                + archipelago + ":{'1':true}}, items:{'1':{item_id:1, type_id:'habitat_fire_1', state:{state_id:1}, rotation:0, coords:{x:10, y:12}}}, "
                + "dragons:{'5':{item_id:5, type_id:'dragon_fire', name:'A', location_id:1, feed_counter:8, state:{state_id:3}}}}}");
            game.Start();
            return game;
        }

        [Fact]
        public void ASavedBuildingAndDragonGetTheirModelsAndTheBuildingItsViewAtTheStart()
        {
            using (GameWith("archipelago_1"))
            {
                IDataCenter data = Locator.GlobalModel;
                Assert.IsType<HabitatMapObjectModel>(data.MapProxy.GetObjectModel(1));
                // A lookup by the map item type habitat returns the ids of matching objects, here
                // only item 1.
                Assert.Equal(1, data.MapProxy.GetMapObjectsOfMapItemType("habitat").Single());
                Assert.IsType<HabitatMapObjectView>(Locator.Container.Use<IMapView>().GetView(1));
                Assert.Equal(5, data.ModelsPool.Dragons.Single().ItemId);
            }
        }

        [Fact]
        public void ABuildingOnAnotherArchipelagoGetsItsModelButNoView()
        {
            using (GameWith("archipelago_2"))
            {
                Assert.IsType<HabitatMapObjectModel>(Locator.GlobalModel.MapProxy.GetObjectModel(1));
                // The model is built on archipelago_2 as well, but no view is made for it there.
                Assert.Null(Locator.Container.Use<IMapView>().GetView(1));
            }
        }
    

        /// <summary>
        /// Builds a world whose habitat takes the given id, also used as last_item_id, next to
        /// island 1 on archipelago_1. Giving the two worlds ids 2 and 3 lets the test tell which
        /// map is loaded.
        /// </summary>
        private static JObject WorldWithHabitat(int id)
        {
            return JObject.Parse("{map:{last_item_id:" + id + ", item_type_index:{island_1:{'1':true}, habitat_fire_1:{'" + id + "':true}}, archipelagos:{archipelago_1:{'1':true, '" + id + "':true}}, "
                + "islands:{'1':{item_id:1, type_id:'island_1', state:{state_id:2}}}, items:{'" + id + "':{item_id:" + id + ", type_id:'habitat_fire_1', state:{state_id:1}, rotation:0, coords:{x:4, y:4}}}}}");
        }

        [Fact]
        public void VisitingAnotherWorldShowsItsBuildingAndGoingHomeShowsTheOwnAgain()
        {
            using (Boot game = new Boot())
            {
                game.Server.Players.Single().State = WorldWithHabitat(2);
                game.Start();
                // The second player is added after Start, so the game starts on the first player's
                // world.
                game.Server.CreatePlayer().State = WorldWithHabitat(3);
                IMapModel map = Locator.GlobalModel.MapProxy;
                IMapView view = Locator.Container.Use<IMapView>();
                // Switches the room to the second player's world by its uid; the load is then
                // waited for with a limit of 600.
                Locator.Container.Use<ISwitchRoomController>().SwitchRoom(new UserId(game.Server.Players.Last().Uid));
                Assert.True(EngineLoop.RunUntil(() => map.HasItem(3), 600), "the visit did not load");
                Assert.IsType<HabitatMapObjectView>(view.GetView(3));
                // While the visited map is shown, the player's own habitat 2 and its view are
                // gone.
                Assert.False(map.HasItem(2));
                Assert.Null(view.GetView(2));
                Assert.Equal(MapSocialState.FRIEND_MAP, Locator.Container.Use<ISocialManager>().MapState);

                // GoHome reverses the swap: item 2 and its view come back, item 3's view goes, and
                // the social state returns to LOCAL_MAP.
                Locator.Container.Use<IScreenMapServices>().GoHome();
                Assert.True(EngineLoop.RunUntil(() => map.HasItem(2), 600), "going home did not load");
                Assert.IsType<HabitatMapObjectView>(view.GetView(2));
                Assert.Null(view.GetView(3));
                Assert.Equal(MapSocialState.LOCAL_MAP, Locator.Container.Use<ISocialManager>().MapState);
            }
        }
    }
}
