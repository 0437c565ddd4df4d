using System.Linq;
using System.Reflection;
using Common.Models;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static AssemblyCSharp.Tests.Boot;

namespace AssemblyCSharp.Tests
{
    /// <summary>A league battle played in the arena through the battle views (DLFBattleManagerViewController, DLFBattlePlayer, the HUD).</summary>
    [Collection("SharedLogic")]
    public class BattleSceneTests
    {
        private const string World = "{map:{dragons:{'5':{item_id:5, type_id:'dragon_fire', name:'A', location_id:0, feed_counter:8, state:{state_id:3}}, "
            + "'6':{item_id:6, type_id:'dragon_fire', name:'B', location_id:0, feed_counter:8, state:{state_id:3}}}}, player:{level:1, battle_team:[5, 6], real_balance:3}}";

        // A fight enqueued on the map (as the main map would) starts when the arena has loaded; this waits for the player's first turn.
        // With none the arena shows the league map.
        private static DLFBattleManagerViewController ArenaBattle(Boot game, string battleType = "custom_battle", string player = "")
        {
            JObject world = JObject.Parse(World);
            world["player"]["tournament"] = JObject.Parse("{status:'active', config:{power_attack_modificator:1.25}}");
            ((JObject)world["player"]).Merge(JObject.Parse("{" + player + "}"));
            game.Server.Players.Single().State = world;
            ((SharedController)Locator.SharedController).Init();
            Assert.True(EngineLoop.RunUntil(() => Locator.SharedController.IsInitialized && Logic.Read("map.dragons") != null, 300));
            DLFSharedLogicCommands.UpdateLeague();
            if (battleType != null)
                Locator.Container.Use<IStartBattleProxy>().EnqueueBattle(battleType, new Guilds.Models.UserId("league_1_0"), "Enemy", null, null, false);
            Locator.Updater.SwitchGameMode(GameScene.Battle, EventOnBattleSceneStart.OPEN_LEAGUE);
            if (battleType == null)
                return LeagueMap();
            if (battleType == "tournament_battle_forced")
                return null;
            DLFBattleManagerViewController view = ((DLFBattleSceneManager)Locator.BattleSceneManager).BattleManagerView;
            Assert.True(EngineLoop.RunUntil(() => view.IsPlayerTurn, 3000), "the player's turn did not come");
            Assert.IsType<DLFScreenBattleHUDMediator>(GUIManager.I.Screen.Current);
            return view;
        }

        // The arena shows the league map and no battle starts.
        private static DLFBattleManagerViewController LeagueMap()
        {
            Assert.True(EngineLoop.RunUntil(() => GUIManager.I.Screen.Current is DLFScreenLeagueMediator, 3000), "no league map");
            EngineLoop.RunUntil(() => false, 60);
            Assert.IsType<DLFScreenLeagueMediator>(GUIManager.I.Screen.Current);
            Assert.Null(Locator.Player.Battles.CurrentBattle);
            return ((DLFBattleSceneManager)Locator.BattleSceneManager).BattleManagerView;
        }

        // Skill turns until the log's END_BATTLE opens the result screen.
        private static DLFScreenWinnerMediator PlayToResult(DLFBattleManagerViewController view)
        {
            for (int i = 0; i < 6000 && !(GUIManager.I.Screen.Current is DLFScreenWinnerMediator); i++)
            {
                if (view.IsPlayerTurn)
                    view.ApplySkill(1);
                EngineLoop.RunFrame();
            }
            return Assert.IsType<DLFScreenWinnerMediator>(GUIManager.I.Screen.Current);
        }

        // A tap on the island of the league map's first member (league_1_0), then the fight in his popup's drop-down.
        private static void FightOnTheLeagueMap()
        {
            DLFLeagueIslandMediator island = GUIManager.I.Screen.Current.Component.GetComponentsInChildren<DLFLeagueIslandMediator>().First();
            Assert.Equal("league_1_0", island.ViewModel.Enemy.Id.HybridId);
            EventDelegate.Execute(Field<UIButton>(island, "mButton").onClick);
            EngineLoop.RunFrame();
            Assert.True(GUIManager.I.Screen.Current.Component.GetComponentInChildren<DLFMemberInfoMediator>().gameObject.activeSelf);
            ColoredButton fight = ((DropDownButtonMediator)Object.FindObjectOfType(typeof(DropDownButtonMediator))).GetComponentsInChildren<ColoredButton>(true)[0];
            EventDelegate.Execute(fight.onClick);
            EngineLoop.RunFrame();
        }

        private static string[] HitTexts(DLFDragonController dragon)
        {
            return Field<HUDText>(dragon, "mHUDText").GetComponentsInChildren<UILabel>(true).Select(l => l.text).ToArray();
        }

        // The player changes dragon in the selection dialog: the chosen dragon takes the pivot and the enemy's hit shows over it
        // (fire against fire is doubled in defs dlf.elements_interaction: the "heavy" label, then the damage).
        [Fact]
        public void ADragonChosenInTheDialogTakesThePivotAndTheEnemysHitShowsOverIt()
        {
            using (Boot game = new Boot())
            {
                DLFBattleManagerViewController view = ArenaBattle(game);
                view.ChangeDragon(true);
                DLFDialogBattleDragonSelectionMediator dialog = Assert.IsType<DLFDialogBattleDragonSelectionMediator>(GUIManager.I.Dialog.Current);
                EventDelegate.Execute(dialog.GetComponentsInChildren<UIButton>(true).Where(b => b.name.StartsWith("mDragonButtonPrefab")).ElementAt(1).onClick);
                Assert.Equal("p6", Locator.Player.Battles.CurrentBattle.mCurPlayerDragon);
                Assert.True(EngineLoop.RunUntil(() => view.BattlePlayer.mDragons.ContainsKey("p6") && HitTexts(view.BattlePlayer.mDragons["p6"]).Length == 2, 600), "the change was not played");
                Assert.Equal(new[] { "dlf_heavy_skill_attack", "-60" }, HitTexts(view.BattlePlayer.mDragons["p6"]));
                Assert.False(view.BattlePlayer.mDragons.ContainsKey("p5"));
            }
        }

        // The turn's time (dlf_common turn_time + turn_time_before_timer, 25 s) runs out with the selection dialog open: the dialog
        // closes and another alive dragon is picked for the player instead of the turn being skipped.
        [Fact]
        public void TimeRunningOutInTheSelectionDialogSwitchesToAnotherAliveDragon()
        {
            using (Boot game = new Boot())
            {
                DLFBattleManagerViewController view = ArenaBattle(game);
                view.ChangeDragon(true);
                Assert.IsType<DLFDialogBattleDragonSelectionMediator>(GUIManager.I.Dialog.Current);
                Assert.True(EngineLoop.RunUntil(() => Locator.Player.Battles.CurrentBattle.mCurPlayerDragon == "p6", 1200), "the turn was skipped");
                Assert.Null(GUIManager.I.Dialog.Find<DLFDialogBattleDragonSelectionMediator>());
            }
        }

        // Skill turns until the log's END_BATTLE opens the result screen; closing it ends the battle, brings the league up to date
        // and shows its map again.
        [Fact]
        public void SkillTurnsPlayTheBattleToItsResultScreenWhoseClosingEndsTheBattle()
        {
            using (Boot game = new Boot())
            {
                DLFScreenWinnerMediator result = PlayToResult(ArenaBattle(game));
                Assert.Equal("player", Locator.Player.Battles.CurrentBattle.Winner);
                result.Close();
                Assert.Null(Locator.Player.Battles.CurrentBattle);
                Assert.True(Locator.Player.League.Enemies.Single(e => e.Id.HybridId == "league_1_0").Beaten);
                Assert.IsType<DLFScreenLeagueMediator>(GUIManager.I.Screen.Current);
            }
        }

        // The player's first hit (60), the HUD's first skill button, kills the enemy's first dragon (50 HP): the number over
        // it is the HP it lost.
        [Fact]
        public void AKillingHitShowsTheHPTheDragonHadLeft()
        {
            using (Boot game = new Boot())
            {
                DLFBattleManagerViewController view = ArenaBattle(game);
                DLFDragonController enemy = view.BattlePlayer.mDragons["e0"];
                DLFSkillItemMediator skill = Field<System.Collections.Generic.List<DLFSkillItemMediator>>(GUIManager.I.Screen.Current, "mSkillItems")[0];
                Assert.Equal(1, skill.SkillID);
                EventDelegate.Execute(skill.GetComponent<UIButton>().onClick);
                Assert.True(EngineLoop.RunUntil(() => HitTexts(enemy).Length == 2, 600), "the hit was not played");
                Assert.Equal(new[] { "dlf_heavy_skill_attack", "-50" }, HitTexts(enemy));
            }
        }

        // The battle's loading screen shows the enemy while the battle loads, and closes when the battle starts.
        [Fact]
        public void TheBattleLoadingScreenShowsTheEnemyUntilTheBattleStarts()
        {
            using (Boot game = new Boot())
            {
                ArenaBattle(game, "tournament_battle_forced");
                DLFScreenBattleLoadingMediator loading = GUIManager.I.Dialog.Find<DLFScreenBattleLoadingMediator>();
                Assert.Equal("Enemy", Field<UILabel>(loading, "mEnemyName").text);
                Assert.True(EngineLoop.RunUntil(() => GUIManager.I.Screen.Current is DLFScreenBattleHUDMediator, 3000), "no HUD");
                Assert.Null(GUIManager.I.Dialog.Find<DLFScreenBattleLoadingMediator>());
            }
        }

        // The battle cost a point of energy. The energy bar (nothing in this version places it: made as the league panel would)
        // shows the 9 left, then the time to the next point (dlf_common.energy_restore_time, 600 s by default).
        [Fact]
        public void TheEnergyBarShowsTheEnergyLeftThenTheTimeToTheNextPoint()
        {
            using (Boot game = new Boot())
            {
                ArenaBattle(game);
                DLFBattleEnergySliderMediator bar = GUIManager.I.CreateView<DLFBattleEnergySliderMediator>();
                Assert.Equal("9", Field<UILabel>(bar, "mLabel").text);
                float shown = Time.time;
                EngineLoop.RunUntil(() => Time.time > shown + 10.5f, 1000);
                Assert.Matches("^(10m|9m [0-9]+s)$", Field<UILabel>(bar, "mLabel").text);
            }
        }

        // The tournament's status tab holds the win streak timer: a streak whose period (win_streak_period) is over is lost.
        [Fact]
        public void TheWinStreakTimerEndsAStreakWhosePeriodIsOver()
        {
            using (Boot game = new Boot())
            {
                game.Server.Players.Single().State = JObject.Parse("{player:{tournament:{status:'active', win_streak:2, last_victory_time:1000, "
                    + "config:{win_streak_period:3600000, rewards:[{type:'battle_points', required_count:500, resources:{food:5}}]}}}}");
                game.Start();
                GUIManager.I.Dialog.CloseAll(true);
                Locator.Container.Use<IScreenMapServices>().ShowMapTournament();
                DLFTournamentTabElementMediator tab = Field<DLFTournamentTabElementMediator>(GUIManager.I.Dialog.Find<DLFDialogTournamentMediator>(), "mStatusTab");
                Assert.Equal("2", Field<UILabel>(tab, "mWinStreakCounterLabel").text);
                Assert.True(EngineLoop.RunUntil(() => Locator.Player.Tournament.Model.WinningStreakCount == 0, 120), "the streak was kept");
                Assert.Equal("0", Field<UILabel>(tab, "mWinStreakCounterLabel").text);
                Assert.True(Field<GameObject>(tab, "mWinStreakZeroCountPanel").activeSelf);
            }
        }

        // A super skill costing more crystals (5) than the player has (3): the not-enough dialog's yes opens the market's crystals.
        [Fact]
        public void ASuperSkillWithoutEnoughCrystalsOpensTheMarket()
        {
            using (Boot game = new Boot())
            {
                DLFBattleManagerViewController view = ArenaBattle(game);
                view.ApplySuperSkill(7);
                GUIManager.I.Dialog.Find<DialogYesNoMediator>().Confirm();
                DialogMarketMediator market = GUIManager.I.Dialog.Find<DialogMarketMediator>();
                Assert.Equal(MarketCategories.Treasures, Field<MarketCategoryData>(market, "_currentCategory").CategoryId);
                Assert.Equal(MarketCategoriesFilters.Reals, Field<MarketTabData>(market, "_currentTab").FilterId);
                Assert.Equal(3, Locator.Player.RealBalance);
                Assert.True(view.IsPlayerTurn);
            }
        }

        // Before a forced tournament attack the countdown shows its bonus: (1.25 - 1) x 100.
        [Fact]
        public void TheCountdownOfAForcedAttackShowsItsBonusPercent()
        {
            using (Boot game = new Boot())
            {
                ArenaBattle(game, "tournament_battle_forced");
                Assert.True(EngineLoop.RunUntil(() => GUIManager.I.Screen.Current is DLFScreenBattleCountDownMediator, 3000), "no countdown");
                DLFScreenBattleCountDownMediator countDown = (DLFScreenBattleCountDownMediator)GUIManager.I.Screen.Current;
                Assert.True(countDown._localizedLable.gameObject.activeSelf);
                Assert.Equal("25", countDown.ViewModel.Text);
            }
        }

        // The HUD brings the speed-up button (enabled by the server's config); holding it runs the battle at 2x.
        [Fact]
        public void HoldingTheShiftButtonRunsTheBattleAtTwiceTheSpeed()
        {
            using (Boot game = new Boot())
            {
                ArenaBattle(game);
                GameObject button = ((DLFBattleSceneManager)Locator.BattleSceneManager).GetTimeShiftingButton();
                Assert.True(button.activeSelf);
                UIButton press = Field<UIButton>(button.GetComponent<DLFShiftButton>(), "mButtonMediator");
                press.OnPress(true);
                EngineLoop.RunFrame();
                Assert.Equal(2f, Time.timeScale);
                press.OnPress(false);
                EngineLoop.RunFrame();
                Assert.Equal(1f, Time.timeScale);
            }
        }

        // A tap on a member's island on the league map opens his popup; its fight plays a battle to the result screen and back to the map.
        [Fact]
        public void AFightPickedInAMembersPopupOnTheLeagueMapIsPlayedBackToTheMap()
        {
            using (Boot game = new Boot())
            {
                DLFBattleManagerViewController view = ArenaBattle(game, null);
                FightOnTheLeagueMap();
                Assert.True(EngineLoop.RunUntil(() => view.IsPlayerTurn, 3000), "the player's turn did not come");
                PlayToResult(view).Close();
                Assert.True(Locator.Player.League.Enemies.Single(e => e.Id.HybridId == "league_1_0").Beaten);
                Assert.IsType<DLFScreenLeagueMediator>(GUIManager.I.Screen.Current);
            }
        }

        // The battle enqueued on the map is handed over once: after it, the league map's close and a second entry show the map and start nothing.
        [Fact]
        public void ASecondEntryShowsTheLeagueMapAndStartsNoFight()
        {
            using (Boot game = new Boot())
            {
                PlayToResult(ArenaBattle(game)).Close();
                EventDelegate.Execute(Field<UIButton>(GUIManager.I.Screen.Current, "mCloseButton").onClick);
                Assert.True(EngineLoop.RunUntil(() => GUIManager.I.Screen.Current is ScreenMainMediator, 600), "the map was not left");
                Locator.Updater.SwitchGameMode(GameScene.Battle, EventOnBattleSceneStart.OPEN_LEAGUE);
                LeagueMap();
            }
        }

        // A fight costs dlf_common.league_battle_energy_cost (1): with none left the player stays on the league map and the energy window
        // opens in front, with the energy.
        [Fact]
        public void AFightWithoutEnergyLeavesThePlayerOnTheLeagueMapWithTheEnergyWindow()
        {
            using (Boot game = new Boot())
            {
                ArenaBattle(game, null, "energy:0, max_energy:10, last_energy_update_time:9e15");
                FightOnTheLeagueMap();
                Assert.Equal("0/10", Field<UILabel>(Assert.IsType<DialogRestoreEnergyView>(GUIManager.I.Dialog.Current), "mEnergyLabel").text);
                LeagueMap();
                Assert.Null(GUIManager.I.Dialog.Find<DLFScreenBattleLoadingMediator>());
            }
        }
    }
}
