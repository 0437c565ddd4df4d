/*
 * Plays map interactions end to end in a booted game: buying through the action the buy tool
 * sends, selling, moving, clearing obstacles, upgrading, hatching, planting and speeding up, plus
 * camera panning and pinching by simulated touches. Tests start from the boot's default save, or
 * replace the player's state on the boot's server with JSON before Start. They then check the map
 * model, the map views, balances, the current screen and the batches the server received. Private
 * screen buttons are reached by reflection, and frames are stepped through EngineLoop, with
 * RunUntil waiting wherever the logic or an animation needs time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// Shares the "SharedLogic" collection with the library tests, so these do not run in parallel
    /// with them. Both use the static Locator and GUIManager.
    /// </summary>
    [Collection("SharedLogic")]
    public class MapTests
    {
        /// <summary>Sends "buy_map_item" as the buy tool does when its placement is confirmed.</summary>
        private static bool Buy(string typeId, int x, int y)
        {
            // x and y are map cells. The model's Position puts y on its z axis: a buy at (10, 12)
            // gives (10, 0, 12).
            var coords = new Dictionary<string, object> { { "x", x }, { "y", y } };
            // The result is the controller's verdict, true when the logic accepted the purchase.
            // The archipelago is whichever one navigation is on now.
            return Locator.SharedController.OnAction("buy_map_item", new Dictionary<string, object>
            {
                { "type_id", typeId }, { "coords", coords }, { "rotation", 0 }, { "buy_for_real_balance", false },
                { "archipelago_id", Locator.Container.Use<INavigationService>().CurrentArchipelago }
            });
        }

        /// <summary>
        /// Resolved on each use, so it is always the map view of the game booted in the current
        /// test.
        /// </summary>
        private static IMapView MapView
        {
            get { return Locator.Container.Use<IMapView>(); }
        }

        // Once built the habitat rests in state 3, where a tap opens its screen (sell, upgrade); its upgrade comes to rest there too.
        [Fact]
        public void ABoughtBuildingIsPaidForShownOnTheMapAndOnceBuiltOpensItsScreen()
        {
            using (new Boot())
            {
                // In the default save this purchase leaves 0 gold, which the next test relies on.
                Assert.True(Buy("habitat_fire_1", 10, 12));
                IMapModel map = Locator.GlobalModel.MapProxy;
                int id = map.GetMapObjectsOfMapItemType("habitat").Single();
                MapObjectModel model = map.GetObjectModel(id);
                Assert.IsType<HabitatMapObjectModel>(model);
                Assert.Equal(new Vector3(10, 0, 12), model.Position);
                Assert.Equal(0, Locator.GlobalModel.PlayerModel.GameBalance);
                Assert.IsType<HabitatMapObjectView>(MapView.GetView(id));
                // Up to 300 frames for construction to end. The 60 extra frames then check that
                // state 3 is where it stays.
                Assert.True(EngineLoop.RunUntil(() => model.StateId == 3, 300));
                EngineLoop.RunFrames(60);
                Assert.Equal(3, model.StateId);
                // The tap opens the built habitat's screen, where sell is offered and the upgrade
                // asks for confirmation. The upgraded habitat_fire_2 comes back to state 3 too.
                Press(id, "mUpgradeButton");
                Assert.True(Button("mSellButton").gameObject.activeSelf);
                GUIManager.I.Dialog.Find<DialogYesNoMediator>().Confirm();
                Assert.True(EngineLoop.RunUntil(() => map.GetObjectModel(id).StateId == 3, 300));
                Assert.Equal("habitat_fire_2", map.GetObjectModel(id).TypeId);
            }
        }

        [Fact]
        public void WithoutEnoughGoldNothingIsPlacedAndTheLogicRefusesThePurchase()
        {
            using (new Boot())
            {
                Assert.True(Buy("habitat_fire_1", 10, 12));
                // With the gold already spent, the shop's buy shows a yes/no dialog instead of a
                // placement, and the click tool stays current.
                MarketController.I.BuyItem("habitat_fire_1");
                Assert.NotNull(GUIManager.I.Dialog.Find<DialogYesNoMediator>());
                Assert.Equal(Constants.CLICK_TOOL, Locator.Container.Use<IToolManager>().CurrentToolName);
                // The logic itself refuses a second purchase, so still only one habitat exists.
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
                // Order matters: switch to the sell tool, aim it at the view, then confirm.
                tools.SwitchTool(Constants.SELL_TOOL);
                tools.SetTarget(MapView.GetView(id));
                Assert.True(tools.ConfirmTool());
                Assert.Null(Locator.GlobalModel.MapProxy.GetObjectModel(id));
                Assert.Null(MapView.GetView(id));
                // The sale takes model and view off the map, pays 50 from 0 and returns to the
                // main screen. The "sell" command reaches the server only later, so it is polled
                // for up to 600 frames.
                Assert.Equal(50, Locator.GlobalModel.PlayerModel.GameBalance);
                Assert.IsType<ScreenMainMediator>(GUIManager.I.Screen.Current);
                Assert.True(EngineLoop.RunUntil(() => game.Server.Players.Single().Batches.Any(b => b.ToString().Contains("\"sell\"")), 600));
            }
        }

        // Item 1 a built habitat, 2 a farm (not sellable), 3 a habitat still being built.
        [Fact]
        public void TheSellButtonShowsOnlyForABuiltSellableBuildingAndSellsIt()
        {
            using (Boot game = new Boot())
            {
                // Item 3 started now and lasts an hour, so it is still being built while the test
                // runs.
                game.Server.Players.Single().State = JObject.Parse("{player:{game_balance:0, month_daily_rewards:{day:1}}, map:{last_item_id:3, item_type_index:{habitat_fire_1:{'1':true, '3':true}, farm_1:{'2':true}}, archipelagos:{archipelago_1:{'1':true, '2':true, '3':true}}, items:{"
                    + "'1':{item_id:1, type_id:'habitat_fire_1', state:{state_id:3}, rotation:0, coords:{x:4, y:4}}, '2':{item_id:2, type_id:'farm_1', state:{state_id:2}, rotation:0, coords:{x:10, y:4}}, "
                    + "'3':{item_id:3, type_id:'habitat_fire_1', state:{state_id:0, start_time:" + System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + ", duration:3600000}, rotation:0, coords:{x:14, y:4}}}}}");
                game.Start();
                // The order 2, 3, 1 ends on item 1, so its screen is current when sell is pressed
                // below. Only item 1 shows the button.
                foreach (int id in new[] { 2, 3, 1 })
                {
                    ((IMapObjectView)MapView.GetView(id)).ShowScreen();
                    EngineLoop.RunFrame();
                    Assert.Equal(id == 1, Button("mSellButton").gameObject.activeSelf);
                }
                Button("mSellButton").Button.OnClick();
                // The logic can answer the tokens-lost query for this type, which the sell
                // confirmation relies on.
                Assert.False(Locator.SharedController.Query("tokens.getTokensLostOnSellMapItem", "habitat_fire_1").IsNull);
                GUIManager.I.Dialog.Find<DialogYesNoMediator>().Confirm();
                Assert.Null(Locator.GlobalModel.MapProxy.GetObjectModel(1));
                Assert.Equal(50, Locator.GlobalModel.PlayerModel.GameBalance);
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
                // The result is not checked. What counts is that the farm stays and the gold stays
                // at 50.
                tools.ConfirmTool();
                Assert.NotNull(Locator.GlobalModel.MapProxy.GetObjectModel(id));
                Assert.Equal(50, Locator.GlobalModel.PlayerModel.GameBalance);
            }
        }

        /// <summary>A finger pressed on the middle of the 2x2 view, moved until the view's corner is on the cell and lifted (NGUI hands a touch on no widget to the input manager).</summary>
        private static void Drag(IMapObjectView view, Vector3 to)
        {
            // The touch goes to the middle of a 2x2 item by adding (1, 0, 1) to the instance's
            // position.
            Vector3 at = view.CurrentInstance.transform.position + new Vector3(1, 0, 1);
            // The finger moves by the same offset the model must move. For example, a model at
            // (20, 0, 12) with its instance there, taken to (20, 0, 5), gives at (21, 0, 13) and
            // end (21, 0, 6), a move of 7 cells back on z.
            Vector3 end = to + at - view.TargetModelPosition;
            Boot.Touch("OnPress", 0, at, true);
            // A frame after each touch event lets the input handle press, drag and release one at
            // a time.
            EngineLoop.RunFrame();
            Boot.Touch("OnDrag", 0, end, Vector2.zero);
            EngineLoop.RunFrame();
            Boot.Touch("OnPress", 0, end, false);
            EngineLoop.RunFrame();
        }

        private static LabeledButton Button(string name)
        {
            object screen = GUIManager.I.Screen.Current;
            // Reflection on the current screen's own type for a private instance field. GetValue
            // throws if no such field exists, and the cast throws if it is not a LabeledButton.
            return (LabeledButton)screen.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
        }

        private static IToolManager Tools { get { return Locator.Container.Use<IToolManager>(); } }

        [Fact]
        public void TheShopPlacesABoughtBuildingThroughTheBuyToolAtAFreeSpot()
        {
            using (new Boot())
            {
                // The first farm takes (0, 0), so the shop's farm must find another spot.
                Assert.True(Buy("farm_1", 0, 0));
                MarketController.I.BuyItem("farm_1");
                BuyTool tool = Assert.IsType<BuyTool>(Tools.CurrentTool);
                // The buy tool picks its spot over some frames, so the test waits up to 600 frames
                // for a target view.
                Assert.True(EngineLoop.RunUntil(() => tool.TargetView != null, 600));
                Button("mConfirmButton").Button.OnClick();
                // The newest farm, the highest item id, lands at (0, 0, 2), just beside the first
                // one, and the two farms together use up the gold.
                Assert.Equal(new Vector3(0, 0, 2), Locator.GlobalModel.MapProxy.GetObjectModel(Locator.GlobalModel.MapProxy.GetMapObjectsOfMapItemType("farm").Max()).Position);
                Assert.Equal(0, Locator.GlobalModel.PlayerModel.GameBalance);
                Assert.IsType<ScreenMainMediator>(GUIManager.I.Screen.Current);
            }
        }

        [Fact]
        public void TheMoveButtonLetsABuildingBeDraggedToAFreeSpotOnlyAndTheLogicMovesIt()
        {
            using (Boot game = new Boot())
            {
                Assert.True(Buy("farm_1", 10, 12));
                Assert.True(Buy("farm_1", 20, 12));
                int id = Locator.GlobalModel.MapProxy.GetMapObjectsOfMapItemType("farm").Max();
                IMapObjectView view = (IMapObjectView)MapView.GetView(id);
                view.ShowScreen();
                EngineLoop.RunFrame();
                Button("mMoveButton").Button.OnClick();
                // (11, 13) overlaps the first farm at (10, 12), so confirming keeps the placement
                // screen open and nothing moves.
                Drag(view, new Vector3(11, 0, 13));
                Button("mConfirmButton").Button.OnClick();
                Assert.IsType<ScreenPlaceMapObjectMediator>(GUIManager.I.Screen.Current);
                // Drag starts from wherever the view now stands, so the second drag works from the
                // refused spot.
                Drag(view, new Vector3(20, 0, 5));
                Button("mConfirmButton").Button.OnClick();
                Assert.Equal(new Vector3(20, 0, 5), Locator.GlobalModel.MapProxy.GetObjectModel(id).Position);
                Assert.True(EngineLoop.RunUntil(() => game.Server.Players.Single().Batches.Any(b => b.ToString().Contains("\"move\"")), 600));
                var coords = new Dictionary<string, object> { { "x", 11 }, { "y", 13 } };
                // Sent straight to the logic, a move onto the occupied (11, 13) is refused too,
                // not only by the placement screen.
                Assert.False(Locator.SharedController.OnAction(Constants.MOVE_TOOL, new Dictionary<string, object> { { "item_id", id }, { "coords", coords } }));
            }
        }

        // A finger dragged 4 east over the island takes the camera's look point 4 west (the ground follows the finger);
        // two fingers spread apart zoom it in no nearer than the scene's least distance, 20.
        [Fact]
        public void ADragPansTheCameraAndAPinchZoomsItNoNearerThanItsLimit()
        {
            using (new Boot())
            {
                // Dialogs open after start are closed so the touches land on no widget and reach
                // the map input.
                GUIManager.I.Dialog.CloseAll();
                CameraMover mover = ((GameCamera)Locator.Container.Use<IGameCamera>()).Mover;
                // The camera comes to rest over the start's look point.
                EngineLoop.RunFrames(30);
                Vector3 look = mover.LookPosition;
                Boot.Touch("OnPress", 0, new Vector3(30, 0, 30), true);
                EngineLoop.RunFrame();
                Boot.Touch("OnDrag", 0, new Vector3(34, 0, 30), Vector2.zero);
                EngineLoop.RunFrames(2);
                Boot.Touch("OnPress", 0, new Vector3(34, 0, 30), false);
                EngineLoop.RunFrame();
                Assert.True((mover.LookPosition - look - new Vector3(-4, 0, 0)).magnitude < 0.1f, mover.LookPosition.ToString());

                // Fingers 1 and 2 start 4 apart. Each of the 10 frames moves them 3 further apart,
                // ending 64 apart, far enough to reach the 20 limit.
                Boot.Touch("OnPress", 1, new Vector3(30, 0, 30), true);
                Boot.Touch("OnPress", 2, new Vector3(34, 0, 30), true);
                for (int i = 1; i <= 10; i++)
                {
                    EngineLoop.RunFrame();
                    Boot.Touch("OnDrag", 1, new Vector3(30 - 3 * i, 0, 30), Vector2.zero);
                    Boot.Touch("OnDrag", 2, new Vector3(34 + 3 * i, 0, 30), Vector2.zero);
                }
                EngineLoop.RunFrame();
                // The target distance, not the current one, is checked, so there is no need to
                // wait for the zoom to settle.
                Assert.Equal(20f, mover.mNextDistance);
            }
        }

        // Two fingers dragged 4 east together pan the camera as one finger does: its look point goes 4 west.
        [Fact]
        public void ATwoFingerDragPansTheCameraTheWayAOneFingerDragDoes()
        {
            using (new Boot())
            {
                GUIManager.I.Dialog.CloseAll();
                CameraMover mover = ((GameCamera)Locator.Container.Use<IGameCamera>()).Mover;
                EngineLoop.RunFrames(30);
                Vector3 look = mover.LookPosition;
                // Both fingers move 4 east and stay 2 apart, so the gap does not change and only
                // the pan is expected.
                Boot.Touch("OnPress", 1, new Vector3(30, 0, 30), true);
                Boot.Touch("OnPress", 2, new Vector3(32, 0, 30), true);
                EngineLoop.RunFrame();
                Boot.Touch("OnDrag", 1, new Vector3(34, 0, 30), Vector2.zero);
                Boot.Touch("OnDrag", 2, new Vector3(36, 0, 30), Vector2.zero);
                EngineLoop.RunFrames(2);
                Boot.Touch("OnPress", 1, new Vector3(34, 0, 30), false);
                Boot.Touch("OnPress", 2, new Vector3(36, 0, 30), false);
                EngineLoop.RunFrame();
                Assert.True((mover.LookPosition - look - new Vector3(-4, 0, 0)).magnitude < 0.1f, mover.LookPosition.ToString());
            }
        }

        /// <summary>A saved world with a tree (item 1) on the map, the player holding the gold given (the day's reward is food).</summary>
        private static Boot GameWithATree(int gold)
        {
            Boot game = new Boot();
            // The tree is item 1 at (4, 4). Only the gold given changes between the two tree
            // tests.
            game.Server.Players.Single().State = JObject.Parse("{player:{game_balance:" + gold + ", month_daily_rewards:{day:1}}, map:{last_item_id:1, item_type_index:{tree_1:{'1':true}}, archipelagos:{archipelago_1:{'1':true}}, "
                + "items:{'1':{item_id:1, type_id:'tree_1', state:{state_id:0}, rotation:0, coords:{x:4, y:4}}}}}");
            game.Start();
            ((IMapObjectView)MapView.GetView(1)).ShowScreen();
            EngineLoop.RunFrame();
            // Pressing the private remove button leaves the yes/no confirmation open for the test
            // to confirm or inspect.
            object screen = GUIManager.I.Screen.Current;
            ((LabeledButton)screen.GetType().GetField("mRemoveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen)).Button.OnClick();
            return game;
        }

        [Fact]
        public void ATreeClearedThroughItsScreenLeavesTheMapForItsCleanCost()
        {
            using (GameWithATree(50))
            {
                GUIManager.I.Dialog.Find<DialogYesNoMediator>().Confirm();
                Assert.Null(Locator.GlobalModel.MapProxy.GetObjectModel(1));
                Assert.Null(MapView.GetView(1));
                // Clearing takes 20 of the 50 gold.
                Assert.Equal(30, Locator.GlobalModel.PlayerModel.GameBalance);
            }
        }

        [Fact]
        public void WithoutTheCleanCostTheTreeStaysAndTheLogicRefusesToClearIt()
        {
            using (GameWithATree(10))
            {
                // With 10 gold the confirmation still opens, but the logic refuses the clean
                // itself and the gold is untouched.
                Assert.NotNull(GUIManager.I.Dialog.Find<DialogYesNoMediator>());
                Assert.False(Locator.SharedController.OnAction("clean_obstacle", new Dictionary<string, object> { { "item_id", 1 }, { "clean_for_real", false } }));
                Assert.NotNull(Locator.GlobalModel.MapProxy.GetObjectModel(1));
                Assert.Equal(10, Locator.GlobalModel.PlayerModel.GameBalance);
            }
        }

        /// <summary>A saved world on its island (item 9) with the map items and dragons given, the player holding what is given.</summary>
        private static Boot SavedWorld(string player, string index, string items, string dragons = "")
        {
            Boot game = new Boot();
            // Player, index and items text are spliced in, so player text must start with a comma.
            // Island 9 sits in the archipelago with items 1 and 2.
            game.Server.Players.Single().State = JObject.Parse("{player:{month_daily_rewards:{day:1}" + player + "}, map:{last_item_id:9, item_type_index:{island_1:{'9':true}, " + index + "}, "
                + "archipelagos:{archipelago_1:{'1':true, '2':true, '9':true}}, islands:{'9':{item_id:9, type_id:'island_1', state:{state_id:2}}}, items:{" + items + "}, dragons:{" + dragons + "}}}");
            game.Start();
            return game;
        }

        /// <summary>
        /// An open fragment ending at "state:". Callers append the state object and one more brace
        /// to close item 1, as in Habitat + "{state_id:2}}".
        /// </summary>
        private const string Habitat = "'1':{item_id:1, type_id:'habitat_fire_1', rotation:0, coords:{x:10, y:12}, state:";

        /// <summary>Taps map item 1 or 2, which opens its screen, and presses its button.</summary>
        private static void Press(int id, string button)
        {
            // The tap goes 2 above the middle of the 2x2 item. The screen it opens is then the
            // current one, whose private button is pressed.
            Boot.Tap(((IMapObjectView)MapView.GetView(id)).CurrentInstance.transform.position + new Vector3(1, 2, 1));
            object screen = GUIManager.I.Screen.Current;
            ((LabeledButton)screen.GetType().GetField(button, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen)).Button.OnClick();
        }

        [Fact]
        public void TheDragonsChosenInTheObstacleDialogGoToCleanIt()
        {
            using (SavedWorld(", real_balance:1", "habitat_fire_1:{'1':true}, dragon_rock_1:{'2':true}", Habitat + "{state_id:2}}, '2':{item_id:2, type_id:'dragon_rock_1', state:{state_id:0}, rotation:0, coords:{x:4, y:4}}",
                "'5':{item_id:5, type_id:'dragon_fire', name:'A', location_id:1, feed_counter:8, state:{state_id:3}}"))
            {
                // Remove on the rock opens the dragon-selection dialog, and its start button sends
                // the chosen dragon, dragon 5, to clean.
                Press(2, "mRemoveButton");
                EventDelegate.Execute(Boot.Field<UIButton>(GUIManager.I.Dialog.Find<DialogObstacleCleanDragonSelectionMediator>(), "mStartButton").onClick);
                MapObjectModel rock = Locator.GlobalModel.MapProxy.GetObjectModel(2);
                Assert.Equal(1, rock.StateId);
                // Cleaning puts the rock in state 1 with 60 seconds left, and dragon 5 is busy
                // with it.
                Assert.Equal(60, System.Math.Round(rock.TimeToNextState.TotalSeconds));
                Assert.Equal(DragonObjectModel.Activity.Obstacle, Locator.GlobalModel.ModelsPool.Dragons.Single().ActivityType);
                // While cleaning, the dragon's creature is moved under the hierarchy named
                // "Locations".
                Assert.Equal("Locations", ((DragonObjectView)MapView.GetView(5)).Creature.transform.parent.parent.name);
                // The speed-up costs the single gem. The rock's view goes within 300 frames, and
                // the dragon is idle again under its habitat's instance.
                Button("mSpeedUpButton").Button.OnClick();
                GUIManager.I.Dialog.Find<DialogYesNoMediator>().Confirm();
                Assert.True(EngineLoop.RunUntil(() => MapView.GetView(2) == null, 300));
                Assert.Null(Locator.GlobalModel.MapProxy.GetObjectModel(2));
                Assert.Equal(0, Locator.GlobalModel.PlayerModel.RealBalance);
                Assert.Null(Locator.GlobalModel.ModelsPool.Dragons.Single().ActivityType);
                Assert.Equal("habitat_fire_1(Clone)", ((DragonObjectView)MapView.GetView(5)).GameInstance.transform.parent.parent.name);
            }
        }

        // The nursery (item 2) holds an egg whose time is over (it hatches, state 1, and waits there): a tap on the nursery, the egg's button,
        // the hatch dialog's button and a tap on the habitat (item 1) move the baby dragon there.
        [Fact]
        public void AnEggWhoseTimeIsOverWaitsInTheNurseryAndHatchesIntoTheTappedHabitat()
        {
            using (Boot game = SavedWorld("", "habitat_fire_1:{'1':true}, nursery_1:{'2':true}, dragon_fire:{'3':true}", Habitat + "{state_id:2}}, '2':{item_id:2, type_id:'nursery_1', state:{state_id:2}, rotation:0, coords:{x:4, y:4}, dragons:[3]}",
                "'3':{item_id:3, type_id:'dragon_fire', location_id:2, state:{state_id:0, start_time:" + (System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 60000) + ", duration:30000}}"))
            {
                // RunUntil with a condition that is never true just runs all 90 frames, enough for
                // the egg, 30 seconds past its end, to reach state 1.
                GUIManager.I.Dialog.CloseAll();
                EngineLoop.RunUntil(() => false, 90);
                Assert.Equal(1, Locator.GlobalModel.ModelsPool.GetObjectModel(3).StateId);
                // (5, 2, 5) is above the nursery at (4, 4). (11.5, 2, 13.5) below is above the
                // habitat at (10, 12).
                Boot.Tap(new Vector3(5, 2, 5));
                Boot.Field<UIButton>(Assert.IsType<ScreenNurseryMediator>(GUIManager.I.Screen.Current).GetComponentInChildren<EggButtonMediator>(), "mButton").OnClick();
                Boot.Field<UIButton>(GUIManager.I.Dialog.Find<DialogHatchActionMediator>(), "mHatchButton").OnClick();
                Boot.Tap(new Vector3(11.5f, 2, 13.5f));
                var dragon = (DragonObjectModel)Locator.GlobalModel.ModelsPool.GetObjectModel(3);
                Assert.Equal(1, dragon.LocationId);
                Assert.False(dragon.IsEgg);
                // The baby is listed in the habitat and no longer in the nursery, and
                // "hatch_dragon" then reaches the server.
                Assert.Equal(new[] { 3 }, ((DragonLocationModel)Locator.GlobalModel.MapProxy.GetObjectModel(1)).DragonsId);
                Assert.Empty(((DragonLocationModel)Locator.GlobalModel.MapProxy.GetObjectModel(2)).DragonsId);
                Assert.True(EngineLoop.RunUntil(() => game.Server.Players.Single().Batches.Any(b => b.ToString().Contains("\"hatch_dragon\"")), 600));
            }
        }

        [Fact]
        public void TheUpgradeButtonTurnsTheHabitatIntoItsUpgradeInPlace()
        {
            using (Boot game = SavedWorld("", "habitat_fire_1:{'1':true}", Habitat + "{state_id:2}}"))
            {
                Press(1, "mUpgradeButton");
                // The upgrade keeps the item id and the position, changes only the type, and
                // returns to the click tool.
                GUIManager.I.Dialog.Find<DialogYesNoMediator>().Confirm();
                MapObjectModel habitat = Locator.GlobalModel.MapProxy.GetObjectModel(1);
                Assert.Equal("habitat_fire_2", habitat.TypeId);
                Assert.Equal(new Vector3(10, 0, 12), habitat.Position);
                Assert.IsType<HabitatMapObjectView>(MapView.GetView(1));
                Assert.Equal(Constants.CLICK_TOOL, Tools.CurrentToolName);
                Assert.True(EngineLoop.RunUntil(() => game.Server.Players.Single().Batches.Any(b => b.ToString().Contains("\"upgrade\"")), 600));
            }
        }

        [Fact]
        public void APlayerInAnABGroupPaysTheGroupsPatchedPrice()
        {
            using (Boot game = new Boot())
            {
                // The group is set before Start so the game loads the group's patched definitions.
                game.Server.Players.Single().Group = 1;
                game.Start();
                Assert.Equal(80, Locator.Def.GetDefinition<ObjectDefinition>("habitat_fire_1").BuyCost.GameBalance);
                Assert.True(Buy("habitat_fire_1", 10, 12));
                // From the same starting gold that the default price of 100 takes to 0, the group
                // price of 80 leaves 20.
                Assert.Equal(20, Locator.GlobalModel.PlayerModel.GameBalance);
            }
        }

        /// <summary>A saved world with a built farm (item 1) and the crop record given (item 2), the player holding 15 gold.</summary>
        private static Boot GameWithAFarm(string cropId, string crops)
        {
            Boot game = new Boot();
            // cropId is spliced into the farm item with its own leading comma, and crops goes into
            // map.crops.
            game.Server.Players.Single().State = JObject.Parse("{player:{game_balance:15, month_daily_rewards:{day:1}}, map:{last_item_id:2, item_type_index:{farm_1:{'1':true}}, archipelagos:{archipelago_1:{'1':true}}, "
                + "items:{'1':{item_id:1, type_id:'farm_1', state:{state_id:2}, rotation:0, coords:{x:4, y:4}" + cropId + "}}, crops:{" + crops + "}}}");
            game.Start();
            return game;
        }

        [Fact]
        public void ACropPlantedFromTheFarmScreenIsPaidForAndGrowsOnTheFarm()
        {
            using (Boot game = GameWithAFarm("", ""))
            {
                ((IMapObjectView)MapView.GetView(1)).ShowScreen();
                EngineLoop.RunFrame();
                object screen = GUIManager.I.Screen.Current;
                ((LabeledButton)screen.GetType().GetField("mPlantButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen)).Button.OnClick();
                var dialog = GUIManager.I.Dialog.Find<DialogCropSelectionMediator>();
                // The wheat button is found by its GameObject name, and EventDelegate.Execute runs
                // its onClick list directly.
                EventDelegate.Execute(dialog.GetComponentsInChildren<UIButton>(true).Single(b => b.name == "plant_crop_wheat").onClick);
                var farm = (FarmMapObjectModel)Locator.GlobalModel.MapProxy.GetObjectModel(1);
                Assert.NotEqual(0, farm.CropId);
                Assert.False(farm.CropIsGrown);
                // Planting wheat takes 10 of the 15 gold. The crop gets an id but is not grown
                // yet.
                Assert.Equal(5, Locator.GlobalModel.PlayerModel.GameBalance);
                Assert.True(EngineLoop.RunUntil(() => game.Server.Players.Single().Batches.Any(b => b.ToString().Contains("plant_crop")), 600));
            }
        }

        [Fact]
        public void AGrownCropIsCollectedForItsFoodAndLeavesTheFarmFree()
        {
            // A start_time of 0 with a one-hour duration is long past, so the crop is grown as
            // soon as the game starts.
            using (GameWithAFarm(", crop_id:2", "'2':{item_id:2, type_id:'wheat', location_id:1, state:{state_id:0, start_time:0, duration:3600000}}"))
            {
                var farm = (FarmMapObjectModel)Locator.GlobalModel.MapProxy.GetObjectModel(1);
                Assert.True(farm.CropIsGrown);
                long food = Locator.GlobalModel.PlayerModel.Food;
                // The farm is still taken by the grown crop, so a new planting is refused.
                Assert.False(Locator.SharedController.OnAction("plant_crop", new Dictionary<string, object> { { "farm_id", 1 }, { "type_id", "wheat" } }));
                // A click on the farm collects the crop: the farm is free, the crop record is
                // gone, food rises by 5 and gold is unchanged.
                Assert.True(Locator.SharedController.OnAction("click", new Dictionary<string, object> { { "item_id", 1 } }));
                Assert.Equal(0, farm.CropId);
                Assert.Null(Locator.GlobalModel.ModelsPool.GetObjectModel(2));
                Assert.Equal(food + 5, Locator.GlobalModel.PlayerModel.Food);
                Assert.Equal(15, Locator.GlobalModel.PlayerModel.GameBalance);
            }
        }

        // A crop growing on the farm (30 min left) shows the speed-up button on the farm's screen; the speed-up it opens finishes the crop.
        [Fact]
        public void TheSpeedUpShownOnTheFarmsScreenFinishesItsGrowingCrop()
        {
            long now = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            using (Boot game = new Boot())
            {
                // The crop started now with 30 minutes, still growing, and 5 gems cover its
                // speed-up.
                game.Server.Players.Single().State = JObject.Parse("{player:{real_balance:5, month_daily_rewards:{day:1}}, map:{last_item_id:2, item_type_index:{farm_1:{'1':true}}, archipelagos:{archipelago_1:{'1':true}}, "
                    + "items:{'1':{item_id:1, type_id:'farm_1', state:{state_id:2}, rotation:0, coords:{x:4, y:4}, crop_id:2}}, crops:{'2':{item_id:2, type_id:'wheat', location_id:1, state:{state_id:0, start_time:" + now + ", duration:1800000}}}}}");
                game.Start();
                ((IMapObjectView)MapView.GetView(1)).ShowScreen();
                EngineLoop.RunFrame();
                Assert.True(Button("mSpeedUpButton").gameObject.activeSelf);
                Button("mSpeedUpButton").Button.OnClick();
                GUIManager.I.Dialog.Find<DialogYesNoMediator>().Confirm();
                var farm = (FarmMapObjectModel)Locator.GlobalModel.MapProxy.GetObjectModel(1);
                // Up to 120 frames for the finished crop to show as grown.
                Assert.True(EngineLoop.RunUntil(() => farm.CropIsGrown, 120));
            }
        }

        // Habitats 1-3 are being built with 30 min, 1.5 h and 3 h left: each speed-up takes the gems its dialog shows (1, 2, 3).
        [Fact]
        public void ASpeedUpConfirmedOnTheBuildingsScreenIsChargedWhatItShowsAndFinishesItsConstruction()
        {
            using (Boot game = new Boot())
            {
                long now = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                // The multipliers 1, 3 and 6 of 30 minutes give 30 minutes, 1.5 hours and 3 hours,
                // for items 1 to 3 at x 4, 8 and 12.
                string items = string.Join(", ", new[] { 1, 3, 6 }.Select((halves, i) => "'" + (i + 1) + "':{item_id:" + (i + 1) + ", type_id:'habitat_fire_1', state:{state_id:0, start_time:" + now
                    + ", duration:" + halves * 1800000 + "}, rotation:0, coords:{x:" + (4 + 4 * i) + ", y:4}}"));
                game.Server.Players.Single().State = JObject.Parse("{player:{real_balance:7, month_daily_rewards:{day:1}}, map:{last_item_id:3, item_type_index:{habitat_fire_1:{'1':true, '2':true, '3':true}}, "
                    + "archipelagos:{archipelago_1:{'1':true, '2':true, '3':true}}, items:{" + items + "}}}");
                game.Start();
                // The costs 1 + 2 + 3 = 6 fit in the 7 gems.
                for (int id = 1; id <= 3; id++)
                {
                    ((IMapObjectView)MapView.GetView(id)).ShowScreen();
                    EngineLoop.RunFrame();
                    Button("mSpeedUpButton").Button.OnClick();
                    DialogYesNoMediator dialog = GUIManager.I.Dialog.Find<DialogYesNoMediator>();
                    // The dialog's cost label shows the item's number, 1 to 3, and exactly that
                    // many gems are taken.
                    Assert.Equal(id.ToString(), Boot.Field<UILabel>(dialog, "mCostLabel").text);
                    long balance = Locator.GlobalModel.PlayerModel.RealBalance;
                    dialog.Confirm();
                    // Construction ends once the state leaves 0, within 120 frames.
                    Assert.True(EngineLoop.RunUntil(() => Locator.GlobalModel.MapProxy.GetObjectModel(id).StateId != 0, 120));
                    Assert.Equal(balance - id, Locator.GlobalModel.PlayerModel.RealBalance);
                }
            }
        }
    }
}
