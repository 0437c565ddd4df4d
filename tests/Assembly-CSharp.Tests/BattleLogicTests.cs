/*
 * Drives the shared battle logic directly with the DLF commands. StartedBattle builds a Logic from
 * a small set of definitions and a world whose battle team holds dragons 5 and 6. It then updates
 * the league and starts a custom battle. Each test sends DLFTurnAction commands through Turn and
 * reads the resulting state back with Logic.Read. Every Execute result is checked for a null error
 * field, so a refused command fails the test at the step that sent it.
 */
using haxe.lang;
using haxe.root;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>The league battle rules as the shared logic runs the DLF commands the battle views send.</summary>
    [Collection("SharedLogic")]
    public class BattleLogicTests
    {
        /// <summary>
        /// Only what these battles read is defined. There is one fire skill, 1 (damage 30, cooldown
        /// 1), and one super skill, 7, that costs 5 real balance. Battle dragons start from a base
        /// hp of 50.
        /// </summary>
        private const string Defs = "{map_items:{dragon_fire:{element_types:1, rarity:'common'}}, common_data:{dragons:{feeds_per_level:4}}, "
            + "dlf:{dlf_common:{base_hp:50, custom_battle_reward:{game_balance:10}}, skills:{'1':{skill_id:1, element_type:1, damage:30, cooldown:1}}, "
            + "super_skills:{'7':{skill_id:7, damage:100, cost_real_balance:5}}}}";

        private static Logic StartedBattle()
        {
            Logic logic = new Logic(Defs, "{map:{dragons:{'5':{type_id:'dragon_fire', feed_counter:8}, '6':{type_id:'dragon_fire', feed_counter:8}}}, player:{battle_team:[5, 6], real_balance:3}}");
            Assert.Null(Reflect.field(logic.Execute("DLFUpdateLeague", "{time:1000, sell_resources:false}"), "error"));
            Assert.Null(Reflect.field(logic.Execute("DLFStartBattle", "{time:1000, battle_type:'custom_battle', field_type:'air', enemy_ids:['league_1_0']}"), "error"));
            return logic;
        }

        /// <summary>
        /// command_state picks the kind of turn as these tests use it: 1 with a new dragon id, 2
        /// and 4 with a skill, and 3 with a super skill. Whichever of skill and dragon the turn
        /// does not use is sent as an empty string.
        /// </summary>
        private static object Turn(Logic logic, int state, string skill, string dragon)
        {
            return logic.Execute("DLFTurnAction", "{time:1000, battle_type:'custom_battle', command_state:" + state + ", skill_id:'" + skill + "', new_dragonId:'" + dragon + "'}");
        }

        [Fact]
        public void BattleStartsAgainstTheLeagueEnemy()
        {
            StartedBattle();
            Logic.AssertJson("'e0'", Logic.Read("player.battle.cur_enemy_dragon"));
            Array<object> log = (Array<object>)Logic.Read("player.battle.log");
            Assert.Equal("LOGINFO_INIT_BATTLE", Runtime.toString(((Array<object>)log[0])[0]));
        }

        [Fact]
        public void SkillTurnHurtsTheEnemyAndDragonChangeIsLogged()
        {
            Logic logic = StartedBattle();
            double before = Runtime.toDouble(Logic.Read("player.battle.dragons.e0.cur_hp"));
            Assert.Null(Reflect.field(Turn(logic, 2, "1", ""), "error"));
            Assert.True(Runtime.toDouble(Logic.Read("player.battle.dragons.e0.cur_hp")) < before);
            Assert.Null(Reflect.field(Turn(logic, 1, "", "p6"), "error"));
            Logic.AssertJson("'p6'", Logic.Read("player.battle.cur_player_dragon"));
        }

        [Fact]
        public void SuperSkillIsRefusedWithoutEnoughRealBalance()
        {
            Logic logic = StartedBattle();
            // The world holds 3 real balance and skill 7 costs 5, so the turn comes back with a
            // not_enough_resources error instead of being played.
            Error error = (Error)Reflect.field(Turn(logic, 3, "7", ""), "error");
            Assert.Equal("not_enough_resources", error.error_code);
        }

        [Fact]
        public void BattleEndsWithAWinnerAndEndEntry()
        {
            Logic logic = StartedBattle();
            // The battle gets at most 40 turns to produce a winner. Command states 2 and 4
            // alternate, both with skill 1.
            for (int i = 0; i < 40 && Logic.Read("player.battle.winner") == null; i++)
            {
                // When p5 is still the active dragon but its hp has reached 0, the next turn swaps
                // in p6 instead of using a skill.
                bool dead = Runtime.toDouble(Logic.Read("player.battle.dragons.p5.cur_hp")) <= 0 && Runtime.toString(Logic.Read("player.battle.cur_player_dragon")) == "p5";
                Assert.Null(Reflect.field(dead ? Turn(logic, 1, "", "p6") : Turn(logic, i % 2 == 0 ? 2 : 4, "1", ""), "error"));
            }
            Assert.NotNull(Logic.Read("player.battle.winner"));
            Array<object> log = (Array<object>)Logic.Read("player.battle.log");
            Assert.Equal("END_BATTLE", Runtime.toString(((Array<object>)log[log.length - 1])[0]));
        }
    }
}
