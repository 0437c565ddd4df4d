using System.Linq;
using System.Reflection;
using Assets.Scripts.GameData.ViewModels;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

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
            game.Server.Players.Single().State = JObject.Parse("{player:{game_balance:100}, map:{last_item_id:2, item_type_index:{"
                + (smeltery ? "smeltery_1:{'1':true}, " : "") + (dragon != null ? "dragon_fire:{'2':true}" : "") + "}, archipelagos:{archipelago_1:{'1':true}}, items:{"
                + (smeltery ? "'1':{item_id:1, type_id:'smeltery_1', state:{state_id:1}, rotation:0, coords:{x:4, y:4}}" : "") + "}, dragons:{"
                + (dragon != null ? "'2':{item_id:2, type_id:'dragon_fire', name:'A', location_id:1, feed_counter:8, state:{state_id:3}" + dragon + "}" : "") + "}}}");
            game.Start();
            GUIManager.I.Dialog.CloseAll();
            return game;
        }

        private static ArmorModel Armor(int level = 5, int experience = 10)
        {
            return new ArmorModel { ItemId = 7, TypeId = "armor_fire_1", Level = level, MaxLevel = 6, Experience = experience, Attack = 12, Defense = 6, AvailableSlots = 2 };
        }

        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>The armour's picture (in a dragon's info) set up and clicked: the info dialog for the armour as it is now.</summary>
        private static DialogArmorInfoMediator Click(ArmorModel armor)
        {
            DLFDragonInfo dragonInfo = ((GameObject)Object.Instantiate(Resources.Load<GameObject>("DLFDragonInfo"))).AddComponent<DLFDragonInfo>();
            DragonArmorPicture picture = dragonInfo.dragonArmor;
            // The info panel's view gives its widgets their models.
            IViewModelFactory factory = Locator.Container.Use<IViewModelFactory>();
            picture.mRarity.SetViewModel(factory.CreateViewModel<RarityRatingViewModel>(), factory);
            picture.Setup(armor);
            picture.OnClick();
            return GUIManager.I.Dialog.Find<DialogArmorInfoMediator>();
        }

        [Fact]
        public void TheArmorPictureOpensItsInfoWithLevelStatsAndOneSlotPerAvailableSlot()
        {
            using (Game())
            {
                DialogArmorInfoMediator info = Click(Armor());
                Assert.Equal(ArmorViewState.OneCompareData, info.ViewModel.ArmorViewState);
                Assert.Equal(Locale.Get("armor_fire_1_name"), Field<UILabel>(info, "mArmorTitle").text);
                Assert.Equal("12", Field<UILabel>(info, "mArmorAttack").text);
                Assert.Equal("10/200", Field<UILabel>(info, "mProgressLabel").text);
                Assert.Equal(2, info.GetComponentsInChildren<AmuletSlotItemMediator>(true).Length);
            }
        }

        [Fact]
        public void TwoSnapshotsShowTheExperienceGainedAcrossLevelsAndAnimateToTheNewState()
        {
            using (Game())
            {
                DialogArmorInfoMediator info = GUIManager.I.ShowDialog<DialogArmorInfoMediator>();
                info.Init(Armor(), new ArmorSnapshot(3, 40, 10, 5), new ArmorSnapshot(5, 10, 12, 6));
                Assert.Equal(220, info.ViewModel.GetExperienceDelta());
                Assert.Equal("220", Field<UILabel>(info, "mChangesExperienceLabel").text);
                Assert.True(Field<UISprite>(info, "mArrowLevel").gameObject.activeSelf);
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
                description.initDescriptionMode(Locator.GlobalModel.Definitions.Armors.GetArmor("armor_fire_1"));
                Assert.Equal("10", Field<UILabel>(description, "mAttackLabel").text);
                Assert.Equal("5", Field<UILabel>(description, "mDefenceLabel").text);
                Assert.Equal(Rarity.Common, Field<RarityRatingElement>(description, "mRarityElement").Rarity);
            }
        }

        private static void Press(object view, string button) => EventDelegate.Execute(Field<UIButton>(view, button).onClick);

        [Fact]
        public void EnchantOpensTheSmelteryAugmentForTheArmorAndClosesTheInfo()
        {
            using (Game())
            {
                DialogArmorInfoMediator info = Click(Armor());
                Press(info, "mEnchantButton");
                EngineLoop.RunFrame();
                Assert.Equal("5/6", Field<UILabel>(GUIManager.I.Dialog.Find<DialogSmelteryAugmentMediator>(), "mLevelLabel").text);
                Assert.Null(GUIManager.I.Dialog.Find<DialogArmorInfoMediator>());
            }
        }

        [Fact]
        public void ASlotOpensTheAmuletInsertForTheArmorOnlyWithASmeltery()
        {
            using (Game())
            {
                EventDelegate.Execute(Click(Armor()).GetComponentsInChildren<AmuletSlotItemMediator>(true)[1].ItemSelected);
                EngineLoop.RunFrame();
                Assert.Equal(Locale.Get("amulet_insert_select_amulet"), Field<UILabel>(GUIManager.I.Dialog.Find<DialogAmuletInsertMediator>(), "mHintLabel").text);
                Assert.Null(GUIManager.I.Dialog.Find<DialogArmorInfoMediator>());
            }
            using (Game(smeltery: false))
            {
                EventDelegate.Execute(Click(Armor()).GetComponentsInChildren<AmuletSlotItemMediator>(true)[0].ItemSelected);
                EngineLoop.RunFrame();
                Assert.Null(GUIManager.I.Dialog.Find<DialogAmuletInsertMediator>());
                Assert.NotNull(GUIManager.I.Dialog.Find<DialogArmorInfoMediator>());
                Assert.Equal(Locale.Get("smeltery_needed_description"), Field<UILabel>(GUIManager.I.Dialog.Find<DialogYesNoMediator>(), "mTextLabel").text);
            }
        }

        [Fact]
        public void DressListsTheDragonsOfTheArmorsElementOrOffersToBuyOne()
        {
            using (Game())
            {
                Press(Click(Armor()), "mDressButton");
                EngineLoop.RunFrame();
                Assert.Equal("A", Field<UILabel>(GUIManager.I.Dialog.Find<DialogCloakRoomMediator>(), "mDragonsLabel").text);
            }
            using (Game(dragon: null))
            {
                Press(Click(Armor()), "mDressButton");
                EngineLoop.RunFrame();
                Assert.Null(GUIManager.I.Dialog.Find<DialogCloakRoomMediator>());
                Assert.Equal(Locale.Get("absent_item_description"), Field<UILabel>(GUIManager.I.Dialog.Find<DialogYesNoMediator>(), "mTextLabel").text);
            }
        }

        /// <summary>The smeltery's screen opened for its view on the map (no map view of the program opens it yet), and one of its buttons pressed.</summary>
        private static void SmelteryButton(string button)
        {
            ScreenSmelteryMediator screen = GUIManager.I.ShowScreen<ScreenSmelteryMediator>();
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
                Assert.Equal(Locale.Get("select_armor"), Field<UILabel>(GUIManager.I.Dialog.Find<DialogSmelteryAugmentMediator>(), "mArmorLabel").text);
                GUIManager.I.Dialog.CloseAll();
                SmelteryButton("mInstallAmuletButton");
                Assert.Equal(Locale.Get("amulet_insert_select_armor"), Field<UILabel>(GUIManager.I.Dialog.Find<DialogAmuletInsertMediator>(), "mHintLabel").text);
                GUIManager.I.Dialog.CloseAll();
                SmelteryButton("mMergeButton");
                Assert.Null(GUIManager.I.Dialog.Find<DialogSmelteryMergeMediator>());
                Assert.Equal(Locale.Get("feature_will_be_available_in_next_update"), Field<UILabel>(GUIManager.I.Dialog.Find<DialogYesNoMediator>(), "mTextLabel").text);
            }
        }

        [Fact]
        public void EvolutionCostCutsTheGoldByTheDragonsPerksAndSprayEssencesFollowTheTable()
        {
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
                LibraryDragonGradeItemView[] rows = panel.GetComponentsInChildren<LibraryDragonGradeItemView>(true);
                Assert.Equal(new[] { false, true, true }, rows.Select(r => r.gameObject.activeSelf));
                Assert.Equal(new[] { true, false }, rows.Skip(1).Select(r => Field<GameObject>(r, "_reachedMark").activeSelf));
            }
        }
    }
}
