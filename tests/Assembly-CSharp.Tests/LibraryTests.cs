/*
 * Drives the library dialog in a booted game. Each test replaces the player's save on the boot's
 * server with a library (item 1), two fire dragons (5 and 6) and one simple-book record, then
 * starts the game. It opens the dialog for dragon 5 and presses its controls. Assertions read the
 * dragon's library upgrades, the book record and the balances from the global model, so they check
 * what the shared logic recorded and not only what the view shows. Tests in the "SharedLogic"
 * collection do not run in parallel with each other.
 */
using System.Linq;
using Assets.Scripts.Gui.Dialog.Library;
using GameData.Definitions.LibraryUpgradesDefinition;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static AssemblyCSharp.Tests.Boot;

namespace AssemblyCSharp.Tests
{
    /// <summary>The library dialog opened for a saved dragon beside a saved library: its tabs, books, level-up and boost panels.</summary>
    [Collection("SharedLogic")]
    public class LibraryTests
    {
        /// <summary>
        /// Spliced into dragon 5: attack at level 0 with 20 wisdom points. The tests below treat 20
        /// as exactly enough to level up, so another book is refused and the gem level-up is
        /// enabled.
        /// </summary>
        private const string FullPoints = ", LibraryUpgrades:{library_upgrade_attack:{Level:0, WisdomPoints:20}}";

        /// <summary>
        /// The dragon text is appended inside dragon 5's object and the book text inside the simple
        /// book's record, so each must be empty or begin with a comma. The player text replaces the
        /// whole player body, so passing "real_balance:1" also drops game_balance. The returned
        /// Boot must be disposed, which every caller does with using.
        /// </summary>
        private static Boot GameWith(string dragon, string book = "", string player = "game_balance:1000, real_balance:10")
        {
            Boot game = new Boot();
            // JObject.Parse accepts the unquoted names and single-quoted strings used here. Dragon
            // 6 is there so the change-dragon button has a next dragon to move to.
            game.Server.Players.Single().State = JObject.Parse("{map:{last_item_id:6, item_type_index:{library_1:{'1':true}, dragon_fire:{'5':true, '6':true}}, "
                + "archipelagos:{archipelago_1:{'1':true}}, items:{'1':{item_id:1, type_id:'library_1', state:{state_id:1}, rotation:0, coords:{x:10, y:12}}}, "
                + "dragons:{'5':{item_id:5, type_id:'dragon_fire', name:'A', location_id:1, feed_counter:8, state:{state_id:3}" + dragon + "}, "
                + "'6':{item_id:6, type_id:'dragon_fire', name:'B', location_id:1, feed_counter:8, state:{state_id:3}}}}, player:{" + player + "}, "
                + "library:{TutorialProgress:'Finished', Books:{library_book_simple:{Stored:0, BoughtToday:0, BuyingCooldown:{TimeStart:0, Duration:0}" + book + "}}}}");
            // Start comes after the state is replaced, so the game starts from this save and not
            // the boot's default one.
            game.Start();
            return game;
        }

        // The dialog opens for dragon 5.
        private static DialogLibraryView Open()
        {
            // The view model comes from the factory so it gets its dependencies. Its dragon is set
            // before the view is created from it.
            DialogLibraryViewModel vm = Locator.Container.Use<IViewModelFactory>().CreateViewModel<DialogLibraryViewModel>();
            vm.DragonModel = Dragon(5);
            return GUIManager.I.CreateView<DialogLibraryView>(viewModel: vm);
        }

        /// <summary>
        /// Single fails the test unless exactly one book mediator exists in the dialog, counting
        /// inactive objects too (the true argument).
        /// </summary>
        private static LibraryBookMediator Book(DialogLibraryView library) => library.GetComponentsInChildren<LibraryBookMediator>(true).Single();
        private static DragonObjectModel Dragon(int id) => Locator.GlobalModel.ModelsPool.Dragons.Single(d => d.ItemId == id);
        private static LibraryUpgrades.Models.LibraryUpgrade Attack() => Dragon(5).LibraryUpgrades[LibraryUpgradeParameter.LibraryUpgradeAttack];
        private static LibraryUpgrades.Models.BookInfo Books() => Locator.GlobalModel.Library.Books[LibraryBookType.LibraryBookSimple];
        /// <summary>
        /// Reads the private text label of the open yes/no dialog through Boot.Field, which is how
        /// refusal messages are checked.
        /// </summary>
        private static string Message() => Field<UILabel>(GUIManager.I.Dialog.Find<DialogYesNoMediator>(), "mTextLabel").text;

        [Fact]
        public void TheLibraryOpensForADragonAtTheAttackTabWithTheBoostPanelAndTheHpTabSwitchesIt()
        {
            using (GameWith(""))
            {
                DialogLibraryView library = Open();
                // With no upgrades saved, the dialog starts on attack and the gem level-up is off.
                Assert.Equal(LibraryUpgradeParameter.LibraryUpgradeAttack, library.UpgradeParameter);
                Assert.False(library.LevelUpForRealButtonEnable);
                LibraryEventPanel[] boosts = library.GetComponentsInChildren<LibraryEventPanel>(true);
                // Only the first boost panel is visible, at 25 percent. Switching the HP toggle
                // changes the parameter at once, with no frame run.
                Assert.Equal(25f, boosts[0].EventPercent);
                Assert.False(boosts[1].EventVisible);
                library.HpTabToggle.isOn = true;
                Assert.Equal(LibraryUpgradeParameter.LibraryUpgradeHealth, library.UpgradeParameter);
            }
        }

        [Fact]
        public void ABookBoughtForGoldAfterTheConfirmationGivesTheDragonItsWisdomPoints()
        {
            using (GameWith(""))
            {
                LibraryBookMediator book = Book(Open());
                long gold = Locator.GlobalModel.PlayerModel.GameBalance;
                // The first click only asks for confirmation, so the points are still 0.
                // Confirming gives 10 points, costs 100 gold and counts one purchase today.
                Field<Button>(book, "_buyButton").onClick.Invoke();
                Assert.Equal(0, Attack().WisdomPoints);
                GUIManager.I.Dialog.Find<DialogYesNoMediator>().Confirm();
                Assert.Equal(10, Attack().WisdomPoints);
                Assert.Equal(gold - 100, Locator.GlobalModel.PlayerModel.GameBalance);
                Assert.Equal(1, Books().BoughtToday);
            }
        }

        [Fact]
        public void AStoredBookIsUsedOnTheDragon()
        {
            using (GameWith("", ", Stored:1"))
            {
                LibraryBookMediator book = Book(Open());
                // With Stored:1 the use button is shown, and using it spends the stored book (1 to
                // 0) for the same 10 points a bought book gives.
                Assert.True(book.UseButton.gameObject.activeSelf);
                book.UseButton.onClick.Invoke();
                Assert.Equal(10, Attack().WisdomPoints);
                Assert.Equal(0, Books().Stored);
            }
        }

        [Fact]
        public void ABookForADragonWithFullPointsIsRefusedWithTheLimitMessage()
        {
            using (GameWith(FullPoints))
            {
                // At full points the buy click alone brings up the limit message, and BoughtToday
                // stays 0, so nothing is bought.
                Field<Button>(Book(Open()), "_buyButton").onClick.Invoke();
                Assert.Equal(Locale.Get("library_points_maximum"), Message());
                Assert.Equal(0, Books().BoughtToday);
            }
        }

        [Fact]
        public void FullPointsLevelTheParameterUpForGems()
        {
            using (GameWith(FullPoints))
            {
                DialogLibraryView library = Open();
                Assert.True(library.LevelUpForRealButtonEnable);
                long gems = Locator.GlobalModel.PlayerModel.RealBalance;
                library.UpgradeBtn.onClick.Invoke();
                // The level-up takes effect only after a frame runs. It then leaves level 1,
                // points back to 0 and 2 fewer gems.
                EngineLoop.RunFrame();
                Assert.Equal(1, Attack().Level);
                Assert.Equal(0, Attack().WisdomPoints);
                Assert.Equal(gems - 2, Locator.GlobalModel.PlayerModel.RealBalance);
            }
        }

        // Points above the cost (25 of 20) still level up: the shared logic refuses only fewer points than the cost.
        [Fact]
        public void PointsAboveTheCostLevelTheParameterUpToo()
        {
            using (GameWith(", LibraryUpgrades:{library_upgrade_attack:{Level:0, WisdomPoints:25}}"))
            {
                DialogLibraryView library = Open();
                Assert.True(library.LevelUpForRealButtonEnable);
                library.UpgradeBtn.onClick.Invoke();
                EngineLoop.RunFrame();
                Assert.Equal(1, Attack().Level);
            }
        }

        [Fact]
        public void ALevelUpWithoutEnoughGemsIsRefusedWithAMessage()
        {
            // One gem against the 2 the level-up takes, so it is refused after a frame with the
            // not-enough-resources message, and level and points are left as saved.
            using (GameWith(FullPoints, "", "real_balance:1"))
            {
                Open().UpgradeBtn.onClick.Invoke();
                EngineLoop.RunFrame();
                Assert.Equal(Locale.Instance.GetString("error_not_enough_resources"), Message());
                Assert.Equal(0, Attack().Level);
                Assert.Equal(20, Attack().WisdomPoints);
            }
        }

        [Fact]
        public void AtTheTopAttackLevelTheLibraryShowsItReachedAndHpStillLevelsUp()
        {
            // Attack saved at level 2 is shown as reached: the blocker is up and both level-up
            // buttons are off. The HP tab, at 20 points, hides the blocker and still levels up.
            using (GameWith(", LibraryUpgrades:{library_upgrade_attack:{Level:2, WisdomPoints:0}, library_upgrade_health:{Level:0, WisdomPoints:20}}"))
            {
                DialogLibraryView library = Open();
                Assert.True(Field<GameObject>(library, "_blocker").activeSelf);
                Assert.False(library.LevelUpForRealButtonEnable);
                Assert.False(library.LevelUpForGoldButtonEnable);
                library.HpTabToggle.isOn = true;
                Assert.False(Field<GameObject>(library, "_blocker").activeSelf);
                library.UpgradeBtn.onClick.Invoke();
                EngineLoop.RunFrame();
                Assert.Equal(1, Dragon(5).LibraryUpgrades[LibraryUpgradeParameter.LibraryUpgradeHealth].Level);
            }
        }

        [Fact]
        public void TheChangeDragonButtonMovesTheLibraryToTheNextDragon()
        {
            using (GameWith(""))
            {
                DialogLibraryView library = Open();
                // The change-dragon button lives in the grade panel. After one frame the dialog's
                // view model holds dragon 6's model from the pool, the same instance that
                // Assert.Same checks.
                Field<Button>(library.GetComponentsInChildren<LibraryDragonGradePanelView>(true).Single(), "_changeDragonButton").onClick.Invoke();
                EngineLoop.RunFrame();
                Assert.Same(Dragon(6), library.ViewModel.DragonModel);
            }
        }
    }
}
