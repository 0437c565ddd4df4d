/*
 * Drives the screens around battles through a started Boot. Each test seeds the single server
 * player's saved state, starts the game, and opens a screen through the game's services or creates
 * a view directly. It then reads private widgets by field name to check labels, sprites, positions
 * and active flags. Clicks are simulated by executing button delegates and advancing EngineLoop
 * frames, and server traffic is checked through the recorded requests. Tests in one xUnit
 * collection run one after another and Locator is static, so a test that changes it puts it back.
 */
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static AssemblyCSharp.Tests.Boot;

namespace AssemblyCSharp.Tests
{
    /// <summary>The screens around the battle: the tournament dialog and top list, the league member popup, the team choice, the training center, a dragon's info.</summary>
    [Collection("SharedLogic")]
    public class TournamentTests
    {
        /// <summary>
        /// An active tournament at 320 battle points with two reward steps listed out of order: 500
        /// points for 100 game_balance and 200 points for 5 food. Since 320 has passed the 200
        /// step, the next step is 500.
        /// </summary>
        private const string Tournament = "tournament:{status:'active', battle_points:320, rank:7, win_streak:0, config:{start_date:0, duration:604800000, "
            + "rewards:[{type:'battle_points', required_count:500, resources:{game_balance:100}}, {type:'battle_points', required_count:200, resources:{food:5}}]}}";

        /// <summary>
        /// Wraps the given fields as {player:{...}} on the only server player and writes them
        /// before Start, so the game starts from them. The caller disposes the returned game with
        /// using.
        /// </summary>
        private static Boot GameWith(string player)
        {
            Boot game = new Boot();
            game.Server.Players.Single().State = JObject.Parse("{player:{" + player + "}}");
            game.Start();
            return game;
        }


        [Fact]
        public void TheTournamentMapShowsTheStatusTabWithTheBarTowardTheNextReward()
        {
            using (GameWith(Tournament))
            {
                // Field<T> fetches a member of the object by its name, so a renamed private field
                // fails these tests at run time rather than at compile time.
                Locator.Container.Use<IScreenMapServices>().ShowMapTournament();
                DLFDialogTournamentMediator dialog = GUIManager.I.Dialog.Find<DLFDialogTournamentMediator>();
                DLFTournamentTabElementMediator tab = Field<DLFTournamentTabElementMediator>(dialog, "mStatusTab");
                // The bar is measured from zero, not from the passed 200 step: 320 / 500 = 0.64,
                // checked to 3 decimal places. Measuring from 200 would give 120 / 300 = 0.4.
                Assert.Equal(0.64f, Field<ClippedProgressbar>(tab, "mBattleRewardSlider").Progress, 3);
                Assert.Equal("500", Field<UILabel>(tab, "mBattleRewardLabel").text);
                Assert.Equal("7", Field<UILabel>(tab, "mRatingLabel").text);
                // The reward element shows the 500 step's game_balance of 100, not the food of the
                // step already passed.
                Assert.Equal("100", Field<UILabel>(Field<RewardElementMediator>(tab, "mRewardElement"), "mCountLabel").text);
            }
        }

        [Fact]
        public void PastTheLastRewardTheBarIsFullAndAllRewardsAreReceived()
        {
            // At 640 both steps are passed; 640 / 500 would be 1.28, but the bar stops at 1 and
            // the label keeps the last step's 500.
            using (GameWith(Tournament.Replace("battle_points:320", "battle_points:640")))
            {
                Locator.Container.Use<IScreenMapServices>().ShowMapTournament();
                DLFTournamentTabElementMediator tab = Field<DLFTournamentTabElementMediator>(GUIManager.I.Dialog.Find<DLFDialogTournamentMediator>(), "mStatusTab");
                Assert.Equal(1f, Field<ClippedProgressbar>(tab, "mBattleRewardSlider").Progress);
                Assert.Equal("500", Field<UILabel>(tab, "mBattleRewardLabel").text);
                Assert.True(Field<UILabel>(tab, "mAllBattleRewardsReseivedLabel").gameObject.activeSelf);
                Assert.False(Field<RewardElementMediator>(tab, "mRewardElement").gameObject.activeSelf);
            }
        }

        /// <summary>
        /// A level-4 player in league stage 1 with one unbeaten level-3 rival, whose id league_1_0
        /// the fight and visit tests expect back.
        /// </summary>
        private const string League = "level:4, league:{stage:1, enemies:{e1:{id:'league_1_0', name:'Rival', level:3, beaten:false, team:[]}}}";

        // A member's popup over an island as the league map shows it (BattleSceneTests taps one there), here the island
        // 40 up on a map scaled by 2, to read where the popup is placed.
        private static DLFMemberInfoMediator Popup(DLFEnemyModel enemy)
        {
            Locator.Container.Use<IScreenMapServices>().ShowLeague();
            GameObject map = new GameObject("Map");
            map.transform.localScale = new Vector3(2, 2, 1);
            DLFLeagueIslandMediator island = GUIManager.I.CreateView<DLFLeagueIslandMediator>(new GameObject("Islands"));
            // CreateView put the island under the Islands object; moving that object under the map
            // places the island two levels below the map's scale of 2.
            island.transform.parent.parent = map.transform;
            island.transform.localPosition = new Vector3(10, 40, 0);
            island.ViewModel.Enemy = enemy;
            DLFMemberInfoMediator popup = GUIManager.I.CreateView<DLFMemberInfoMediator>();
            popup.Refresh(enemy, island.transform, island);
            return popup;
        }

        /// <summary>
        /// Clicks one button of the open drop-down: in these tests 0 is the fight button and 1 the
        /// visit button. The frame run afterwards lets the click's effects take hold.
        /// </summary>
        private static void Pick(int button)
        {
            // The true argument includes inactive buttons, so the indexes do not shift with which
            // buttons are shown. Only one drop-down is expected to exist.
            ColoredButton[] buttons = ((DropDownButtonMediator)Object.FindObjectOfType(typeof(DropDownButtonMediator))).GetComponentsInChildren<ColoredButton>(true);
            EventDelegate.Execute(buttons[button].onClick);
            EngineLoop.RunFrame();
        }

        [Fact]
        public void AMembersPopupSitsUnderTheTopEdgeAndItsFightButtonPicksACustomBattleWithHim()
        {
            using (GameWith(League))
            {
                DLFEnemyModel enemy = Locator.Player.League.Enemies.Single();
                DLFMemberInfoMediator popup = Popup(enemy);
                // The island sits at (10, 40) under the map's scale of 2, and the popup is
                // expected at (20, 120, 0).
                Assert.Equal(new Vector3(20, 120, 0), popup.transform.localPosition);
                Assert.Equal("3", Field<UILabel>(popup, "mLevelLable").text);
                string fought = null;
                // The handler records the battle type and the enemy id together, so the pick is
                // checked as one string.
                popup.OnFightSelected += (type, info) => fought = type + " " + info.Id;
                Pick(0);
                Assert.Equal("custom_battle league_1_0", fought);
                Assert.False(popup.gameObject.activeSelf);
            }
        }

        [Fact]
        public void VisitingAMemberFromHisPopupLeavesTheMapForHisWorldOnce()
        {
            using (Boot game = GameWith(League))
            {
                Popup(Locator.Player.League.Enemies.Single());
                try
                {
                    Pick(1);
                    // The visit sets the static visit target to the rival's id before the screen
                    // changes.
                    Assert.Equal("league_1_0", Locator.VisitUserHybridId.ToString());
                    Assert.IsType<ScreenMainMediator>(GUIManager.I.Screen.Current);
                    // The condition is never true, so this runs to its limit of 120. That gives
                    // the switch request time to go out and any repeat time to show.
                    EngineLoop.RunUntil(() => false, 120);
                    Assert.Single(game.Server.Requests, r => r.Route == "app/switch");
                }
                finally
                {
                    // Locator is static and shared by every test in the collection, so the visit
                    // target is reset even when an assertion fails.
                    Locator.VisitUserHybridId = default(Guilds.Models.UserId);
                }
            }
        }

        // In the arena a new player's league map (the first stage: five members) lays each member's island in its own cell
        // and a tap shows his popup over it. A visit from the popup that the server refuses (no such player) is sent once,
        // and the OK of its connection error ends on the player's own main screen.
        [Fact]
        public void TheArenasLeagueMapShowsEachIslandApartAndARefusedVisitFromItsPopupEndsAtHome()
        {
            using (Boot game = new Boot())
            {
                // Starts the battle scene straight into the league and waits, up to a limit of
                // 3000, for its map screen.
                Locator.Updater.SwitchGameMode(GameScene.Battle, EventOnBattleSceneStart.OPEN_LEAGUE);
                Assert.True(EngineLoop.RunUntil(() => GUIManager.I.Screen.Current is DLFScreenLeagueMediator, 3000), "no league map");
                DLFLeagueIslandMediator[] islands = GUIManager.I.Screen.Current.Component.GetComponentsInChildren<DLFLeagueIslandMediator>();
                // Distinct over the positions proves that no two of the five islands share a cell.
                Assert.Equal(5, islands.Select(island => island.transform.localPosition).Distinct().Count());
                foreach (DLFLeagueIslandMediator island in islands)
                {
                    EventDelegate.Execute(Field<UIButton>(island, "mButton").onClick);
                    EngineLoop.RunFrame();
                    DLFMemberInfoMediator popup = GUIManager.I.Screen.Current.Component.GetComponentInChildren<DLFMemberInfoMediator>();
                    Assert.Equal(island.ViewModel.Enemy.Name, Field<UILabel>(popup, "mNameLable").text);
                    // Only x is compared: the popup stands at its island's x, whatever height it
                    // is given.
                    Assert.Equal(island.transform.localPosition.x, popup.transform.localPosition.x);
                }
                // The visit goes from the popup of the last island tapped.
                Pick(1);
                EngineLoop.RunUntil(() => false, 120);
                // The refusal surfaces as an error dialog, and its OK is answered through the
                // dialog manager's listener.
                Assert.True(Locator.HasError);
                ((AndroidListener)Locator.DialogManager.ActionListener).Answer(true);
                // Answering OK must bring back the main screen within a limit of 3600 and leave
                // the social state at home.
                Assert.True(EngineLoop.RunUntil(() => GUIManager.I.Screen.Current is ScreenMainMediator, 3600), "no main screen");
                Assert.True(Locator.Container.Use<ISocialManager>().IsAtHome);
                // Requests are counted over the whole test, so a retry after the error would fail
                // here.
                Assert.Single(game.Server.Requests, r => r.Route == "app/switch");
            }
        }

        // Nothing in this version shows a reward step's rewards: the test calls SetRewards as its caller would.
        [Fact]
        public void TheRewardsPanelSaysAllReceivedForNoneAndLaysTwoRewardsOnTheTwoRewardPivots()
        {
            using (GameWith(""))
            {
                DLFTournamentRewardsGUIMediator panel = ((GameObject)Object.Instantiate(Resources.Load("DLFTournamentRewards"))).GetComponent<DLFTournamentRewardsGUIMediator>();
                panel.SetRewards(null);
                Assert.True(Field<UILabel>(panel, "mLabelAllRewardsReseived").gameObject.activeSelf);

                // Parses 100 game_balance and 5 food through the game's rewards helper into a list
                // of two rewards, kept in the JSON's order.
                panel.SetRewards(Locator.Container.Use<Assets.Scripts.Rewards.IRewardsHelper>().ParseRewards(
                    Helper.JSON.ToValue("{game_balance:100, food:5}"), null).GetAllRewards().ToList());
                Assert.False(Field<UILabel>(panel, "mLabelAllRewardsReseived").gameObject.activeSelf);
                Assets.Scripts.Rewards.DLFRewardItem[] items = panel.GetComponentsInChildren<Assets.Scripts.Rewards.DLFRewardItem>();
                Assert.Equal(new[] { "100", "5" }, items.Select(item => Field<UILabel>(item, "mCountLabel").text));
                // Two rewards land on pivots 80 to each side of the centre, at -80 and 80.
                Assert.Equal(new[] { new Vector3(-80, 0, 0), new Vector3(80, 0, 0) }, items.Select(item => item.transform.localPosition));
            }
        }
            /// <summary>
            /// A training center (item 1) in state 2 with a running timer, and one dragon (item 5)
            /// in state 3. NOW is a marker replaced with the current time before parsing.
            /// </summary>
            private const string TrainingCenter = "map:{last_item_id:6, item_type_index:{dlf_training_center_1:{'1':true}, dragon_fire:{'5':true}}, archipelagos:{archipelago_1:{'1':true}}, "
            + "items:{'1':{item_id:1, type_id:'dlf_training_center_1', state:{state_id:2, start_time:NOW, duration:5400000}, rotation:0, coords:{x:10, y:12}}}, "
            + "dragons:{'5':{item_id:5, type_id:'dragon_fire', name:'A', location_id:0, feed_counter:0, state:{state_id:3}}}}";

        // Nothing in this version picks the training center's dragon: the test hands it to the launcher as the picker would,
        // then asks the skill preview's helper what the missing preview dialog would.
        [Fact]
        public void TheTrainingCenterOpensOnceItsArenaIsLoadedAndPricesItsSpeedUpAndSkillsByTheRules()
        {
            using (Boot game = new Boot())
            {
                // The timer's start is the game clock's current time cast to a whole number, so
                // the center's timer begins when the test begins.
                game.Server.Players.Single().State = JObject.Parse("{" + TrainingCenter.Replace("NOW", ((long)TimeProvider.Instance.GetTime()).ToString()) + "}");
                game.Start();
                IObjectModel center = Locator.GlobalModel.ModelsPool.GetObjects<DLFTrainingCenterMapObjectModel>().Single();
                DragonObjectModel dragon = Locator.GlobalModel.ModelsPool.GetObjects<DragonObjectModel>().Single();
                // The main camera is saved before the screen opens, because the screen deactivates
                // it and Camera.main does not return a deactivated camera.
                Camera main = Camera.main;
                new TrainingCenterScreenLauncher((DLFTrainingCenterMapObjectModel)center, Locator.Container).OnDragonSelected(dragon);
                DLFScreenTrainingCenterMediator screen = (DLFScreenTrainingCenterMediator)GUIManager.I.Screen.Current;
                Assert.Equal("A", Field<UILabel>(screen, "mDragonNameLabel").text);
                // 3/3 shows that every loading step has finished by the time the launcher returns.
                Assert.Equal("3/3", Field<UILabel>(screen, "mLoadingLabel").text);
                Assert.False(main.gameObject.activeSelf);
                // With the center's timer just started, the speed-up costs 2 when the first
                // argument is passed as null.
                Assert.Equal(2, DLFDialogTCHelper.CalculateSpeedUpCost(null, center));
                Assert.Equal(30, DLFDialogTCHelper.CalculateSkillsImprovement(dragon, 2, 3));
                // Going back returns to the main screen and turns the saved camera on again.
                screen.OnBackButtonPress();
                Assert.IsType<ScreenMainMediator>(GUIManager.I.Screen.Current);
                Assert.True(main.gameObject.activeSelf);
            }
        }

        // The launcher is kept for the next pick: the training center opened again is given its arena once it has loaded.
        [Fact]
        public void TheTrainingCenterOpenedAgainIsGivenItsArena()
        {
            using (Boot game = new Boot())
            {
                game.Server.Players.Single().State = JObject.Parse("{" + TrainingCenter.Replace("NOW", ((long)TimeProvider.Instance.GetTime()).ToString()) + "}");
                game.Start();
                DragonObjectModel dragon = Locator.GlobalModel.ModelsPool.GetObjects<DragonObjectModel>().Single();
                Camera main = Camera.main;
                TrainingCenterScreenLauncher launcher = new TrainingCenterScreenLauncher(Locator.GlobalModel.ModelsPool.GetObjects<DLFTrainingCenterMapObjectModel>().Single(), Locator.Container);
                launcher.OnDragonSelected(dragon);
                ((DLFScreenTrainingCenterMediator)GUIManager.I.Screen.Current).OnBackButtonPress();
                launcher.OnDragonSelected(dragon);
                // A hidden loading mark and a still inactive main camera show that the second
                // screen opened with its arena instead of waiting for one.
                Assert.False(Field<GameObject>(GUIManager.I.Screen.Current, "mLoadingMark").activeSelf);
                Assert.False(main.gameObject.activeSelf);
            }
        }

        // Nothing in this version fills the tournament's top list: the test gives a row its player as the carousel would.
        [Fact]
        public void ATopRowShowsOnlyTheSecondCupForSecondPlaceAndItsClickOffersAVisit()
        {
            using (GameWith(""))
            {
                DLFUsersTopSelectionListElementMediator row = GUIManager.I.CreateView<DLFUsersTopSelectionListElementMediator>();
                UserInfo user = new UserInfo { UserId = new Guilds.Models.UserId("u2"), UserName = "Second", Level = 9, Loaded = true };
                // Place 2, the user and 1500 battle points; the points are shown grouped as 1,500.
                row.SetItem(new DLFUsersTopSelectionListElementMediator.Data(2, user, 1500));
                // The fields are, in order, the first, second and third cup and the general place
                // marker; place 2 turns on only the second cup.
                Assert.Equal(new[] { false, true, false, false }, new[] { "m1PlaceGO", "m2PlaceGO", "m3PlaceGO", "mPlaceInTopGO" }.Select(f => Field<GameObject>(row, f).activeSelf));
                Assert.Equal("Second", Field<UILabel>(row, "mName").text);
                Assert.Equal("1,500", Field<UILabel>(row, "mBattlePoints").text);

                // Invokes the row's click delegate directly, as a tap would, then runs a frame so
                // the drop-down can appear.
                UIEventListener.Get(row.gameObject).onClick(row.gameObject);
                EngineLoop.RunFrame();
                DropDownButtonMediator dropDown = (DropDownButtonMediator)Object.FindObjectOfType(typeof(DropDownButtonMediator));
                // The drop-down built for a top row holds exactly one button, inactive ones
                // included.
                Assert.Single(dropDown.GetComponentsInChildren<ColoredButton>(true));
            }
        }

        // Nothing in this version builds a dragon's info panel: the test sets up its widgets as the panel would.
        [Fact]
        public void ADragonsInfoShowsItsSkillDamageItsRankFromItsVictoriesAndAnOrangeBarAt40Percent()
        {
            using (Boot game = new Boot())
            {
                // One dragon with 12 victories, which the rank label turns into rank_2.
                game.Server.Players.Single().State = JObject.Parse("{map:{dragons:{'5':{item_id:5, type_id:'dragon_fire', name:'A', location_id:0, feed_counter:0, victory_count:12, state:{state_id:3}}}}}");
                game.Start();
                DragonObjectModel dragon = Locator.GlobalModel.ModelsPool.GetObjects<DragonObjectModel>().Single();
                GameObject panel = (GameObject)Object.Instantiate(Resources.Load("DLFDragonInfo"));
                DLFDragonInfoListSkillsElementMediator skill = GUIManager.I.CreateView<DLFDragonInfoListSkillsElementMediator>(panel);
                skill.Init(1, dragon);
                Assert.Equal("30", Field<UILabel>(skill, "mSkillDamage").text);
                // Assert.Throws requires exactly System.Exception, so an unknown skill index such
                // as 99 must fail with that type and not a subclass.
                Assert.Throws<System.Exception>(() => skill.Init(99, dragon));
                DragonRankLabel rank = panel.GetComponent<DLFDragonInfo>().draconRank;
                rank.Setup(dragon);
                Assert.Equal("rank_2", rank.GetComponent<UISprite>().spriteName);

                // The slider is added to the panel directly; at 0.4 its foreground uses the orange
                // sprite.
                DLFCompositeColorSlider hp = panel.AddComponent<DLFCompositeColorSlider>();
                hp.SetValue(0.4f);
                Assert.Equal("progress_bar_orange_for_fight", Field<UISprite>(hp, "mForegroundSprite").spriteName);
            }
        }

        // Nothing in this version opens the team dialog: the test shows it over the league map as its caller would.
        // Team A, B, C; B and A taken off, D picked: D takes the first free slot, C keeps its own.
        [Fact]
        public void ATeamDragonKeepsItsSlotAndANewOneTakesTheFirstFreeSlot()
        {
            using (Boot game = new Boot())
            {
                // The team holds dragons 5, 6 and 7 in that order, and dragon 8 is free. All four
                // are built from one template and named D5 to D8.
                game.Server.Players.Single().State = JObject.Parse("{player:{battle_team:[5, 6, 7]}, map:{dragons:{" + string.Join(", ", new[] { 5, 6, 7, 8 }.Select(id =>
                    "'" + id + "':{item_id:" + id + ", type_id:'dragon_fire', name:'D" + id + "', location_id:0, feed_counter:8, state:{state_id:3}}")) + "}}}");
                game.Start();
                Locator.Container.Use<IScreenMapServices>().ShowLeague();
                DLFDialogSelectDragonsTeamMediator dialog = GUIManager.I.ShowDialog<DLFDialogSelectDragonsTeamMediator>();
                System.Collections.Generic.List<DLFDragonsTeamDragonSelectSlot> slots = Field<System.Collections.Generic.List<DLFDragonsTeamDragonSelectSlot>>(dialog, "mSelectedDragonsSlot");
                Assert.Equal(3, slots.Count);
                // Initialize builds the list rows; rows without data are skipped when looking up a
                // dragon below.
                dialog.Initialize();
                foreach (int id in new[] { 6, 5, 8 })
                    EventDelegate.Execute(Field<UIButton>(dialog.GetComponentsInChildren<DragonSelectionListElementMediator>(true).Single(r => r.Data != null && r.Data.Id == id), "mButton").onClick);
                // 8 takes slot 0, the first free one, 7 stays in slot 2, and slot 1, left by 6,
                // stays empty.
                Assert.Equal(new int?[] { 8, null, 7 }, slots.Select(slot => slot.mDragon == null ? (int?)null : slot.mDragon.Id));
            }
        }
    }
}
