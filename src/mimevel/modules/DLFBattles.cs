// DLF battle rules: energy, the league and its enemies, and the
// turn-by-turn battle at player.battle, whose log the client's DLFBattlePlayer replays.
using haxe.lang;
using haxe.root;

namespace mimevel.modules
{
	/// <summary>
	/// Energy, league and battle state all live in globals.context.storage under player.* paths.
	/// Every public method reads that state, changes it, and writes it back, so no state is held
	/// between calls. Lookups go through the null-tolerant helpers below.
	/// </summary>
	public class DLFBattles : HxObject
	{
		/// <summary>
		/// The battle record lives at this path. Once "winner" is set the battle counts as over:
		/// Battle() refuses it, and StartBattle may overwrite it.
		/// </summary>
		public const string BATTLE = "player.battle";
		/// <summary>
		/// Holds {stage, enemies}. Enemy ids follow the pattern league_&lt;stage&gt;_&lt;index&gt;,
		/// and each enemy carries a "beaten" flag.
		/// </summary>
		public const string LEAGUE = "player.league";

		/// <summary>
		/// A missing object gives null instead of throwing, so chains like F(F(x, a), b) yield null
		/// when any step is missing.
		/// </summary>
		private static object F(object o, string name) { return o == null ? null : Reflect.field(o, name); }
		/// <summary>
		/// A missing object or field gives the default. For example, N(null, "level", 1) is 1.
		/// </summary>
		private static double N(object o, string name, double def) { object v = F(o, name); return v == null ? def : Runtime.toDouble(v); }
		/// <summary>
		/// Doubles are passed through Player.number before storing. Other values are stored
		/// unchanged.
		/// </summary>
		private static void S(object o, string name, object v) { Reflect.setField(o, name, v is double ? Player.number((double)v) : v); }
		/// <summary>
		/// The path is split on ".", so a definition key that itself contains a dot cannot be
		/// reached.
		/// </summary>
		private static object Def(string path) { return globals.context.defs.searchProperty(StringExt.split(path, ".")); }
		/// <summary>
		/// Falls back to def when the dlf.dlf_common entry is missing.
		/// </summary>
		private static double Common(string name, double def) { object v = Def("dlf.dlf_common." + name); return v == null ? def : Runtime.toDouble(v); }
		/// <summary>
		/// Returns an empty array for null, so loops over a missing map run zero times.
		/// </summary>
		private static Array<object> Keys(object o) { return o == null ? new Array<object>() : _DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(o); }
		private static object Obj() { return core.DataStorage.record(new object[0]); }
		/// <summary>
		/// Always throws. Callers rely on it never returning, so code after a failed check is not
		/// reached.
		/// </summary>
		public static void Fail(string code, string message) { throw HaxeException.wrap(new Error(message, code)); }

		// ---------- Energy: player.energy grows by one every dlf_common.energy_restore_time seconds up to player.max_energy.
		public static void UpdateEnergy()
		{
			core.DataStorage st = globals.context.storage;
			double now = globals.context.execution_time;
			double max = Player.amountAt("player.max_energy");
			// On the first call no max is stored. Both max and energy are then set from
			// dlf_common.max_energy (default 10), so a new player starts full.
			if (!st.has_property("player.max_energy"))
			{
				max = Common("max_energy", 10);
				st.set_property("player.max_energy", Player.number(max));
				st.set_property("player.energy", Player.number(max));
			}
			double energy = Player.amountAt("player.energy");
			// With no earlier timestamp, last equals now, so the first call grants nothing.
			double last = st.has_property("player.last_energy_update_time") ? Player.amountAt("player.last_energy_update_time") : now;
			// The logic's time is in milliseconds.
			double step = Common("energy_restore_time", 600) * 1000;
			// While full, the clock is pinned to now, so time spent at max never banks
			// regeneration.
			if (energy >= max)
				last = now;
			else
			{
				// For example, with a step of 600000 ms and 1500000 ms elapsed, gained is 2.
				// Energy of 3 out of 10 becomes 5, and last advances by 1200000, keeping the
				// 300000 ms remainder toward the next point.
				double gained = System.Math.Floor((now - last) / step);
				if (gained > 0)
				{
					energy = System.Math.Min(max, energy + gained);
					// Reaching max drops the leftover remainder.
					last = energy >= max ? now : last + gained * step;
					st.set_property("player.energy", Player.number(energy));
				}
			}
			// Written on every call, even when nothing was gained.
			st.set_property("player.last_energy_update_time", Player.number(last));
		}

		/// <summary>
		/// Maps a battle type to its energy price. custom_battle is priced with
		/// league_battle_energy_cost, and any unknown type costs 0.
		/// </summary>
		public static double BattleEnergyCost(string battleType)
		{
			if (battleType == "custom_battle") return Common("league_battle_energy_cost", 1);
			if (battleType == "tournament_battle_simple") return Common("normal_attack_energy_cost", 1);
			if (battleType == "tournament_battle_forced") return Common("power_attack_energy_cost", 2);
			return 0;
		}

		// ---------- League: a stage of enemies (league members) with teams of three; beating them all finishes it.
		public static bool LeagueFinished(object league)
		{
			object enemies = F(league, "enemies");
			Array<object> ids = Keys(enemies);
			for (int i = 0; i < ids.length; i++)
				if (!Runtime.toBool(F(F(enemies, Runtime.toString(ids[i])), "beaten")))
					return false;
			return true;
		}

		public static void UpdateLeague(bool sellResources)
		{
			UpdateEnergy();
			core.DataStorage st = globals.context.storage;
			object league = st.getProperty(LEAGUE, true);
			// An unfinished league is resent as is. A finished one is paid out, and the next stage
			// is generated.
			if (league != null && F(league, "enemies") != null && !LeagueFinished(league))
			{
				// An unfinished league is sent back as it is: the arena's loading waits for its update.
				st.set_property(LEAGUE, league);
				return;
			}
			// Stage 1 applies when there is no league or its enemies are missing.
			int stage = 1;
			if (league != null && F(league, "enemies") != null)
			{
				// A missing stage reads as 0, so the next stage is 1.
				stage = (int)N(league, "stage", 0) + 1;
				object reward = CopyObject.copyObject<object>(Def("dlf.dlf_common.league_reward"));
				// Selling adds up every resource amount and converts the sum at one price. For
				// example, {a:3, b:2} at resource_sell_price 5 adds 25 to game_balance.
				if (reward != null && sellResources && F(reward, "resources") != null)
				{
					double sold = 0;
					Array<object> names = Keys(F(reward, "resources"));
					for (int i = 0; i < names.length; i++)
						sold += N(F(reward, "resources"), Runtime.toString(names[i]), 0);
					Reflect.deleteField(reward, "resources");
					S(reward, "game_balance", N(reward, "game_balance", 0) + sold * Common("resource_sell_price", 1));
				}
				// The league reward is paid here, when the next stage is built, not at the moment
				// the last enemy is beaten.
				globals.context.player.change_resource_balance(reward, true, null, null, default(Null<bool>));
			}
			else if (league == null)
				league = Obj();
			Array<object> dragonTypes = DragonTypes();
			object enemies = Obj();
			int count = (int)Common("league_enemies_count", 5);
			for (int i = 0; i < count; i++)
			{
				Array<object> team = new Array<object>();
				// Up to three dragons per enemy, with each type picked by (stage + i + j) modulo
				// the number of types. For example, with 4 types, stage 2 and enemy 1, the indices
				// are 3, 0 and 1. With no types the team stays empty.
				for (int j = 0; j < 3 && dragonTypes.length > 0; j++)
					team.push(core.DataStorage.record(new object[] { "type_id", dragonTypes[(stage + i + j) % dragonTypes.length], "level", (double)(stage + i) }));
				// For example, stage 2 and index 1 give "league_2_1".
				string id = "league_" + stage + "_" + i;
				S(enemies, id, core.DataStorage.record(new object[] { "id", id, "name", "dlf_enemy_name_" + i, "level", (double)(stage + i), "team", team, "beaten", false }));
			}
			S(league, "stage", (double)stage);
			S(league, "enemies", enemies);
			st.set_property(LEAGUE, league);
			st.set_event("league_updated", league);
		}

		/// <summary>
		/// Every map_items entry that has element_types counts as a dragon type. The order follows
		/// Keys, so the generated teams are deterministic.
		/// </summary>
		private static Array<object> DragonTypes()
		{
			Array<object> result = new Array<object>();
			object items = Def("map_items");
			Array<object> ids = Keys(items);
			for (int i = 0; i < ids.length; i++)
				if (F(F(items, Runtime.toString(ids[i])), "element_types") != null)
					result.push(ids[i]);
			return result;
		}

		// ---------- Battle dragons: hp from dlf_common.base_hp, the level and dragon_hp_modifiers_defs; skills of the dragon's elements.
		private static double HpModifier(int level)
		{
			object table = Def("dlf.dragon_hp_modifiers_defs");
			Array<object> ids = Keys(table);
			for (int i = 0; i < ids.length; i++)
			{
				object band = F(table, Runtime.toString(ids[i]));
				if (level >= N(band, "min_level", 0) && level <= N(band, "max_level", 0))
					return N(band, "modifier", 1);
			}
			return 1;
		}

		public static object BattleDragon(string id, string typeId, int level, object selectedSkills, object armor, string team, double victories)
		{
			object def = Def("map_items." + typeId);
			// element_types is a bitmask, and skills match it bitwise below.
			int elements = (int)N(def, "element_types", 0);
			// For example, base_hp 100, level 5 and modifier 1.2 give an hp of 600.
			double hp = System.Math.Round(Common("base_hp", 100) * level * HpModifier(level));
			object skills = Obj();
			object skillDefs = Def("dlf.skills");
			// Given selected skills are taken as they are and skip the element and level filters.
			// Without them, every skill definition is a candidate.
			Array<object> ids = selectedSkills != null ? (Array<object>)selectedSkills : Keys(skillDefs);
			// Stops once skills_in_battle skills (default 4) are kept. The count is taken again on
			// each pass.
			for (int i = 0; i < ids.length && Keys(skills).length < Common("skills_in_battle", 4); i++)
			{
				string skillId = Runtime.toString(ids[i]);
				object skill = F(skillDefs, skillId);
				// Operator precedence makes this skill != null && (selected || (shares an element
				// bit && skill_level <= level)). Ids missing from dlf.skills are dropped even when
				// selected.
				if (skill != null && (selectedSkills != null || ((int)N(skill, "element_type", 0) & elements) != 0 && N(skill, "skill_level", 1) <= level))
					S(skills, skillId, core.DataStorage.record(new object[] { "skill_id", skillId, "coolDown", 0.0 }));
			}
			// The victory count becomes "rang", and killed_dragons starts at 0.
			return core.DataStorage.record(new object[] { "id", id, "dragon_definition_id", typeId, "name", F(def, "name"), "level", (double)level,
				"max_hp", hp, "cur_hp", hp, "rang", victories, "killed_dragons", 0.0, "team", team, "element_types", (double)elements, "rarity", F(def, "rarity"),
				"selected_skill_ids", skills, "armor", armor });
		}

		/// <summary>skill damage x (1 + (level - 1) x damage_per_level) x the rarity's modifier_damage x the element coefficient against the target.</summary>
		public static double Damage(object skill, object attacker, object target)
		{
			// Rounding happens only once, at the end. For example, damage 10, level 3 and
			// damage_per_level 0.1 give 12. A rarity modifier of 1.5 makes that 18, and a
			// coefficient of 2 gives 36.
			return System.Math.Round(BaseDamage(skill, attacker) * ElementCoef(skill, target));
		}

		/// <summary>The skill's element against the target's first element (dlf.elements_interaction), 1 when not listed.</summary>
		private static double ElementCoef(object skill, object target)
		{
			int targetElements = (int)N(target, "element_types", 0);
			int element = 1;
			// Finds the lowest set bit of the target's mask, so mask 6 gives 2. For mask 0 the
			// loop never runs and element stays 1.
			while (element <= targetElements && (targetElements & element) == 0)
				element <<= 1;
			return N(F(F(Def("dlf.elements_interaction"), Runtime.toString(N(skill, "element_type", 0))), "elements"), element.ToString(), 1);
		}

		/// <summary>
		/// Defaults are damage 10, level 1 and damage_per_level 0.1. A missing rarity entry gives a
		/// modifier of 1. The result is left unrounded for the callers to round.
		/// </summary>
		private static double BaseDamage(object skill, object attacker)
		{
			double damage = N(skill, "damage", 10) * (1 + (N(attacker, "level", 1) - 1) * Common("damage_per_level", 0.1));
			object rarity = F(attacker, "rarity");
			if (rarity != null)
				damage *= N(F(Def("dlf.rare_power_defs"), Runtime.toString(rarity)), "modifier_damage", 1);
			return damage;
		}

		/// <summary>The damage a dragon of the type and level does with the skill before any target's element (what its views show).</summary>
		public static double SkillDamage(string skillId, string dragonTypeId, int level)
		{
			object attacker = core.DataStorage.record(new object[] { "level", (double)level, "rarity", F(Def("map_items." + dragonTypeId), "rarity") });
			return System.Math.Round(BaseDamage(Def("dlf.skills." + skillId), attacker));
		}

		// ---------- The battle
		public static object Battle(string battleType)
		{
			object battle = globals.context.storage.getProperty(BATTLE, true);
			if (battle == null || F(battle, "winner") != null)
				Fail("battle_not_found", "No battle in progress");
			if (battleType != null && battleType != Runtime.toString(F(battle, "battle_type")))
				Fail("wrong_battle_type", "The battle in progress is " + F(battle, "battle_type"));
			return battle;
		}

		/// <summary>
		/// Each entry is [key, record], where the record is built from alternating name and value
		/// arguments. The appended order is the order of events in the log.
		/// </summary>
		private static void Log(object battle, string key, params object[] data)
		{
			((Array<object>)F(battle, "log")).push(new Array<object>(new object[] { key, core.DataStorage.record(data) }));
		}

		public static void StartBattle(string battleType, string fieldType, string enemyId)
		{
			core.DataStorage st = globals.context.storage;
			object old = st.getProperty(BATTLE, false);
			// A finished battle (winner set) may be replaced.
			if (old != null && F(old, "winner") == null)
				Fail("battle_already_started", "A battle is in progress");
			object enemy = F(F(st.getProperty(LEAGUE, false), "enemies"), enemyId);
			// custom_battle refuses an enemy that is already beaten. Other types may fight it
			// again.
			if (enemy == null || battleType == "custom_battle" && Runtime.toBool(F(enemy, "beaten")))
				Fail("enemy_not_found", "No enemy " + enemyId + " to fight");
			Array<object> team = (Array<object>)st.getProperty("player.battle_team", false);
			if (team == null || team.length == 0)
				Fail("battle_team_empty", "No battle team");
			// Regeneration is applied before the cost check, so energy earned since the last
			// update counts.
			UpdateEnergy();
			double cost = BattleEnergyCost(battleType);
			if (Player.amountAt("player.energy") < cost)
				Fail("not_enough_energy", "Energy is not enough");
			Player.addAt("player.energy", -cost, false);

			object dragons = Obj();
			object battle = core.DataStorage.record(new object[] { "battle_type", battleType, "field_type", fieldType, "enemy_id", enemyId,
				"enemy_name", F(enemy, "name"), "dragons", dragons, "super_skills_cooldown", Obj(), "log", new Array<object>(), "turn", "player" });
			for (int i = 0; i < team.length; i++)
			{
				// Team entries are map item ids, so item 17 becomes battle dragon "p17". Enemy
				// dragons are "e0", "e1" and so on.
				int itemId = Runtime.toInt(team[i]);
				object dragon = globals.context.map.dragons.getDragon(itemId);
				int level = globals.context.map.dragons.get_level(dragon);
				if (level < Common("dragon_level_for_battle_require", 1))
					Fail("dragon_level_too_low", "Dragon " + itemId + " is below the battle level");
				string id = "p" + itemId;
				S(dragons, id, BattleDragon(id, Runtime.toString(F(dragon, "type_id")), level, F(dragon, "selected_skills"), F(dragon, "armor"), "player", N(dragon, "victory_count", 0)));
				// The first team member leads.
				if (i == 0) S(battle, "cur_player_dragon", id);
			}
			Array<object> enemyTeam = (Array<object>)F(enemy, "team");
			for (int i = 0; i < enemyTeam.length; i++)
			{
				object dragon = enemyTeam[i];
				string id = "e" + i;
				S(dragons, id, BattleDragon(id, Runtime.toString(F(dragon, "type_id")), (int)N(dragon, "level", 1), F(dragon, "selected_skills"), F(dragon, "armor"), "enemy", 0));
				if (i == 0) S(battle, "cur_enemy_dragon", id);
			}
			// The battle opens with the player's lead, matching "turn": "player".
			Log(battle, "LOGINFO_INIT_BATTLE", "enemy_id", enemyId);
			Log(battle, "LOGINFO_YOUR_LEAD");
			st.set_property(BATTLE, battle);
		}

		/// <summary>command_state 1 changes the dragon, 2 uses a skill, 3 a super skill (paid in real_balance), 4 skips; then the enemy answers.</summary>
		public static void TurnAction(string battleType, int state, string skillId, string newDragonId)
		{
			object battle = Battle(battleType);
			if (Runtime.toString(F(battle, "turn")) != "player")
				Fail("not_player_turn", "It is not the player's turn");
			object dragons = F(battle, "dragons");
			string cur = Runtime.toString(F(battle, "cur_player_dragon"));
			object dragon = F(dragons, cur);
			// Taken before the action, because a switch away from a dead dragon is handled
			// differently.
			bool curDead = N(dragon, "cur_hp", 0) <= 0;
			if (state == 1)
			{
				object next = F(dragons, newDragonId);
				if (next == null || Runtime.toString(F(next, "team")) != "player" || newDragonId == cur || N(next, "cur_hp", 0) <= 0)
					Fail("wrong_dragon", "Cannot change to dragon " + newDragonId);
				S(battle, "cur_player_dragon", newDragonId);
				Log(battle, "CHANGE_DRAGON", "team", "player", "old_dragon_id", cur, "new_dragon_id", newDragonId);
				Log(battle, "LOGINFO_PLAYER_CHANGE_DRAGON", "dragon_id", newDragonId);
				// Replacing a dead dragon does not use the turn: no EndTurn and no enemy answer.
				// Switching from a living dragon does use it.
				if (curDead)
				{
					Log(battle, "LOGINFO_YOUR_LEAD");
					globals.context.storage.set_property(BATTLE, battle);
					return;
				}
			}
			else if (state == 2 || state == 3)
			{
				if (curDead)
					Fail("dragon_dead", "The current dragon is dead");
				// Regular cooldowns sit on the dragon's selected_skill_ids. Super skill cooldowns
				// sit on the battle and are shared by the whole team.
				object cooldowns = state == 2 ? F(dragon, "selected_skill_ids") : F(battle, "super_skills_cooldown");
				object skill = Def((state == 2 ? "dlf.skills." : "dlf.super_skills.") + skillId);
				// A super skill needs only a definition. A regular skill must also be among the
				// dragon's selected skills.
				if (skill == null || state == 2 && F(cooldowns, skillId) == null)
					Fail("skill_not_found", "No skill " + skillId);
				// A missing cooldown entry reads as 0, which means ready.
				if (N(F(cooldowns, skillId), "coolDown", 0) > 0)
					Fail("skill_cooldown", "Skill " + skillId + " is cooling down");
				if (state == 3)
				{
					globals.context.player.change_resource_balance(core.DataStorage.record(new object[] { "real_balance", N(skill, "cost_real_balance", 0) }), false, null, null, default(Null<bool>));
					Log(battle, "LOGINFO_PLAYER_CAST_SUPERSKILL", "dragon_id", cur, "skill_id", skillId);
				}
				Attack(battle, dragon, F(dragons, Runtime.toString(F(battle, "cur_enemy_dragon"))), skillId, skill);
				// The value is set to cooldown + 1 because this turn's EndTurn counts it down at
				// once. For example, cooldown 2 becomes 3, then 2, so the skill stays blocked for
				// the next two player turns.
				S(cooldowns, skillId, core.DataStorage.record(new object[] { "skill_id", skillId, "coolDown", N(skill, "cooldown", 0) + 1 }));
			}
			else if (state != 4)
				Fail("wrong_command_state", "Unknown command_state " + state);
			EndTurn(battle, "player");
			if (F(battle, "winner") == null)
				EnemyTurn(battle);
			// Storage is written once, after both sides have acted.
			globals.context.storage.set_property(BATTLE, battle);
		}

		private static void Attack(object battle, object attacker, object target, string skillId, object skill)
		{
			double damage = Damage(skill, attacker, target);
			double oldHp = N(target, "cur_hp", 0);
			// hp is clamped at 0, and the logged damage is the full amount, not the hp actually
			// lost.
			double hp = System.Math.Max(0, oldHp - damage);
			S(target, "cur_hp", hp);
			Log(battle, "LOGINFO_DRAGON_ATTACK", "dragon_id", F(attacker, "id"), "skill_id", skillId);
			Log(battle, "ACTION", "attacker_id", F(attacker, "id"), "target_id", F(target, "id"), "skill_id", skillId, "damage", damage, "target_old_hp", oldHp, "target_hp", hp, "element_coef", ElementCoef(skill, target));
			Log(battle, "LOGINFO_SPELL_ATTACK", "dragon_id", F(target, "id"), "damage", damage);
			// A kill is credited to the attacker.
			if (hp <= 0)
				S(attacker, "killed_dragons", N(attacker, "killed_dragons", 0) + 1);
		}

		/// <summary>Counts down the side's cooldowns; a side with no dragon alive loses, a dead enemy dragon is replaced by the next alive one.</summary>
		private static void EndTurn(object battle, string side)
		{
			object dragons = F(battle, "dragons");
			Array<object> ids = Keys(dragons);
			string nextEnemy = null;
			bool playerAlive = false, enemyAlive = false;
			for (int i = 0; i < ids.length; i++)
			{
				object d = F(dragons, Runtime.toString(ids[i]));
				// nextEnemy is the first living enemy in key order.
				bool alive = N(d, "cur_hp", 0) > 0;
				if (Runtime.toString(F(d, "team")) == "player") playerAlive |= alive;
				else if (alive) { enemyAlive = true; if (nextEnemy == null) nextEnemy = Runtime.toString(ids[i]); }
				// Only the side that just acted has its cooldowns counted down.
				if (Runtime.toString(F(d, "team")) == side)
					CoolDown(F(d, "selected_skill_ids"));
			}
			if (side == "player")
				CoolDown(F(battle, "super_skills_cooldown"));
			// When the player has no living dragon, the enemy wins, even if the enemy side is also
			// wiped out.
			if (!playerAlive || !enemyAlive)
			{
				Finish(battle, playerAlive ? "player" : "enemy");
				return;
			}
			string curEnemy = Runtime.toString(F(battle, "cur_enemy_dragon"));
			// Only a dead enemy dragon is replaced automatically. A dead player dragon stays
			// current until the player changes it.
			if (N(F(dragons, curEnemy), "cur_hp", 0) <= 0)
			{
				S(battle, "cur_enemy_dragon", nextEnemy);
				Log(battle, "CHANGE_DRAGON", "team", "enemy", "old_dragon_id", curEnemy, "new_dragon_id", nextEnemy);
				Log(battle, "LOGINFO_ENEMY_CHANGE_DRAGON", "dragon_id", nextEnemy);
			}
		}

		/// <summary>
		/// Positive cooldowns drop by one and never go below 0.
		/// </summary>
		private static void CoolDown(object cooldowns)
		{
			Array<object> ids = Keys(cooldowns);
			for (int i = 0; i < ids.length; i++)
			{
				object c = F(cooldowns, Runtime.toString(ids[i]));
				if (N(c, "coolDown", 0) > 0)
					S(c, "coolDown", N(c, "coolDown", 0) - 1);
			}
		}

		/// <summary>The enemy's dragon uses its ready skill that does the most damage (or skips).</summary>
		private static void EnemyTurn(object battle)
		{
			S(battle, "turn", "enemy");
			Log(battle, "LOGINFO_ENEMY_LEAD");
			object dragons = F(battle, "dragons");
			object dragon = F(dragons, Runtime.toString(F(battle, "cur_enemy_dragon")));
			object target = F(dragons, Runtime.toString(F(battle, "cur_player_dragon")));
			object skills = F(dragon, "selected_skill_ids");
			Array<object> ids = Keys(skills);
			string best = null;
			double bestDamage = -1;
			for (int i = 0; i < ids.length; i++)
			{
				string id = Runtime.toString(ids[i]);
				double d = Damage(Def("dlf.skills." + id), dragon, target);
				// Only skills with a coolDown of exactly 0 count. On a tie, the first skill in key
				// order is kept.
				if (N(F(skills, id), "coolDown", 0) == 0 && d > bestDamage) { best = id; bestDamage = d; }
			}
			// No attack is made on a dead player dragon, but the enemy's turn still ends.
			if (best != null && N(target, "cur_hp", 0) > 0)
			{
				object skill = Def("dlf.skills." + best);
				Attack(battle, dragon, target, best, skill);
				// Set to cooldown + 1 for the same reason as in TurnAction: EndTurn for the enemy
				// counts it down at once.
				S(skills, best, core.DataStorage.record(new object[] { "skill_id", best, "coolDown", N(skill, "cooldown", 0) + 1 }));
			}
			EndTurn(battle, "enemy");
			// Finish has already set turn to "none", so the player's lead is not restored.
			if (F(battle, "winner") != null)
				return;
			S(battle, "turn", "player");
			Log(battle, "LOGINFO_YOUR_LEAD");
		}

		/// <summary>Sets the winner; a win marks the enemy beaten, pays dlf_common.&lt;battle_type&gt;_reward and counts a victory for each team dragon.</summary>
		public static void Finish(object battle, string winner)
		{
			S(battle, "winner", winner);
			S(battle, "turn", "none");
			object reward = null;
			if (winner == "player")
			{
				string type = Runtime.toString(F(battle, "battle_type"));
				// For example, battle_type custom_battle reads
				// dlf.dlf_common.custom_battle_reward.
				reward = Def("dlf.dlf_common." + type + "_reward");
				globals.context.player.change_resource_balance(reward, true, null, null, default(Null<bool>));
				string enemyPath = LEAGUE + ".enemies." + F(battle, "enemy_id");
				// The enemy is marked beaten only if it is still in the stored league.
				if (globals.context.storage.has_property(enemyPath))
					globals.context.storage.set_property(enemyPath + ".beaten", true);
				// Victories go to the battle team as stored when the battle finishes.
				Array<object> team = (Array<object>)globals.context.storage.getProperty("player.battle_team", false);
				for (int i = 0; i < team.length; i++)
					Player.addAt(Dragons.path(Runtime.toInt(team[i])) + ".victory_count", 1, false);
			}
			// The reward is null on a loss.
			Log(battle, "END_BATTLE", "winner", winner, "reward", reward);
		}

		/// <summary>Ends the battle in progress; one that is not over yet is lost (the player left it).</summary>
		public static void EndBattle(string battleType)
		{
			// Battle() throws for a finished battle, so a battle cannot be ended twice.
			object battle = Battle(battleType);
			Finish(battle, "enemy");
			globals.context.storage.set_property(BATTLE, battle);
		}
	}
}
