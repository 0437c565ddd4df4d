/*
 * Drives the armour dialogs end to end in a booted game. Each test starts a fresh saved world
 * through Game(), opens a dialog the way its caller would, runs button click delegates directly
 * and checks labels and which dialogs are open. Field<T>(view, name), brought in from Boot, is how
 * the tests reach a view's named widgets. A press is followed by EngineLoop.RunFrame before the
 * dialog it opens or closes is checked. GUIManager.I and Locator are shared statics, so each Boot
 * lives in a using block that ends before the next one starts, and the SharedLogic collection
 * makes xUnit run these tests one after another.
 */
using System.Linq;
using System.Reflection;
using Assets.Scripts.GameData.ViewModels;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static AssemblyCSharp.Tests.Boot;

namespace AssemblyCSharp.Tests
{
    /// <summary>An armour's info dialog opened from its picture, its buttons, and the smeltery screen's.</summary>
    [Collection("SharedLogic")]
    public class ArmorTests
    {
        /// <summary>A saved world with a built smeltery (item 1) when asked, and a fire dragon (item 2) with the fields given unless null.</summary>
        private static Boot Game(bool smeltery = true, string dragon = "")
        {
            Boot game = new Boot();
            // Newtonsoft accepts the unquoted names and single quotes used here. The dragon text
            // is spliced into dragon 2's object right after its state, so it must start with a
            // comma, as ", perks:{evolution_cost:2}" does. The default empty string adds nothing,
            // while null leaves out both dragon 2 and its dragon_fire entry in item_type_index.
            // Without the smeltery, items stays empty and smeltery_1 is not indexed.
            game.Server.Players.Single().State = JObject.Parse("{player:{game_balance:100}, map:{last_item_id:2, item_type_index:{"
                + (smeltery ? "smeltery_1:{'1':true}, " : "") + (dragon != null ? "dragon_fire:{'2':true}" : "") + "}, archipelagos:{archipelago_1:{'1':true}}, items:{"
                + (smeltery ? "'1':{item_id:1, type_id:'smeltery_1', state:{state_id:1}, rotation:0, coords:{x:4, y:4}}" : "") + "}, dragons:{"
                + (dragon != null ? "'2':{item_id:2, type_id:'dragon_fire', name:'A', location_id:1, feed_counter:8, state:{state_id:3}" + dragon + "}" : "") + "}}}");
            game.Start();
            // Closes whatever dialogs are open after start-up, so a test's Find<T> meets only
            // dialogs the test itself opened.
            GUIManager.I.Dialog.CloseAll();
            return game;
        }

        /// <summary>
        /// The first test expects these as "12", "5/6", "10/200" and two amulet slots. The
        /// description test expects 10 attack and 5 defence from the armor_fire_1 definition, so a
        /// label showing 12 comes from this model.
        /// </summary>
        private static ArmorModel Armor() => new ArmorModel { ItemId = 7, TypeId = "armor_fire_1", Level = 5, MaxLevel = 6, Experience = 10, Attack = 12, Defense = 6, AvailableSlots = 2 };
        private static string Text<T>(string label) where T : class, IView => Field<UILabel>(GUIManager.I.Dialog.Find<T>(), label).text;
        private static void Press(object view, string button) => EventDelegate.Execute(Field<UIButton>(view, button).onClick);

        /// <summary>The armour's picture (in a dragon's info) set up and clicked: the info dialog for the armour as it is now.</summary>
        private static DialogArmorInfoMediator Click(ArmorModel armor)
        {
            DLFDragonInfo dragonInfo = ((GameObject)Object.Instantiate(Resources.Load<GameObject>("DLFDragonInfo"))).GetComponent<DLFDragonInfo>();
            DragonArmorPicture picture = dragonInfo.dragonArmor;
            // The info panel's view gives its widgets their models.
            IViewModelFactory factory = Locator.Container.Use<IViewModelFactory>();
            picture.mRarity.SetViewModel(factory.CreateViewModel<RarityRatingViewModel>(), factory);
            picture.Setup(armor);
            picture.OnClick();
            return GUIManager.I.Dialog.Find<DialogArmorInfoMediator>();
        }

        [Fact]
        public void TheArmorPictureOpensItsInfoWhoseEnchantOpensTheSmelteryAugmentForItAndClosesTheInfo()
        {
            using (Game())
            {
                DialogArmorInfoMediator info = Click(Armor());
                Assert.Equal(Locale.Get("armor_fire_1_name"), Field<UILabel>(info, "mArmorTitle").text);
                Assert.Equal("12", Field<UILabel>(info, "mArmorAttack").text);
                Assert.Equal("10/200", Field<UILabel>(info, "mProgressLabel").text);
                Assert.Equal(2, info.GetComponentsInChildren<AmuletSlotItemMediator>(true).Length);
                // Enchant hands the armour to the smeltery's augment dialog: one frame later that
                // dialog shows Level/MaxLevel as 5/6 and the info dialog is gone.
                Press(info, "mEnchantButton");
                EngineLoop.RunFrame();
                Assert.Equal("5/6", Text<DialogSmelteryAugmentMediator>("mLevelLabel"));
                Assert.Null(GUIManager.I.Dialog.Find<DialogArmorInfoMediator>());
            }
        }

        [Fact]
        public void TwoSnapshotsShowTheExperienceGainedAcrossLevelsAndAnimateToTheNewState()
        {
            using (Game())
            {
                DialogArmorInfoMediator info = GUIManager.I.ShowDialog<DialogArmorInfoMediator>();
                // The second snapshot carries Armor()'s own numbers in its order of level,
                // experience, attack and defence (5, 10, 12, 6), the first lower ones (3, 40, 10,
                // 5). The expected 220 is the experience gained across those levels, and the level
                // arrow is shown.
                info.Init(Armor(), new ArmorSnapshot(3, 40, 10, 5), new ArmorSnapshot(5, 10, 12, 6));
                Assert.Equal(220, info.ViewModel.GetExperienceDelta());
                Assert.Equal("220", Field<UILabel>(info, "mChangesExperienceLabel").text);
                Assert.True(Field<UISprite>(info, "mArrowLevel").gameObject.activeSelf);
                // The progress label animates toward the new state. RunUntil keeps stepping until
                // it reads 10/200, with 300 as its limit, and returns false if that is reached
                // first.
                Assert.True(EngineLoop.RunUntil(() => Field<UILabel>(info, "mProgressLabel").text == "10/200", 300));
                Assert.Equal("12", Field<UILabel>(info, "mChangesAttackLabel").text);
            }
        }

        [Fact]
        public void TheArmorDescriptionShowsTheDefinitionsStatsAndRarity()
        {
            using (Game())
            {
                // Nothing opens the description yet: done here as its caller would.
                DialogArmorTransformMediator description = GUIManager.I.ShowDialog<DialogArmorTransformMediator>();
                // The stats come from the definition, not from Armor(): 10 and 5 here, against 12
                // and 6 there.
                description.initDescriptionMode(Locator.GlobalModel.Definitions.Armors.GetArmor("armor_fire_1"));
                Assert.Equal("10", Field<UILabel>(description, "mAttackLabel").text);
                Assert.Equal("5", Field<UILabel>(description, "mDefenceLabel").text);
                Assert.Equal(Rarity.Common, Field<RarityRatingElement>(description, "mRarityElement").Rarity);
            }
        }

        private static void Pick(int slot)
        {
            // Opens a fresh info dialog, fires the chosen amulet slot's ItemSelected delegates and
            // runs one frame.
            EventDelegate.Execute(Click(Armor()).GetComponentsInChildren<AmuletSlotItemMediator>(true)[slot].ItemSelected);
            EngineLoop.RunFrame();
        }

        [Fact]
        public void ASlotOpensTheAmuletInsertForTheArmorOnlyWithASmeltery()
        {
            using (Game())
            {
                // With a smeltery, slot 1 swaps the info dialog for the amulet insert.
                Pick(1);
                Assert.Equal(Locale.Get("amulet_insert_select_amulet"), Text<DialogAmuletInsertMediator>("mHintLabel"));
                Assert.Null(GUIManager.I.Dialog.Find<DialogArmorInfoMediator>());
            }
            // In a fresh world without a smeltery, a slot leaves the info dialog open and asks yes
            // or no with the smeltery-needed text.
            using (Game(smeltery: false))
            {
                Pick(0);
                Assert.Null(GUIManager.I.Dialog.Find<DialogAmuletInsertMediator>());
                Assert.NotNull(GUIManager.I.Dialog.Find<DialogArmorInfoMediator>());
                Assert.Equal(Locale.Get("smeltery_needed_description"), Text<DialogYesNoMediator>("mTextLabel"));
            }
        }

        [Fact]
        public void DressListsTheDragonsOfTheArmorsElementOrOffersToBuyOne()
        {
            using (Game())
            {
                // The world's only dragon, 'A', is a fire dragon, like armor_fire_1, so the cloak
                // room lists it.
                Press(Click(Armor()), "mDressButton");
                EngineLoop.RunFrame();
                Assert.Equal("A", Text<DialogCloakRoomMediator>("mDragonsLabel"));
            }
            // With no dragon in the world, Dress offers to buy one through a yes/no dialog instead
            // of opening the cloak room.
            using (Game(dragon: null))
            {
                Press(Click(Armor()), "mDressButton");
                EngineLoop.RunFrame();
                Assert.Null(GUIManager.I.Dialog.Find<DialogCloakRoomMediator>());
                Assert.Equal(Locale.Get("absent_item_description"), Text<DialogYesNoMediator>("mTextLabel"));
            }
        }

        /// <summary>The smeltery's screen opened for its view on the map (no map view of the program opens it yet), and one of its buttons pressed.</summary>
        private static void SmelteryButton(string button)
        {
            ScreenSmelteryMediator screen = GUIManager.I.ShowScreen<ScreenSmelteryMediator>();
            // Item 1 is the smeltery that Game() builds, so the cast only holds in a world made
            // with smeltery: true. One frame runs between Init and the press, and one after it.
            screen.Init((IMapObjectView)Locator.Container.Use<IMapView>().GetView(1));
            EngineLoop.RunFrame();
            EventDelegate.Execute(Field<LabeledButton>(screen, button).Button.onClick);
            EngineLoop.RunFrame();
        }

        [Fact]
        public void TheSmelteryScreenOpensItsAugmentAndIncrustationAndFusionOnlyWhenEnabled()
        {
            using (Game())
            {
                SmelteryButton("mAugmentButton");
                Assert.Equal(Locale.Get("select_armor"), Text<DialogSmelteryAugmentMediator>("mArmorLabel"));
                // Each button's dialog is closed before the next press, so Text<T> and Find<T>
                // meet only the new one.
                GUIManager.I.Dialog.CloseAll();
                SmelteryButton("mInstallAmuletButton");
                Assert.Equal(Locale.Get("amulet_insert_select_armor"), Text<DialogAmuletInsertMediator>("mHintLabel"));
                GUIManager.I.Dialog.CloseAll();
                // Merge is not enabled: no merge dialog opens, and a yes/no dialog shows the
                // next-update text.
                SmelteryButton("mMergeButton");
                Assert.Null(GUIManager.I.Dialog.Find<DialogSmelteryMergeMediator>());
                Assert.Equal(Locale.Get("feature_will_be_available_in_next_update"), Text<DialogYesNoMediator>("mTextLabel"));
            }
        }

        [Fact]
        public void EvolutionCostCutsTheGoldByTheDragonsPerksAndSprayEssencesFollowTheTable()
        {
            // The perk is spliced into dragon 2's JSON by Game(). The test expects 83 gold after
            // the perk's cut, and 5 spray essences for the dragon's element count and evolution
            // counter; both come from the definitions' tables, and (1, 2) gives none.
            using (Game(dragon: ", perks:{evolution_cost:2}"))
            {
                // Nothing asks for them yet: done here as the evolution temple would.
                CommonDataDefinition common = Locator.GlobalModel.Definitions.CommonDef;
                DragonObjectModel dragon = Locator.GlobalModel.ModelsPool.Dragons.Single();
                Assert.Equal(83, common.EvolutionCosts.CalculateEvolutionCost(Locator.GlobalModel, dragon).Get(MarketCategoriesFilters.Gold));
                Assert.Equal(5, common.EvolutionSprayEssences.GetSprayEssencesNumber(dragon.ElementCount, dragon.EvolutionCounter));
                Assert.Equal(0, common.EvolutionSprayEssences.GetSprayEssencesNumber(1, 2));
            }
        }

        [Fact]
        public void TheLibraryGradeListShowsTheParametersLevelsAboveZeroMarkingThoseTheDragonReached()
        {
            using (Game(dragon: ", LibraryUpgrades:{library_upgrade_attack:{Level:1, WisdomPoints:0}}"))
            {
                LibraryDragonGradePanelView panel = GUIManager.I.CreateView<LibraryDragonGradePanelView>(viewModel: Locator.Container.Use<IViewModelFactory>().CreateViewModel<LibraryDragonGradePanelViewModel>());
                panel.ViewModel.Model = Locator.GlobalModel.ModelsPool.Dragons.Single();
                panel.ViewModel.GradeParamater = GameData.Definitions.LibraryUpgradesDefinition.LibraryUpgradeParameter.LibraryUpgradeAttack;
                Field<UnityEngine.UI.Button>(panel, "_gradeListButton").onClick.Invoke();
                // Passing true includes inactive rows, so all three are counted and the first is
                // the inactive one. Of the two shown, only the first has the reached mark,
                // matching the dragon's attack upgrade at Level 1.
                LibraryDragonGradeItemView[] rows = panel.GetComponentsInChildren<LibraryDragonGradeItemView>(true);
                Assert.Equal(new[] { false, true, true }, rows.Select(r => r.gameObject.activeSelf));
                Assert.Equal(new[] { true, false }, rows.Skip(1).Select(r => Field<GameObject>(r, "_reachedMark").activeSelf));
            }
        }
    }
}
