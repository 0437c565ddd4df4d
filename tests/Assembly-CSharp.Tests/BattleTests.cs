/*
 * Boots a whole game against the test server and plays the battle and league features through the
 * calls and buttons the views use. GameWithTeam first replaces the server player's state with a
 * world whose battle team is dragons 5 and 6. It then initialises the shared controller again and
 * waits until the map's dragons are readable, so later steps see that team. Battles are sent
 * through DLFSharedLogicCommands and checked in the shared state; the league map and the arena are
 * driven through their screens. Each test disposes its Boot when it ends.
 */
using System.Linq;
using System.Reflection;
using haxe.lang;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static AssemblyCSharp.Tests.Boot;

namespace AssemblyCSharp.Tests
{
    /// <summary>A league battle sent from a booted game through the commands the battle views send (DLFSharedLogicCommands).</summary>
    [Collection("SharedLogic")]
    public class BattleTests
    {
        /// <summary>
        /// Both dragons are fire dragons at location 0 with feed_counter 8, and the player has 3
        /// real balance.
        /// </summary>
        private const string World = "{map:{dragons:{'5':{item_id:5, type_id:'dragon_fire', name:'A', location_id:0, feed_counter:8, state:{state_id:3}}, "
            + "'6':{item_id:6, type_id:'dragon_fire', name:'B', location_id:0, feed_counter:8, state:{state_id:3}}}}, player:{battle_team:[5, 6], real_balance:3}}";

        // The server keeps a world with a battle team; the game loads it as its init does.
        private static Boot GameWithTeam()
        {
            Boot game = new Boot();
            game.Server.Players.Single().State = JObject.Parse(World);
            ((SharedController)Locator.SharedController).Init();
            // Init completes over later frames. The loop runs engine frames until the controller
            // is initialised and map.dragons can be read, up to the limit of 300 given to
            // RunUntil.
            Assert.True(EngineLoop.RunUntil(() => Locator.SharedController.IsInitialized && Logic.Read("map.dragons") != null, 300));
            return game;
        }

        [Fact]
        public void LeagueBattleIsPlayedTurnByTurnOnlyAtHomeAndSavedOnTheServer()
        {
            using (Boot game = GameWithTeam())
            {
                // Away from home the battle views' commands are not sent.
                SocialManager.Instance.MapState = MapSocialState.FRIEND_MAP;
                // The map state is FRIEND_MAP while StartBattle is sent and is put back to
                // LOCAL_MAP before the check. player.battle staying null shows the command was
                // dropped rather than run.
                DLFSharedLogicCommands.StartBattle("custom_battle", new Guilds.Models.UserId("league_1_0"));
                SocialManager.Instance.MapState = MapSocialState.LOCAL_MAP;
                Assert.Null(Logic.Read("player.battle"));

                // The league is updated before the battle starts, in the same order the logic
                // tests use.
                DLFSharedLogicCommands.UpdateLeague();
                DLFSharedLogicCommands.StartBattle("custom_battle", new Guilds.Models.UserId("league_1_0"));
                Assert.Equal("custom_battle", Locator.GlobalModel.PlayerModel.Battles.CurrentBattle.BattleType);
                DLFSharedLogicCommands.ApplySkill(1);
                Assert.True(Runtime.toDouble(Logic.Read("player.battle.dragons.e0.cur_hp")) < 50);
                DLFSharedLogicCommands.ChangeDragon("p6");
                Assert.Equal("p6", Runtime.toString(Logic.Read("player.battle.cur_player_dragon")));
                Server.ServerPlayer player = game.Server.Players.Single();
                // The turns are also sent to the server in batches. Waiting for a batch that
                // mentions DLFTurnAction shows the battle was saved there, not only run locally.
                Assert.True(EngineLoop.RunUntil(() => player.Batches.Any(b => b.ToString().Contains("DLFTurnAction")), 600));
            }
        }

        [Fact]
        public void EnteringTheArenaStartsTheBattleSceneAndGoingBackReloadsTheMainScreen()
        {
            using (Boot game = new Boot())
            {
                // Switching to the battle scene with OPEN_LEAGUE makes the arena the battle scene
                // manager. Its league view opens only on a later frame.
                Locator.Updater.SwitchGameMode(GameScene.Battle, EventOnBattleSceneStart.OPEN_LEAGUE);
                Assert.Equal(GameScene.Battle, Locator.Updater.CurrentScene);
                DLFBattleSceneManager arena = Assert.IsType<DLFBattleSceneManager>(Locator.BattleSceneManager);
                Assert.True(EngineLoop.RunUntil(() => arena.LeagueViewManager != null, 600), "the arena's league view did not open");
                // A new player has no league yet: the arena asked for the first stage before its map opened.
                Assert.Equal(1, Locator.Player.League.Stage);
                // The first league stage offers five enemies on the league map.
                Assert.Equal(5, arena.LeagueViewManager.AvailableEnemies.Count);

                arena.ReturnToMainScene();
                Assert.Equal(GameScene.Main, Locator.Updater.CurrentScene);
                // Going back builds a new core. Waiting until Locator.Core differs from the boot's
                // core and the main screen is in front shows that the reload finished.
                Assert.True(EngineLoop.RunUntil(() => Locator.Core != game.Core && GUIManager.I.Screen.Current is ScreenMainMediator, 3600), "the main screen did not come back");
            }
        }

        [Fact]
        public void TheTeamChosenOnTheLeagueMapIsSavedAsTheBattleTeam()
        {
            using (GameWithTeam())
            {
                Locator.Container.Use<IScreenMapServices>().ShowLeague();
                Assert.IsType<DLFScreenLeagueMediator>(GUIManager.I.Screen.Current);
                DLFDialogSelectDragonsTeamMediator dialog = GUIManager.I.ShowDialog<DLFDialogSelectDragonsTeamMediator>();
                dialog.Initialize();

                // Dragon 5 is taken off the team by clicking its row; apply saves the rest.
                DragonSelectionListElementMediator row = dialog.GetComponentsInChildren<DragonSelectionListElementMediator>(true).Single(r => r.Data != null && r.Data.Id == 5);
                // The row and apply buttons are private fields read through Field. Their onClick
                // delegates are executed the way a click would run them.
                EventDelegate.Execute(Field<UIButton>(row, "mButton").onClick);
                EventDelegate.Execute(Field<UIButton>(dialog, "mApplySelectedDragonsButton").onClick);
                Assert.Equal(new[] { 6 }, Locator.GlobalModel.PlayerModel.BattleTeam);
                Assert.Null(GUIManager.I.Dialog.Find<DLFDialogSelectDragonsTeamMediator>());
            }
        }

        // No view asks for the tournament window (nothing sets a tournament OpenBattleSceneWindowType), so going
        // home from the league map at home closes the map instead of reopening the tournament.
        [Fact]
        public void TheLeagueMapKeepsTheTournamentWindowShutAndGoingHomeClosesIt()
        {
            using (GameWithTeam())
            {
                IScreenMapServices map = Locator.Container.Use<IScreenMapServices>();
                map.ShowLeague();
                Assert.IsType<DLFScreenLeagueMediator>(GUIManager.I.Screen.Current);
                // On the league map the tournament window stays inactive and the league panel is
                // shown.
                Assert.False(Field<GameObject>(map.ScreenMap, "mTournamentWindow").activeSelf);
                Assert.True(Field<GameObject>(map.ScreenMap, "mLeaguePanel").activeSelf);
                Assert.False(map.NeedShowTournamentWindow);
                map.GoHome();
                Assert.IsType<ScreenMainMediator>(GUIManager.I.Screen.Current);
                Assert.True(Locator.Container.Use<IGameStateService>().ScreenPlayerVisible);
            }
        }

    }
}
