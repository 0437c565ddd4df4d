/*
 * Tests drive the shop end to end through its UI, with no calls into the shop's logic. Each test
 * builds a Boot inside a using block and may rewrite the fake server's player state and call Start
 * again. It then clicks buttons and reads private fields through Field to check dialog state,
 * labels, balances and map contents. OpenShop, OfferButton and OpenCategory form the shared path:
 * close dialogs, click a main-screen button, run a frame, then pick a category and gather its item
 * widgets. Tests that keep the default state depend on what Boot seeds, such as 100 gold, a market
 * sale, a pack and an event.
 */
using System.Linq;
using Common.Models;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static AssemblyCSharp.Tests.Boot;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// xUnit does not run tests in the same collection in parallel, which matters because these
    /// tests all share static state such as GUIManager.I and Locator.
    /// </summary>
    [Collection("SharedLogic")]
    public class MarketTests
    {
        // The player closes the start's dialogs and taps the main screen's shop button (or an offer button).
        private static DialogMarketMediator OpenShop(UIButton button = null)
        {
            // Closing everything first makes Current after the click the dialog this click opened,
            // not one left over from start-up.
            GUIManager.I.Dialog.CloseAll();
            (button ?? Field<UIButton>(GUIManager.I.Screen.Current, "mMarketButton")).OnClick();
            // One engine frame runs before Current is read. The cast throws if anything other than
            // a shop dialog ends up on top.
            EngineLoop.RunFrame();
            return (DialogMarketMediator)GUIManager.I.Dialog.Current;
        }

        // The main screen's button of a timed offer source.
        private static UIButton OfferButton(string source) =>
            Field<UIGrid>(GUIManager.I.Screen.Current, "mTimedButtonsGrid").transform.Find(source).GetComponent<UIButton>();

        private static MarketElementMediator[] OpenCategory(DialogMarketMediator shop, string categoryId)
        {
            // Single throws unless exactly one category has the id. The true argument also finds
            // category widgets on inactive objects.
            shop.GetComponentsInChildren<MarketCategoryMediator>(true).Single(c => c.CategoryId == categoryId).Button.OnClick();
            // Widgets whose Item is null are left out, so only filled product slots are returned.
            return shop.GetComponentsInChildren<MarketElementMediator>(true).Where(e => e.Item != null).ToArray();
        }

        [Fact]
        public void TheShopButtonOpensTheCategoriesAndACategoryListsItsItems()
        {
            using (new Boot())
            {
                DialogMarketMediator shop = OpenShop();
                Assert.Equal(DialogMarketMediator.MarketState.ChooseCategory, Field<DialogMarketMediator.MarketState>(shop, "_state"));
                // Six category widgets are expected, counting inactive ones. Single below also
                // checks that Habitats lists exactly one item.
                Assert.Equal(6, shop.GetComponentsInChildren<MarketCategoryMediator>(true).Length);

                MarketElementMediator item = OpenCategory(shop, MarketCategories.Habitats).Single();
                Assert.Equal("habitat_fire_1", item.Item.TypeId);
                Assert.Equal(DialogMarketMediator.MarketState.ChooseProduct, Field<DialogMarketMediator.MarketState>(shop, "_state"));
            }
        }

        [Fact]
        public void TheGoldBalanceOpensTreasuresAtTheGoldTab()
        {
            using (new Boot())
            {
                DialogMarketMediator shop = OpenShop();
                // The gold balance widget's own button is clicked, not a category, and it is
                // expected to jump straight to a category and a tab.
                Field<MarketBalanceMediator>(shop, "mGameBalance").mButton.OnClick();
                Assert.Equal(MarketCategories.Treasures, Field<MarketCategoryData>(shop, "_currentCategory").CategoryId);
                Assert.Equal(MarketCategoriesFilters.Gold, Field<MarketTabData>(shop, "_currentTab").FilterId);
            }
        }

        [Fact]
        public void BuyingWithoutEnoughGoldOffersTheMissingGoldInTheShop()
        {
            using (new Boot())
            {
                DialogMarketMediator shop = OpenShop();
                // The player has 100 gold, so buying the only dragon-category item opens a yes/no
                // offer rather than buying.
                Field<UIButton>(OpenCategory(shop, MarketCategories.Dragons).Single(), "mBuyButton").OnClick();
                DialogYesNoMediator offer = GUIManager.I.Dialog.Find<DialogYesNoMediator>();
                // The label shows 100, which the test name takes as the missing gold; the balance
                // stays at 100.
                Assert.Equal("100", Field<UILabel>(offer, "mCostLabel").text);
                Assert.Equal(100, Locator.GlobalModel.PlayerModel.GameBalance);

                // Two back presses leave the offer in place. Assert.Same shows that the same
                // dialog is still on top.
                GUIManager.I.HandleBackButton();
                GUIManager.I.HandleBackButton();
                Assert.Same(offer, GUIManager.I.Dialog.Current);
                // Confirming the offer opens a new shop dialog on the gold tab of treasures.
                offer.Confirm();
                DialogMarketMediator treasures = (DialogMarketMediator)GUIManager.I.Dialog.Current;
                Assert.Equal(MarketCategoriesFilters.Gold, Field<MarketTabData>(treasures, "_currentTab").FilterId);
            }
        }

        // 4.99 (the products table) x 100 (reward.USD at level 1) = 499, rounded up by the {max 1000, baze 50} step.
        [Fact]
        public void TreasuresListTheInAppGoldAtItsStorePriceAndABuyLeftUnpaidGivesNothing()
        {
            using (Boot game = new Boot())
            {
                // The flag is set by the handler's OnFinished event. Subscribing before the click
                // catches a call made during it.
                bool finished = false;
                Locator.GlobalModel.BuyWealthHandler.OnFinished += w => finished = true;
                MarketElementMediator gold = OpenCategory(OpenShop(), MarketCategories.Treasures).Single();
                Assert.Equal("500", Field<UILabel>(gold, "mName").text);
                Assert.Equal("4.99", Field<UILabel>(gold, "mPrice").text);

                // The flag is true right after the click, so the handler finished within the click
                // itself. No payment is left in progress, gold stays at 100, and no server request
                // route contains "pay".
                Field<UIButton>(gold, "mBuyButton").OnClick();
                Assert.True(finished);
                Assert.False(Game.Config.PaymentInProgress);
                Assert.Equal(100, Locator.GlobalModel.PlayerModel.GameBalance);
                Assert.DoesNotContain(game.Server.Requests, r => r.Route.Contains("pay"));
            }
        }

        /// <summary>
        /// Reads the new-item badge count of one category widget; Single throws if the id matches
        /// no widget or more than one.
        /// </summary>
        private static int NewCount(DialogMarketMediator shop, string categoryId) =>
            shop.GetComponentsInChildren<MarketCategoryMediator>(true).Single(c => c.CategoryId == categoryId).NewCounter;

        // The app's first start at level 5 or below forgets the items seen.
        [Fact]
        public void TheShopCountsANewEggOnceAndSeeingItsCategoryClearsTheCount()
        {
            using (Boot game = new Boot())
            {
                // The flag has to be set before Start so that this start counts as the app's
                // first.
                PlayerPreferences.IsAppStartedFirstTime = true;
                game.Start();
                DialogMarketMediator shop = OpenShop();
                // The one new egg counts once in Dragons. Opening that category and then pressing
                // back shows the count cleared to 0.
                Assert.Equal(1, NewCount(shop, MarketCategories.Dragons));
                OpenCategory(shop, MarketCategories.Dragons);
                Field<UIButton>(shop, "mBackButton").OnClick();
                Assert.Equal(0, NewCount(shop, MarketCategories.Dragons));
            }
        }

        [Fact]
        public void AboveLevelFiveTheAppsFirstStartMarksTheListedItemsKnown()
        {
            using (Boot game = new Boot())
            {
                PlayerPreferences.IsAppStartedFirstTime = true;
                game.Start();
                // The saved state is replaced with a level 6 player. The flag is set again so the
                // second Start also counts as a first start, now above level 5.
                game.Server.Players.Single().State = JObject.Parse("{player:{level:6, month_daily_rewards:{day:1}}}");
                PlayerPreferences.IsAppStartedFirstTime = true;
                game.Start();
                DialogMarketMediator shop = OpenShop();
                Assert.Equal(0, NewCount(shop, MarketCategories.Dragons));
                Assert.Equal(0, NewCount(shop, MarketCategories.Habitats));
            }
        }

        // Each tap on the habitat opens its screen; the third starts the claw, which lasts an hour (events.claw.claw_duration, ms).
        [Fact]
        public void TappingABuiltHabitatOpensItsScreenAndEnoughTapsStartTheClawWhoseButtonOpensTheShopWithItsHourLeft()
        {
            using (Boot game = new Boot())
            {
                // A single habitat_fire_1 with item id 1 is saved at map coords (4, 4) in state_id
                // 3, so the game starts with a built habitat.
                game.Server.Players.Single().State = JObject.Parse("{player:{level:1, month_daily_rewards:{day:1}}, map:{last_item_id:1, item_type_index:{habitat_fire_1:{'1':true}}, archipelagos:{archipelago_1:{'1':true}}, "
                    + "items:{'1':{item_id:1, type_id:'habitat_fire_1', state:{state_id:3}, rotation:0, coords:{x:4, y:4}}}}}");
                game.Start();
                GUIManager.I.Dialog.CloseAll();
                for (int i = 0; i < 3; i++)
                {
                    // Each tap goes to world point (5.5, 2, 5.5), which the test expects to land
                    // on that habitat, and each one must leave the habitat screen current.
                    Tap(new Vector3(5.5f, 2, 5.5f));
                    Assert.IsType<ScreenHabitatMediator>(GUIManager.I.Screen.Current);
                }
                // ClawUsed is still false after the taps, so the claw is held but not yet spent.
                Assert.False(Locator.GlobalModel.Events.Claw.ClawUsed);
                GUIManager.I.Screen.ShowMainScreen();
                // After going back to the main screen, one frame is run before the claw button is
                // expected to be active.
                EngineLoop.RunFrame();
                Assert.True(OfferButton("ClawButtonSource").gameObject.activeSelf);
                DialogMarketMediator shop = OpenShop(OfferButton("ClawButtonSource"));
                // TimeLeft should be within 10 of 3600, the hour of 3600000 ms less the little
                // time the test has taken.
                Assert.InRange(Field<TimerMediator>(shop, "mTimerMediator").TimeLeft, 3590, 3600);
            }
        }

        [Fact]
        public void WithAClawHeldTheClawOfferButtonOpensTheRealsTabShowingTheClawBonusInPlaceOfTheBalances()
        {
            using (Boot game = new Boot())
            {
                // The claw is stored directly, with CreationTime set to the current Unix
                // milliseconds and a Duration of 3600000. That makes it live for an hour when the
                // game starts.
                game.Server.Players.Single().State = JObject.Parse("{player:{level:1, month_daily_rewards:{day:1}}, events:{Claw:{ClawKind:'gold', ClawUsed:false, EventId:'claw', ClawFactor:2, "
                    + "LifeTime:{CanExpire:true, CreationTime:" + System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + ", Duration:3600000}}}}");
                game.Start();
                DialogMarketMediator shop = OpenShop(OfferButton("ClawButtonSource"));
                Assert.Equal(MarketCategoriesFilters.Reals, Field<MarketTabData>(shop, "_currentTab").FilterId);
                // With a claw held, the bonus panel is shown and the gold balance widget is
                // hidden.
                Assert.True(Field<UnityEngine.Component>(shop, "mBonusPanel").gameObject.activeSelf);
                Assert.False(Field<MarketBalanceMediator>(shop, "mGameBalance").gameObject.activeSelf);
            }
        }

        // The active library_boost event has no icon and no map items; the pack sells habitat_fire_1 at a discount.
        [Fact]
        public void TheMainScreenShowsTheActiveOffersAndTheEventButtonOpensItsNews()
        {
            using (new Boot())
            {
                // Under the default state, the event and pack buttons are shown and the claw and
                // island buttons are hidden.
                Assert.True(OfferButton("EventButtonSource").gameObject.activeSelf);
                Assert.True(OfferButton("PackButtonSource").gameObject.activeSelf);
                Assert.False(OfferButton("ClawButtonSource").gameObject.activeSelf);
                Assert.False(OfferButton("IslandButtonSource").gameObject.activeSelf);
                GUIManager.I.Dialog.CloseAll();
                OfferButton("EventButtonSource").OnClick();
                Assert.IsType<DialogNewsMediator>(GUIManager.I.Dialog.Current);
            }
        }

        [Fact]
        public void ThePackButtonOpensTheShopBlinkingThePacksDiscountedItem()
        {
            using (new Boot())
            {
                DialogMarketMediator shop = OpenShop(OfferButton("PackButtonSource"));
                Assert.Equal(MarketCategories.Habitats, Field<MarketCategoryData>(shop, "_currentCategory").CategoryId);
                // Exactly one listed item must exist, and it must carry a WidgetBlinker component.
                Assert.NotNull(shop.GetComponentsInChildren<MarketElementMediator>(true).Single(e => e.Item != null).GetComponent<WidgetBlinker>());
            }
        }

        // The active market sale prices habitat_fire_1 at 5 gems in place of its 100 gold.
        [Fact]
        public void DuringTheMarketSaleTheHabitatCostsTheSaleGemsAndBuyingItAsksForThem()
        {
            using (new Boot())
            {
                MarketElementMediator habitat = OpenCategory(OpenShop(), MarketCategories.Habitats).Single();
                // The price label reads 5, and the confirm dialog for the buy asks for 5 too. Gold
                // stays at 100 because nothing has been paid yet.
                Assert.Equal("5", Field<UILabel>(habitat, "mPrice").text);
                Field<UIButton>(habitat, "mBuyButton").OnClick();
                Assert.Equal("5", Field<UILabel>(GUIManager.I.Dialog.Find<DialogYesNoMediator>(), "mCostLabel").text);
                Assert.Equal(100, Locator.GlobalModel.PlayerModel.GameBalance);
            }
        }

        [Fact]
        public void DuringTheMarketSaleTheHabitatIsPaidTheSaleGemsWhenConfirmedOnThePlaceScreen()
        {
            using (Boot game = new Boot())
            {
                // The indexers write real_balance = 10 into the existing state JObject. Start then
                // loads it.
                game.Server.Players.Single().State["player"]["real_balance"] = 10;
                game.Start();
                // Gold is recorded so the test can show at the end that the sale price was taken
                // only in gems.
                long gold = Locator.GlobalModel.PlayerModel.GameBalance;
                Field<UIButton>(OpenCategory(OpenShop(), MarketCategories.Habitats).Single(), "mBuyButton").OnClick();
                // The loop waits until the buy tool has a target view, with 600 as the bound given
                // to RunUntil. The cast requires the current tool to be a BuyTool.
                Assert.True(EngineLoop.RunUntil(() => ((BuyTool)Locator.Container.Use<IToolManager>().CurrentTool).TargetView != null, 600));
                Field<LabeledButton>(GUIManager.I.Screen.Current, "mConfirmButton").Button.OnClick();
                // Confirming places one habitat, and the gems go from 10 to 5 while gold stays the
                // same.
                Assert.Single(Locator.GlobalModel.MapProxy.GetMapObjectsOfMapItemType("habitat"));
                Assert.Equal(5, Locator.GlobalModel.PlayerModel.RealBalance);
                Assert.Equal(gold, Locator.GlobalModel.PlayerModel.GameBalance);
            }
        }

        [Fact]
        public void AnEggBoughtInTheShopIsPaidForAndLaidInTheNursery()
        {
            using (Boot game = new Boot())
            {
                // Gold is set to 300, and a nursery_1 with item id 1 is saved in state_id 2 for
                // the egg to be laid in.
                game.Server.Players.Single().State = JObject.Parse("{player:{level:1, game_balance:300, month_daily_rewards:{day:1}}, map:{last_item_id:1, item_type_index:{nursery_1:{'1':true}}, archipelagos:{archipelago_1:{'1':true}}, "
                    + "items:{'1':{item_id:1, type_id:'nursery_1', state:{state_id:2}, rotation:0, coords:{x:4, y:4}}}}}");
                game.Start();
                Field<UIButton>(OpenCategory(OpenShop(), MarketCategories.Dragons).Single(), "mBuyButton").OnClick();
                // Map object 1 is the saved nursery, and it is read back as a
                // NurseryMapObjectModel.
                var model = (NurseryMapObjectModel)Locator.GlobalModel.MapProxy.GetObjectModel(1);
                // The nursery holds exactly one dragon id, and that id resolves to a dragon_fire
                // model.
                Assert.Equal("dragon_fire", Locator.GlobalModel.ModelsPool.GetObjectModel(model.DragonsId.Single()).TypeId);
                // 300 gold minus the egg's price leaves 100. That fits the earlier test, where 100
                // gold was 100 short, giving a price of 200.
                Assert.Equal(100, Locator.GlobalModel.PlayerModel.GameBalance);
                Assert.IsType<ScreenNurseryMediator>(GUIManager.I.Screen.Current);
            }
        }
    }
}
