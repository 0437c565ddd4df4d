/*
 * Fills a QueryExecutor's records table with named queries, each a QueryExecutorRecord that pairs
 * a string key with something callable. Most entries are haxe.lang.Closure objects bound to
 * objects reached through globals.context: the map and its items, dragons, armors and amulets,
 * player and its guild and library, tokens, invite gifts, market and the event manager. Two
 * entries are cached function objects that combine several context calls. execute reads every
 * target from globals.context while it registers, so that context must be built first.
 * Reflect.setField writes each record under its key, and a later write to the same key replaces an
 * earlier one. The class holds no state of its own, and __hx_getField and __hx_invokeField let the
 * haxe.lang runtime reach execute by name or hash.
 */
using System;
using mimevel.core;
using haxe.root;

namespace mimevel.commands.init
{
    /// <summary>
    /// No fields are declared here, so execute depends only on its executor argument and on
    /// globals.context, and calling it again rewrites the same keys with fresh records.
    /// </summary>
    public class InitQueriesCommand : global::haxe.lang.HxObject
    {
		/// <summary>
		/// Runs no setup at all, not even __hx_ctor_mimevel_commands_init_InitQueriesCommand; since
		/// that static method is empty too, both constructors leave the object in the same state.
		/// </summary>
		public InitQueriesCommand(global::haxe.lang.EmptyObject empty)
        {
        }


        public InitQueriesCommand()
        {
            // Setup goes through a static method that takes the instance as __hx_this, so the same
            // steps can be applied to an object made by the EmptyObject constructor; the method
            // body is empty here.
            global::mimevel.commands.init.InitQueriesCommand.__hx_ctor_mimevel_commands_init_InitQueriesCommand(this);
        }

        
        public static void __hx_ctor_mimevel_commands_init_InitQueriesCommand(global::mimevel.commands.init.InitQueriesCommand __hx_this)
        {
        }


        /// <summary>
        /// executor must not be null, because the first Reflect.setField reads executor.records and
        /// would throw NullReferenceException. Registration order matters only where a key is
        /// written twice, since the later write wins.
        /// </summary>
        public virtual void execute(global::mimevel.core.QueryExecutor executor)
        {
            // The missing-cost function is shared. The static __hx_current is filled on the first
            // execute and reused on later ones, so repeated execute calls register the same
            // function object under this key.
            global::mimevel.commands.init.InitQueriesCommand_execute_11__Fun missingCostFun;
            if (global::mimevel.commands.init.InitQueriesCommand_execute_11__Fun.__hx_current != null)
            {
                missingCostFun = global::mimevel.commands.init.InitQueriesCommand_execute_11__Fun.__hx_current;
            }
            else
            {
                missingCostFun = new global::mimevel.commands.init.InitQueriesCommand_execute_11__Fun();
                // Storing the new instance is what makes the next execute take the branch above
                // instead of allocating again; without it every call would register a different
                // object.
                global::mimevel.commands.init.InitQueriesCommand_execute_11__Fun.__hx_current = missingCostFun;
            }

			// This key maps to a function object rather than a Closure. Called with one item, it
			// passes that item to market.calculateMissingResources and the result to
			// market.calculateResourcesRealBalanceCost, as InitQueriesCommand_execute_11__Fun
			// shows.
			global::haxe.root.Reflect.setField(executor.records, "calculateMissingResourcesRealBalanceCost", new global::mimevel.core.QueryExecutorRecord("calculateMissingResourcesRealBalanceCost",  ((   global::haxe.lang.Function) (missingCostFun) )) );
            // A Closure takes a target object, a method name and an integer; this class pairs
            // "execute" with 1275922997 in the same way in its own Closure and in both dispatch
            // switches below. The key says armors, but the target here is context.forge, not the
            // armors object used further down.
            global::haxe.root.Reflect.setField(executor.records, "armors.getStorageCapacity", new global::mimevel.core.QueryExecutorRecord("armors.getStorageCapacity", new global::haxe.lang.Closure(global::haxe.root.globals.context.forge, "getStorageCapacity", 1693806495)));
            // Key and method name differ: callers look up league.calculateReward, while the
            // Closure names calc_rewards on context.player.league. The key is what the executor is
            // asked for; the second Closure argument is the method that is named on the target.
            global::haxe.root.Reflect.setField(executor.records, "league.calculateReward", new global::mimevel.core.QueryExecutorRecord("league.calculateReward", new global::haxe.lang.Closure(global::haxe.root.globals.context.player.league, "calc_rewards", 1502246202)));
			// Item lookups bind to context.map.items, while most other map.* keys bind to
			// context.map itself; context.map must be non-null here, or reading .items throws
			// NullReferenceException.
			global::haxe.root.Reflect.setField(executor.records, "map.getItemByTypeAndState", new global::mimevel.core.QueryExecutorRecord("map.getItemByTypeAndState", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.items, "getItemByTypeAndState", 991246260)));
			global::haxe.root.Reflect.setField(executor.records, "map.getAnyItemByType", new global::mimevel.core.QueryExecutorRecord("map.getAnyItemByType", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.items, "getAnyItemByType", 2022210874)));
			global::haxe.root.Reflect.setField(executor.records, "map.checkHasMagicLab", new global::mimevel.core.QueryExecutorRecord("map.checkHasMagicLab", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "checkHasMagicLab", 154358450)));
			global::haxe.root.Reflect.setField(executor.records, "map.canTransferToArchipelago", new global::mimevel.core.QueryExecutorRecord("map.canTransferToArchipelago", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "canTransferToArchipelago", 1000330319)));
			global::haxe.root.Reflect.setField(executor.records, "map.canTransferAnywhere", new global::mimevel.core.QueryExecutorRecord("map.canTransferAnywhere", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "canTransferAnywhere", 1583197174)));
			global::haxe.root.Reflect.setField(executor.records, "map.findFreeSpaceForMapItem", new global::mimevel.core.QueryExecutorRecord("map.findFreeSpaceForMapItem", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "findFreeSpaceForMapItem", 1765940775)));
			global::haxe.root.Reflect.setField(executor.records, "map.isCurrentLocationMine", new global::mimevel.core.QueryExecutorRecord("map.isCurrentLocationMine", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "isCurrentLocationMine", 959706999)));
			global::haxe.root.Reflect.setField(executor.records, "map.getAvailableNurseryToPlaceEgg", new global::mimevel.core.QueryExecutorRecord("map.getAvailableNurseryToPlaceEgg", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "getAvailableNurseryToPlaceEgg", 699232714)));
			global::haxe.root.Reflect.setField(executor.records, "map.tryFindNurseryInArhipelago", new global::mimevel.core.QueryExecutorRecord("map.tryFindNurseryInArhipelago", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "tryFindNurseryInArhipelago", 777816153)));
			global::haxe.root.Reflect.setField(executor.records, "map.checkNurseryCanPlaceEgg", new global::mimevel.core.QueryExecutorRecord("map.checkNurseryCanPlaceEgg", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "checkNurseryCanPlaceEgg", 1486940178)));
			global::haxe.root.Reflect.setField(executor.records, "map.getAvailableToUpgradeNursery", new global::mimevel.core.QueryExecutorRecord("map.getAvailableToUpgradeNursery", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "getAvailableToUpgradeNursery", 1948570294)));
			global::haxe.root.Reflect.setField(executor.records, "map.getAvailableRuinNursery", new global::mimevel.core.QueryExecutorRecord("map.getAvailableRuinNursery", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "getAvailableRuinNursery", 259042185)));
			// Both archipelago type lookups target context.map.archipelagos, but the island lookup
			// right after them targets context.map directly, although all three keys share the
			// map. prefix.
			global::haxe.root.Reflect.setField(executor.records, "map.getArchipelagoTypeIdByItemId", new global::mimevel.core.QueryExecutorRecord("map.getArchipelagoTypeIdByItemId", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.archipelagos, "getArchipelagoTypeIdByItemId", 1421205801)));
			global::haxe.root.Reflect.setField(executor.records, "map.getArchipelagoTypeIdByItemTypeId", new global::mimevel.core.QueryExecutorRecord("map.getArchipelagoTypeIdByItemTypeId", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.archipelagos, "getArchipelagoTypeIdByItemTypeId", 1590958467)));
			global::haxe.root.Reflect.setField(executor.records, "map.getIslandIdByItemId", new global::mimevel.core.QueryExecutorRecord("map.getIslandIdByItemId", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "getIslandIdByItemId", 1609541611)));
			global::haxe.root.Reflect.setField(executor.records, "map.getItemsByTypeIdOnArch", new global::mimevel.core.QueryExecutorRecord("map.getItemsByTypeIdOnArch", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "getItemsByTypeIdOnArch", 1245669195)));
			global::haxe.root.Reflect.setField(executor.records, "map.getItemsByTypeIdExcludeArch", new global::mimevel.core.QueryExecutorRecord("map.getItemsByTypeIdExcludeArch", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "getItemsByTypeIdExcludeArch", 1027883354)));
			global::haxe.root.Reflect.setField(executor.records, "map.placementAllowed", new global::mimevel.core.QueryExecutorRecord("map.placementAllowed", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "placementAllowed", 772187587)));
			global::haxe.root.Reflect.setField(executor.records, "map.findFreeSpaceForRect", new global::mimevel.core.QueryExecutorRecord("map.findFreeSpaceForRect", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "findFreeSpaceForRect", 1555366348)));
			// The closure targets context.map.obstacles and names get_obstacles on it; the key
			// repeats that path, unlike most map.* keys, which name a method on context.map.
			global::haxe.root.Reflect.setField(executor.records, "map.obstacles.get_obstacles", new global::mimevel.core.QueryExecutorRecord("map.obstacles.get_obstacles", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.obstacles, "get_obstacles", 1217064731)));
			global::haxe.root.Reflect.setField(executor.records, "map.isFreeBuyNextState", new global::mimevel.core.QueryExecutorRecord("map.isFreeBuyNextState", new global::haxe.lang.Closure(global::haxe.root.globals.context.map, "isFreeBuyNextState", 174553806)));
			// Invite-gift keys have no prefix and use snake_case, while the names they bind on
			// context.inviteGifts are camelCase and worded differently, for example
			// has_reached_invite_gift_per_day_limit to hasReachedLimitOfGiftsPerDay.
			global::haxe.root.Reflect.setField(executor.records, "calculate_invite_gift_reward", new global::mimevel.core.QueryExecutorRecord("calculate_invite_gift_reward", new global::haxe.lang.Closure(global::haxe.root.globals.context.inviteGifts, "calculateReward", 1078211957)));
			global::haxe.root.Reflect.setField(executor.records, "get_invite_gift_data", new global::mimevel.core.QueryExecutorRecord("get_invite_gift_data", new global::haxe.lang.Closure(global::haxe.root.globals.context.inviteGifts, "getInviteGiftData", 1948125273)));
			global::haxe.root.Reflect.setField(executor.records, "has_reached_invite_gift_per_day_limit", new global::mimevel.core.QueryExecutorRecord("has_reached_invite_gift_per_day_limit", new global::haxe.lang.Closure(global::haxe.root.globals.context.inviteGifts, "hasReachedLimitOfGiftsPerDay", 581050568)));
			global::haxe.root.Reflect.setField(executor.records, "has_reached_invite_gift_for_user_limit", new global::mimevel.core.QueryExecutorRecord("has_reached_invite_gift_for_user_limit", new global::haxe.lang.Closure(global::haxe.root.globals.context.inviteGifts, "hasReachedLimitOfGiftsFromUser", 1762223198)));
			// dragons.* keys bind to context.map.dragons, not to a top-level dragons object, so
			// context.map must already hold its dragons when execute runs.
			global::haxe.root.Reflect.setField(executor.records, "dragons.calculateBaseHpForMapDragon", new global::mimevel.core.QueryExecutorRecord("dragons.calculateBaseHpForMapDragon", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons, "calculateBaseHpForMapDragon", 190673829)));
			global::haxe.root.Reflect.setField(executor.records, "dragons.getBattleModel", new global::mimevel.core.QueryExecutorRecord("dragons.getBattleModel", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons, "getBattleModel", 1171863131)));
			// player.get_top_essence is written here and again further down with the same target,
			// method name and number; the second Reflect.setField replaces this record.
			global::haxe.root.Reflect.setField(executor.records, "player.get_top_essence", new global::mimevel.core.QueryExecutorRecord("player.get_top_essence", new global::haxe.lang.Closure(global::haxe.root.globals.context.player, "get_top_essence", 1719140029)));
			global::haxe.root.Reflect.setField(executor.records, "player.get_level_requared_for_element", new global::mimevel.core.QueryExecutorRecord("player.get_level_requared_for_element", new global::haxe.lang.Closure(global::haxe.root.globals.context.player, "get_level_requared_for_element", 784474450)));
			global::haxe.root.Reflect.setField(executor.records, "dragons.calculateBaseSkillDamage", new global::mimevel.core.QueryExecutorRecord("dragons.calculateBaseSkillDamage", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons, "calculateBaseSkillDamage", 613419401)));
			global::haxe.root.Reflect.setField(executor.records, "dragons.calculatePureArmorModifiers", new global::mimevel.core.QueryExecutorRecord("dragons.calculatePureArmorModifiers", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons, "calculatePureArmorModifiers", 1393323227)));

            // Same caching as the missing-cost function: one InitQueriesCommand_execute_58__Fun
            // instance is made on the first execute, kept in its static __hx_current and reused
            // afterwards.
            global::mimevel.commands.init.InitQueriesCommand_execute_58__Fun requiredXpFun;
            if (global::mimevel.commands.init.InitQueriesCommand_execute_58__Fun.__hx_current != null)
            {
                requiredXpFun = global::mimevel.commands.init.InitQueriesCommand_execute_58__Fun.__hx_current;
            }
            else
            {
                requiredXpFun = new global::mimevel.commands.init.InitQueriesCommand_execute_58__Fun();
                global::mimevel.commands.init.InitQueriesCommand_execute_58__Fun.__hx_current = requiredXpFun;
            }

            // This key adds a lookup of the armor augment definitions before calling
            // armors.calculateRequiredXP, so callers pass only the level and the element name, in
            // that order, not the definitions.
            global::haxe.root.Reflect.setField(executor.records, "armors.calculateRequiredXP", new global::mimevel.core.QueryExecutorRecord("armors.calculateRequiredXP", ((global::haxe.lang.Function) (requiredXpFun) )));
			// The remaining armors.* keys bind to context.map.dragons.armors, a different object
			// from context.forge, which backs armors.getStorageCapacity.
			global::haxe.root.Reflect.setField(executor.records, "armors.calculateAugmentBaseGameBalanceCost", new global::mimevel.core.QueryExecutorRecord("armors.calculateAugmentBaseGameBalanceCost", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons.armors, "calculateAugmentBaseGameBalanceCost", 335048987)));

			global::haxe.root.Reflect.setField(executor.records, "armors.getAllArmorEffects", new global::mimevel.core.QueryExecutorRecord("armors.getAllArmorEffects", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons.armors, "getAllArmorEffects", 328027854)));
			global::haxe.root.Reflect.setField(executor.records, "armors.getAvailableSlot", new global::mimevel.core.QueryExecutorRecord("armors.getAvailableSlot", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons.armors, "getAvailableSlot", 2071864817)));
			global::haxe.root.Reflect.setField(executor.records, "armors.getElementSlotsCount", new global::mimevel.core.QueryExecutorRecord("armors.getElementSlotsCount", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons.armors, "getElementSlotsCount", 37212224)));
			global::haxe.root.Reflect.setField(executor.records, "armors.calculateArmorDefense", new global::mimevel.core.QueryExecutorRecord("armors.calculateArmorDefense", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons.armors, "calculateArmorDefense", 526099271)));
			global::haxe.root.Reflect.setField(executor.records, "armors.calculateArmorAttack", new global::mimevel.core.QueryExecutorRecord("armors.calculateArmorAttack", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons.armors, "calculateArmorAttack", 745035745)));
			global::haxe.root.Reflect.setField(executor.records, "armors.getMaxArmorLevel", new global::mimevel.core.QueryExecutorRecord("armors.getMaxArmorLevel", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons.armors, "getMaxArmorLevel", 768792531)));
			global::haxe.root.Reflect.setField(executor.records, "armors.getArmorElements", new global::mimevel.core.QueryExecutorRecord("armors.getArmorElements", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons.armors, "getArmorElements", 725836128)));
			// Amulet queries sit one level deeper, on context.map.dragons.armors.amulets, so every
			// step of that chain up to armors must be non-null when execute runs, or member access
			// throws NullReferenceException.
			global::haxe.root.Reflect.setField(executor.records, "amulets.getAmuletsEffects", new global::mimevel.core.QueryExecutorRecord("amulets.getAmuletsEffects", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons.armors.amulets, "getAmuletsEffects", 1936932663)));
			global::haxe.root.Reflect.setField(executor.records, "amulets.getAmuletElementsForSlots", new global::mimevel.core.QueryExecutorRecord("amulets.getAmuletElementsForSlots", new global::haxe.lang.Closure(global::haxe.root.globals.context.map.dragons.armors.amulets, "getAmuletElementsForSlots", 1111301387)));
			// This is the second write of this key. Reflect.setField replaces the record stored
			// earlier, and because target, method name and number match, the lookup result is
			// unchanged.
			global::haxe.root.Reflect.setField(executor.records, "player.get_top_essence", new global::mimevel.core.QueryExecutorRecord("player.get_top_essence", new global::haxe.lang.Closure(global::haxe.root.globals.context.player, "get_top_essence", 1719140029)));
			global::haxe.root.Reflect.setField(executor.records, "player.get_free_gifts_count", new global::mimevel.core.QueryExecutorRecord("player.get_free_gifts_count", new global::haxe.lang.Closure(global::haxe.root.globals.context.player, "get_free_gifts_count", 814204041)));
			global::haxe.root.Reflect.setField(executor.records, "player.get_free_gifts_left", new global::mimevel.core.QueryExecutorRecord("player.get_free_gifts_left", new global::haxe.lang.Closure(global::haxe.root.globals.context.player, "get_free_gifts_left", 1528192397)));
			global::haxe.root.Reflect.setField(executor.records, "player.get_sent_gifts", new global::mimevel.core.QueryExecutorRecord("player.get_sent_gifts", new global::haxe.lang.Closure(global::haxe.root.globals.context.player, "get_sent_gifts", 200335717)));
			global::haxe.root.Reflect.setField(executor.records, "player.get_wishes_left", new global::mimevel.core.QueryExecutorRecord("player.get_wishes_left", new global::haxe.lang.Closure(global::haxe.root.globals.context.player, "get_wishes_left", 1669644808)));
			// tokens.token_progress is the only tokens key whose suffix differs from its method,
			// getTokenProgress; the other four tokens keys repeat the method name exactly.
			global::haxe.root.Reflect.setField(executor.records, "tokens.token_progress", new global::mimevel.core.QueryExecutorRecord("tokens.token_progress", new global::haxe.lang.Closure(global::haxe.root.globals.context.tokens, "getTokenProgress", 1162477904)));
			global::haxe.root.Reflect.setField(executor.records, "tokens.getTokensLostOnSellMapItem", new global::mimevel.core.QueryExecutorRecord("tokens.getTokensLostOnSellMapItem", new global::haxe.lang.Closure(global::haxe.root.globals.context.tokens, "getTokensLostOnSellMapItem", 1338928714)));
			global::haxe.root.Reflect.setField(executor.records, "tokens.getTokensAddedOnPlaceDragon", new global::mimevel.core.QueryExecutorRecord("tokens.getTokensAddedOnPlaceDragon", new global::haxe.lang.Closure(global::haxe.root.globals.context.tokens, "getTokensAddedOnPlaceDragon", 231666475)));
			global::haxe.root.Reflect.setField(executor.records, "tokens.getTokensLostOnSellDragon", new global::mimevel.core.QueryExecutorRecord("tokens.getTokensLostOnSellDragon", new global::haxe.lang.Closure(global::haxe.root.globals.context.tokens, "getTokensLostOnSellDragon", 1792861688)));
			global::haxe.root.Reflect.setField(executor.records, "tokens.getBonusModifierForDragon", new global::mimevel.core.QueryExecutorRecord("tokens.getBonusModifierForDragon", new global::haxe.lang.Closure(global::haxe.root.globals.context.tokens, "getBonusModifierForDragon", 2132231996)));

			// Both targets hang off context.player and are read from it at this moment:
			// monthDailyRewards for the daily reward check and unityAds for the ad check.
			global::haxe.root.Reflect.setField(executor.records, "month_daily_rewards.checkCanGetReward", new global::mimevel.core.QueryExecutorRecord("month_daily_rewards.checkCanGetReward", new global::haxe.lang.Closure(global::haxe.root.globals.context.player.monthDailyRewards, "checkCanGetReward", 440401757)));
			global::haxe.root.Reflect.setField(executor.records, "unityAds.checkAdCanShow", new global::mimevel.core.QueryExecutorRecord("unityAds.checkAdCanShow", new global::haxe.lang.Closure(global::haxe.root.globals.context.player.unityAds, "checkAdCanShow", 1675636898)));

			// Guild checks build the record in a local first so that ReturnsErrorCode can be
			// called on it after Reflect.setField stores it under the key.
			mimevel.core.QueryExecutorRecord ccg = new global::mimevel.core.QueryExecutorRecord("guild.canCreateGuild", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canCreateGuild", 550598375)));
			global::haxe.root.Reflect.setField(executor.records, "guild.canCreateGuild", ccg);
			// Of the guild keys, all except guild.canRequestHelp and guild.isAbleToRecieveHelp get
			// this call, so a new guild check needs an explicit choice about whether to call it.
			ccg.ReturnsErrorCode();

			mimevel.core.QueryExecutorRecord ccg1 = new global::mimevel.core.QueryExecutorRecord("guild.canJoinOpenGuild", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canJoinOpenGuild", 2033426959)));
			global::haxe.root.Reflect.setField(executor.records, "guild.canJoinOpenGuild", ccg1);
            ccg1.ReturnsErrorCode();

			mimevel.core.QueryExecutorRecord ccg2 = new global::mimevel.core.QueryExecutorRecord("guild.canRequestEntry", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canRequestEntry", 773571283)));
			global::haxe.root.Reflect.setField(executor.records, "guild.canRequestEntry", ccg2);
            ccg2.ReturnsErrorCode();

			mimevel.core.QueryExecutorRecord ccg3 = new global::mimevel.core.QueryExecutorRecord("guild.canRespondInvite", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canRespondInvite", 189443790)));
            global::haxe.root.Reflect.setField(executor.records, "guild.canRespondInvite", ccg3);
            ccg3.ReturnsErrorCode();

			mimevel.core.QueryExecutorRecord ccg4 = new global::mimevel.core.QueryExecutorRecord("guild.canRespondRequestEntry", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canRespondRequestEntry", 1725823336)));
            global::haxe.root.Reflect.setField(executor.records, "guild.canRespondRequestEntry", ccg4);
            ccg4.ReturnsErrorCode();

			mimevel.core.QueryExecutorRecord ccg5 = new global::mimevel.core.QueryExecutorRecord("guild.canKick", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canKick", 1700904950)));
            global::haxe.root.Reflect.setField(executor.records, "guild.canKick", ccg5);
            ccg5.ReturnsErrorCode();

			mimevel.core.QueryExecutorRecord ccg6 = new global::mimevel.core.QueryExecutorRecord("guild.canLeaveGuild", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canLeaveGuild", 2047592812)));
            global::haxe.root.Reflect.setField(executor.records, "guild.canLeaveGuild", ccg6);
            ccg6.ReturnsErrorCode();

			mimevel.core.QueryExecutorRecord ccg7 = new global::mimevel.core.QueryExecutorRecord("guild.canRemoveGuild", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canRemoveGuild", 1971985567)));
            global::haxe.root.Reflect.setField(executor.records, "guild.canRemoveGuild", ccg7);
            ccg7.ReturnsErrorCode();

			mimevel.core.QueryExecutorRecord ccg8 = new global::mimevel.core.QueryExecutorRecord("guild.canHelp", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canHelp", 1667439345)));
            global::haxe.root.Reflect.setField(executor.records, "guild.canHelp", ccg8);
            ccg8.ReturnsErrorCode();

			// guild.canRequestHelp is registered without ReturnsErrorCode, unlike the guild checks
			// on either side of it.
			global::haxe.root.Reflect.setField(executor.records, "guild.canRequestHelp", new global::mimevel.core.QueryExecutorRecord("guild.canRequestHelp", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canRequestHelp", 970395520))));

			mimevel.core.QueryExecutorRecord ccg9 = new global::mimevel.core.QueryExecutorRecord("guild.canReleaseHelpCooldown", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canReleaseHelpCooldown", 1846219203)));
            global::haxe.root.Reflect.setField(executor.records, "guild.canReleaseHelpCooldown", ccg9);
            ccg9.ReturnsErrorCode();

            // Also registered without ReturnsErrorCode; key and method both spell
            // isAbleToRecieveHelp, so callers must use that exact spelling to find it.
            global::haxe.root.Reflect.setField(executor.records, "guild.isAbleToRecieveHelp", new global::mimevel.core.QueryExecutorRecord("guild.isAbleToRecieveHelp", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "isAbleToRecieveHelp", 2120884413))));

			mimevel.core.QueryExecutorRecord ccg10 = new global::mimevel.core.QueryExecutorRecord("guild.canAssignNewRole", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canAssignNewRole", 1583333207)));
            global::haxe.root.Reflect.setField(executor.records, "guild.canAssignNewRole", ccg10);
            ccg10.ReturnsErrorCode();

			mimevel.core.QueryExecutorRecord ccg11 = new global::mimevel.core.QueryExecutorRecord("guild.canInvite", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canInvite", 1914848761)));
            global::haxe.root.Reflect.setField(executor.records, "guild.canInvite", ccg11);
            ccg11.ReturnsErrorCode();

			mimevel.core.QueryExecutorRecord ccg12 = new global::mimevel.core.QueryExecutorRecord("guild.canRequestFriendship", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "canRequestFriendship", 1578641177)));
            global::haxe.root.Reflect.setField(executor.records, "guild.canRequestFriendship", ccg12);
            ccg12.ReturnsErrorCode();

            mimevel.core.QueryExecutorRecord ccg13 = new global::mimevel.core.QueryExecutorRecord("guild.hasNonExpiredHelpRequest", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.guild, "hasNonExpiredHelpRequest", 481778076)));
            global::haxe.root.Reflect.setField(executor.records, "guild.hasNonExpiredHelpRequest", ccg13);
            ccg13.ReturnsErrorCode();

			// The three library checks canBuyBook, canUseBook and canRollUpgrade get
			// ReturnsErrorCode like the guild checks; the two library entries after them do not.
			mimevel.core.QueryExecutorRecord lib1 = new global::mimevel.core.QueryExecutorRecord("library.canBuyBook", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.library, "canBuyBook", 900523103)));
			global::haxe.root.Reflect.setField(executor.records, "library.canBuyBook", lib1);
            lib1.ReturnsErrorCode();

			mimevel.core.QueryExecutorRecord lib2 = new global::mimevel.core.QueryExecutorRecord("library.canUseBook", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.library, "canUseBook", 2064277984)));
			global::haxe.root.Reflect.setField(executor.records, "library.canUseBook", lib2);
            lib2.ReturnsErrorCode();

			mimevel.core.QueryExecutorRecord lib3 = new global::mimevel.core.QueryExecutorRecord("library.canRollUpgrade", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.library, "canRollUpgrade", 1852016751)));
			global::haxe.root.Reflect.setField(executor.records, "library.canRollUpgrade", lib3);
            lib3.ReturnsErrorCode();

			// The key library.haveActiveEvent names haveActiveEventQuery on
			// context.player.library, so only the method carries the Query suffix, while
			// calculateParameterModifierQuery keeps it in both key and method.
			global::haxe.root.Reflect.setField(executor.records, "library.haveActiveEvent", new global::mimevel.core.QueryExecutorRecord("library.haveActiveEvent", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.library, "haveActiveEventQuery", 554921084))));
			global::haxe.root.Reflect.setField(executor.records, "library.calculateParameterModifierQuery", new global::mimevel.core.QueryExecutorRecord("library.calculateParameterModifierQuery", (new global::haxe.lang.Closure( global::haxe.root.globals.context.player.library, "calculateParameterModifierQuery", 270970574))));
			// Event keys have no prefix and bind to context.event_manager; they are the last
			// writes in execute, so no later registration here can replace them.
			global::haxe.root.Reflect.setField(executor.records, "canStartEvent", new global::mimevel.core.QueryExecutorRecord("canStartEvent", (new global::haxe.lang.Closure( global::haxe.root.globals.context.event_manager, "canStartEvent", 1259850888))));
			global::haxe.root.Reflect.setField(executor.records, "eventIsActive", new global::mimevel.core.QueryExecutorRecord("eventIsActive", (new global::haxe.lang.Closure( global::haxe.root.globals.context.event_manager, "eventIsActive", 682822538))));
			global::haxe.root.Reflect.setField(executor.records, "checkEvents", new global::mimevel.core.QueryExecutorRecord("checkEvents", (new global::haxe.lang.Closure( global::haxe.root.globals.context.event_manager, "checkEvents", 2021401089))));

        }

        /// <summary>
        /// Matches on the hash argument alone; the field string is only forwarded to the base. For
        /// the hash of execute it returns a new Closure bound to this instance, so the method can
        /// be passed around as a value.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                
                case 1275922997:
                {
                    return new global::haxe.lang.Closure(this, "execute", 1275922997);
                }
                
                // Any other hash goes to the HxObject base with every argument unchanged, so
                // throwErrors, isCheck and handleProperties are handled there.
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }

            }
        }
        
        
        /// <summary>
        /// Only execute is dispatched here, with its single argument taken from dynargs[0]; other
        /// hashes go to the base implementation.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
        {
            switch (hash)
            {
                
                case 1275922997:
                {
                    // The cast throws InvalidCastException if dynargs[0] is neither a
                    // QueryExecutor nor null; a null passes the cast but then fails inside execute
                    // when executor.records is read.
                    this.execute(((global::mimevel.core.QueryExecutor) (dynargs[0]) ));
                    break;
                }
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }

            }

            // execute returns nothing, so a handled call yields null; the base result is returned
            // only for other hashes.
            return null;
        }
    }
}
