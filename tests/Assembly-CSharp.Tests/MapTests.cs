using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class MapTests
    {
        /// <summary>Sends "buy_map_item" as the buy tool does when its placement is confirmed.</summary>
        private static bool Buy(string typeId, int x, int y)
        {
            var coords = new Dictionary<string, object> { { "x", x }, { "y", y } };
            return Locator.SharedController.OnAction("buy_map_item", new Dictionary<string, object>
            {
                { "type_id", typeId }, { "coords", coords }, { "rotation", 0 }, { "buy_for_real_balance", false },
                { "archipelago_id", Locator.Container.Use<INavigationService>().CurrentArchipelago }
            });
        }

        private static IMapView MapView
        {
            get { return Locator.Container.Use<IMapView>(); }
        }

        [Fact]
        public void ABoughtBuildingIsPaidForAndShownOnTheMap()
        {
            using (new Boot())
            {
                Assert.True(Buy("habitat_fire_1", 10, 12));
                IMapModel map = Locator.GlobalModel.MapProxy;
                int id = map.GetMapObjectsOfMapItemType("habitat").Single();
                MapObjectModel model = map.GetObjectModel(id);
                Assert.IsType<HabitatMapObjectModel>(model);
                Assert.Equal(new Vector3(10, 0, 12), model.Position);
                Assert.Equal(0, Locator.GlobalModel.PlayerModel.GameBalance);
                Assert.IsType<HabitatMapObjectView>(MapView.GetView(id));
            }
        }

        [Fact]
        public void WithoutEnoughGoldNothingIsPlacedAndTheLogicRefusesThePurchase()
        {
            using (new Boot())
            {
                Assert.True(Buy("habitat_fire_1", 10, 12));
                MarketController.I.BuyItem("habitat_fire_1");
                Assert.NotNull(GUIManager.I.Dialog.Find<DialogYesNoMediator>());
                Assert.Equal(Constants.CLICK_TOOL, Locator.Container.Use<IToolManager>().CurrentToolName);
                Assert.False(Buy("habitat_fire_1", 20, 12));
                Assert.Single(Locator.GlobalModel.MapProxy.GetMapObjectsOfMapItemType("habitat"));
            }
        }

        [Fact]
        public void TheSellToolPaysTheSellPriceAndTakesTheBuildingOffTheMap()
        {
            using (Boot game = new Boot())
            {
                Assert.True(Buy("habitat_fire_1", 10, 12));
                int id = Locator.GlobalModel.MapProxy.GetMapObjectsOfMapItemType("habitat").Single();
                IToolManager tools = Locator.Container.Use<IToolManager>();
                tools.SwitchTool(Constants.SELL_TOOL);
                tools.SetTarget(MapView.GetView(id));
                Assert.True(tools.ConfirmTool());
                Assert.Null(Locator.GlobalModel.MapProxy.GetObjectModel(id));
                Assert.Null(MapView.GetView(id));
                Assert.Equal(50, Locator.GlobalModel.PlayerModel.GameBalance);
                Assert.IsType<ScreenMainMediator>(GUIManager.I.Screen.Current);
                Assert.True(EngineLoop.RunUntil(() => game.Server.Players.Single().Batches.Any(b => b.ToString().Contains("\"sell\"")), 600));
            }
        }

        [Fact]
        public void ABuildingWhoseDefinitionIsNotSellableStays()
        {
            using (new Boot())
            {
                Assert.True(Buy("farm_1", 4, 4));
                int id = Locator.GlobalModel.MapProxy.GetMapObjectsOfMapItemType("farm").Single();
                IToolManager tools = Locator.Container.Use<IToolManager>();
                tools.SwitchTool(Constants.SELL_TOOL);
                tools.SetTarget(MapView.GetView(id));
                tools.ConfirmTool();
                Assert.NotNull(Locator.GlobalModel.MapProxy.GetObjectModel(id));
                Assert.Equal(50, Locator.GlobalModel.PlayerModel.GameBalance);
            }
        }
    }
}
