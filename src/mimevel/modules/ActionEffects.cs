/*
 * Applies the effects object attached to an action, one optional field at a time in a fixed order:
 * rewards, show_window, give_access, dragon_level_up, dragon_perks_available, evolve_dragon and
 * publish. Each field that is present becomes calls on the shared globals.context services, such
 * as balance changes, stored events, quest readiness and dragon changes. handleRewards and
 * getFirstDragonOfType are helpers that handle uses for the reward and dragon fields.
 */
using haxe.lang;
using haxe.root;

namespace mimevel.modules {
    public class ActionEffects : HxObject {
        /// <summary>
        /// A null effects object does nothing. item_id is passed on as its value only for rewards
        /// and evolve_dragon.
        /// </summary>
        public virtual void handle(object effects, double time, Array<object> reason, Null<int> item_id) {
            if (effects == null) {
                return;
            }
            // Most fields are applied only when they are both present and not null.
            if (Reflect.hasField(effects, "rewards") && Runtime.getField(effects, "rewards", 733865508, true) != null) {
                this.handleRewards(Runtime.getField(effects, "rewards", 733865508, true), item_id.value, reason);
            }
            if (Reflect.hasField(effects, "show_window") && (Array<object>)Runtime.getField(effects, "show_window", 1347295794, true) != null) {
                int i = 0;
                Array<object> _g = (Array<object>)Runtime.getField(effects, "show_window", 1347295794, true);
                while (i < _g.length) {
                    object w = _g[i];
                    ++i;
                    string windowDef = Runtime.toString(Runtime.getField(w, "window_name", 1505080378, true));
                    object windowParams = Runtime.getField(w, "window_params", 1236850421, true);
                    // One show_window event is stored per entry, in array order, each holding that
                    // entry's window_name and window_params.
                    globals.context.storage.set_event("show_window", new DynamicObject(new int[] { 1236850421, 1505080378 }, new object[] { windowParams, windowDef }, new int[0], new double[0]));
                }
            }
            if (Reflect.hasField(effects, "give_access") && (Array<object>)Runtime.getField(effects, "give_access", 2108908946, true) != null) {
                // The client type is read once and checked against each quest's
                // excluded_client_types.
                string clientType = Runtime.toString(globals.context.env.getInfo("client_type"));
                int i = 0;
                Array<object> _g = (Array<object>)Runtime.getField(effects, "give_access", 2108908946, true);
                while (i < _g.length) {
                    string questTypeId = Runtime.toString(_g[i]);
                    ++i;
                    Array<object> excludedClientTypes = (Array<object>)CopyObject.copyObject<object>((Array<object>)globals.context.defs.searchProperty(new Array<object>(new object[] { "quests", questTypeId, "excluded_client_types" })));
                    // When the quest defines no exclusion list, no client type is excluded.
                    if (excludedClientTypes != null) {
                        if (excludedClientTypes.indexOf(clientType, default(Null<int>)) != -1) {
                            continue;
                        }
                    }
                    // A quest is made ready only if it is not already accepted, ready, completed
                    // or done, so granting the same quest again does nothing.
                    if (!globals.context.storage.has_property("quests.accepted." + questTypeId) && !globals.context.storage.has_property("quests.ready." + questTypeId) && !globals.context.storage.has_property("quests.completed." + questTypeId) && !globals.context.storage.has_property("quests.done." + questTypeId)) {
                        globals.context.quest.quest_make_ready(questTypeId);
                    }
                }
            }
            if (Reflect.hasField(effects, "dragon_level_up") && Runtime.getField(effects, "dragon_level_up", 871685218, true) != null) {
                // Only the first dragon of the given type_id is affected; if there is none, the
                // field is ignored.
                object dragonData = this.getFirstDragonOfType(Runtime.toString(Runtime.getField(Runtime.getField(effects, "dragon_level_up", 871685218, true), "type_id", 2027188096, true)));
                if (dragonData != null) {
                    // The counter is local and not re-read after each level-up. Example: level 3,
                    // target 6 and max 5 give two levelUpDragon calls, stopping at 5 because of
                    // the max.
                    for (int currentLevel = globals.context.map.dragons.get_level(dragonData), maxLevel = globals.context.map.dragons.get_max_dragon_level(dragonData); Runtime.compare(currentLevel, (int)Runtime.getField_f(Runtime.getField(effects, "dragon_level_up", 871685218, true), "target_level", 1983521494, true)) < 0 && currentLevel < maxLevel; ++currentLevel) {
                        globals.context.map.dragons.levelUpDragon(dragonData, time);
                    }
                }
            }
            if (Reflect.hasField(effects, "dragon_perks_available") && Runtime.getField(effects, "dragon_perks_available", 143182883, true) != null) {
                object dragonData = this.getFirstDragonOfType(Runtime.toString(Runtime.getField(Runtime.getField(effects, "dragon_perks_available", 143182883, true), "type_id", 2027188096, true)));
                if (dragonData != null) {
                    // The perks array is passed on as given, for the first dragon of the type
                    // only.
                    globals.context.map.dragons.addPerksToQueue(dragonData, (Array<object>)Runtime.getField(Runtime.getField(effects, "dragon_perks_available", 143182883, true), "perks", 1073374149, true));
                }
            }
            // Unlike the other fields, this one must also be truthy.
            if (Reflect.hasField(effects, "evolve_dragon") && Runtime.toBool(Runtime.getField(effects, "evolve_dragon", 1836584661, true))) {
                // This evolves the item named by item_id, not a dragon looked up by type.
                globals.context.map.dragons.evolveDragon(item_id.value, time);
            }
            // publish only has to be present; its reason and params are copied into a new event
            // object.
            if (Reflect.hasField(effects, "publish")) {
                object eventParams = null;
                string eventReason = Runtime.toString(Runtime.getField(Runtime.getField(effects, "publish", 773661071, true), "reason", 2090667972, true));
                object eventData = Runtime.getField(Runtime.getField(effects, "publish", 773661071, true), "params", 1836776262, true);
                eventParams = new DynamicObject(new int[] { 1836776262, 2090667972 }, new object[] { eventData, eventReason }, new int[0], new double[0]);
                globals.context.storage.set_event("publish", eventParams);
            }
        }

        /// <summary>
        /// Changes the player's balance by the rewards with the given reason, then shows the
        /// resource effects at the source item.
        /// </summary>
        public virtual void handleRewards(object rewards, int source_item_id, Array<object> reason) {
            globals.context.player.change_resource_balance(rewards, true, reason, null, new Null<bool>(true, true));
            globals.context.visualEffect.showResourceEffects(source_item_id, rewards, 31);
        }

        /// <summary>
        /// Returns the storage record of the first item of typeId, in the order getItemsByType
        /// gives, or null when there is none.
        /// </summary>
        public virtual object getFirstDragonOfType(string typeId) {
            Array<int> dragons = globals.context.map.items.getItemsByType(typeId);
            if (dragons.length > 0) {
                return globals.context.storage.getProperty("map.dragons." + dragons[0], true);
            }
            return null;
        }
    }
}
