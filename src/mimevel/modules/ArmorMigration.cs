/*
 * Four independent migrations of player and map data in globals.context.storage. They fold stored
 * essences into resources and build player.battle_team from older dragon fields. They also
 * collapse higher magic lab types into "magic_lab" while raising the resource storage level, and
 * retype item-storage entries. Each step reads and clears the old keys itself and does not depend
 * on the others.
 */
using System;
using haxe.lang;
using haxe.root;

namespace mimevel.modules {
  public class ArmorMigration : HxObject {
    public ArmorMigration(EmptyObject empty) {}
    public ArmorMigration() { ArmorMigration.__hx_ctor_mimevel_modules_ArmorMigration(this); }
    public static    void __hx_ctor_mimevel_modules_ArmorMigration(mimevel.modules.ArmorMigration  __hx_this) {
    }
    /// <summary>
    /// Hands the whole essences object to player.resources.addResources, then clears the old key. A
    /// missing key makes this a no-op.
    /// </summary>
    public static    void migrateEssencesToResources() {
      if (! (globals.context.storage.has_property("player.essences"))) {
                return;
            }
      object essences = globals.context.storage.getProperty("player.essences", false);
      globals.context.player.resources.addResources(essences, null, default(Null<int>), new Null<bool>(false,true));
      globals.context.storage.set_property("player.essences", null);
    }
    /// <summary>
    /// Skips entirely once "player.battle_team" exists, so a second run cannot rebuild the team.
    /// The first dragon goes in front, followed by dragons whose old is_in_team flag is true, in
    /// key order.
    /// </summary>
    public static    void migrateBattleTeamToPlayer() {
      if (globals.context.storage.has_property("player.battle_team")) {
                return;
            }
      Array<int> battleTeam = new Array<int>(new int[]{});
      // -1 means no first dragon was stored. In that case the comparison further down excludes no
      // dragon, unless an id of -1 exists.
      int ownerDragonId = -1;
      if (globals.context.storage.has_property("player.league.player_first_dragon_id")) {
                object firstDragonId = globals.context.storage.getProperty("player.league.player_first_dragon_id", true);
          // The stored id may be a string or a number. Both forms become the same int, for example
          // "7" or 7 gives 7.
          ownerDragonId = ( (firstDragonId is string) ? ((global::haxe.root.Std.parseInt(Runtime.toString(firstDragonId))).value) : (Runtime.toInt(firstDragonId)) );
                battleTeam.push(ownerDragonId);
                globals.context.storage.set_property("player.league.player_first_dragon_id", null);
            }
      object dragons = globals.context.storage.getProperty("map.dragons", false);
      {
        int _g_current = (int)(0);
        Array<object> _g_keys = _DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object,object>(dragons);
        {
          while ((_g_current < _g_keys.length)){
                        string dragonId = Runtime.toString(_g_keys[_g_current]);
                        _g_current++;
            object dragonInfo = global::haxe.root.Reflect.field(dragons, dragonId);
            // Every is_in_team flag is cleared, even for the owner and for dragons not in the
            // team. The owner is skipped so it is not added twice. For example, owner 7 with
            // dragons 7 and 9 both flagged gives [7, 9].
            if (global::haxe.root.Reflect.hasField(dragonInfo, "is_in_team")) {
                            bool isInTeam = Runtime.toBool(Runtime.getField(dragonInfo, "is_in_team", 1682958818, false));
              globals.context.storage.set_property(Runtime.concat(Runtime.concat("map.dragons.", dragonId), ".is_in_team"), null);
              if ((global::haxe.root.Std.parseInt(dragonId)).value == ownerDragonId) {
                                continue;
                            }
              if (isInTeam) {
                                battleTeam.push(global::haxe.root.Std.parseInt(dragonId).value);
                            }
            }
          }
          
        }
        
      }
      // Nothing is written when no dragon qualified.
      if (battleTeam.length > 0) {
                globals.context.storage.set_property("player.battle_team", battleTeam);
            }
    }
    /// <summary>
    /// A type's position in this list counts as its level: "magic_lab_3" is index 2. Every higher
    /// lab is rewritten to "magic_lab", and its old reward.essences is moved to reward.resources.
    /// The player's resource_storage_level is then raised to the highest index found.
    /// </summary>
    public static    void migrateMagicLab() {
      Array<object> magicLabList = new Array<object>(new object[]{"magic_lab", "magic_lab_2", "magic_lab_3", "magic_lab_4", "magic_lab_5"});
      object items = globals.context.storage.getProperty("map.items", false);
      int maxLevel = (int)(0);
      {
        int _g_current = (int)(0);
        Array<object> _g_keys = _DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object,object>(items);
        {
          while ((_g_current < _g_keys.length)){
                        string itemId = Runtime.toString(_g_keys[_g_current]);
                        _g_current++;
            object itemInfo = global::haxe.root.Reflect.field(items, itemId);
            string itemTypeId = Runtime.toString(Runtime.getField(itemInfo, "type_id", 2027188096, true));
            int index = magicLabList.indexOf(itemTypeId, new Null<int>());
            if ((index == - 1)) {
                                continue;
                            }
            if ((index > maxLevel)) {
                                maxLevel = index;
                            }
            if (global::haxe.root.Reflect.hasField(itemInfo, "reward") && global::haxe.root.Reflect.hasField(Runtime.getField(itemInfo, "reward", 186260335, true), "essences")) {
                                globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", itemId), ".reward.resources"), global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(itemInfo, "reward", 186260335, true), "essences", 714040419, true));
                                globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", itemId), ".reward.essences"), null);
                            }
            if (!(string.Equals(itemTypeId,"magic_lab"))) {
                                globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", itemId), ".type_id"), "magic_lab");
                                ((MapItems) (globals.context.map.items) ).removeFromTypeIndex(((int) (global::haxe.root.Std.parseInt(itemId).@value) ), itemTypeId);
                                int itemIdValue = (int)(global::haxe.root.Std.parseInt(itemId).value);
                                globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.item_type_index.", "magic_lab"), "."), global::haxe.lang.Runtime.toString(itemIdValue)), true);
                            }
          }
          
        }
        
      }
      Null<int> playerPit = ((Null<int>) (Null<object>.ofDynamic<int>(globals.context.storage.get((new Array<object>(new object[]{"player", "resource_storage_level"}))))) );
      int newLevel = maxLevel;
      // A missing level counts as 0, and the level is only raised, never lowered. For example,
      // stored 1 and highest lab index 2 writes 2; stored 3 leaves 3.
      if (newLevel > (playerPit.hasValue ? playerPit : new Null<int>(0,true)).@value) {
                globals.context.storage.set_property("player.resource_storage_level", maxLevel);
            }
    }
    /// <summary>
    /// For each entry in the player's item storage, drops state_id when present and sets item_type
    /// to "map_item" unconditionally.
    /// </summary>
    public static    void migrateItemStorage() {
      if (! (globals.context.storage.has_property("player.item_storage.items"))) {
                return;
            }
      object storageObj = globals.context.storage.getProperty("player.item_storage.items", false);
      {
        int _g_current = (int)(0);
        Array<object> _g_keys = _DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object,object>(storageObj);
        {
          while ((_g_current < _g_keys.length)){
                        string idStr = Runtime.toString(_g_keys[_g_current]);
                        _g_current++;
            if (global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(storageObj, idStr), "state_id")) {
                            globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("player.item_storage.items.", idStr), ".state_id"), null);
                        }
            globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("player.item_storage.items.", idStr), ".item_type"), "map_item");
          }
          
        }
        
      }
    }
  }
}


 // namespace mimevel.modules
