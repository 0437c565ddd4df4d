/*
 * Static migration steps that rewrite saved map data in globals.context.storage for an archipelago
 * layout. They rename the old island types, record which archipelago each map item belongs to, and
 * shift items on the old desert island by a fixed offset before re-indexing their squares. The
 * methods share no fields and exchange data only through storage paths such as "map.items" and
 * through lookups in globals.context.defs. Call order matters. moveDesertIslandItems does nothing
 * until "map.item_type_index.a2_island2" exists, and only renameIslandsInMapTypeIndex creates that
 * key. detectIsland recognises a2_island2 by its pre-move squares, so items should be classified
 * before they are moved.
 */
using System;
using haxe.lang;
using haxe.root;

namespace mimevel.modules {
  public class ArchipelagoMigration : HxObject {
    public ArchipelagoMigration(EmptyObject empty) {}
    public ArchipelagoMigration() { ArchipelagoMigration.__hx_ctor_mimevel_modules_ArchipelagoMigration(this); }
    public static    void __hx_ctor_mimevel_modules_ArchipelagoMigration(mimevel.modules.ArchipelagoMigration  __hx_this) {
    }
    /// <summary>
    /// Clears the whole "map.expansions" entry. The has_property guard skips the write when the key
    /// is absent, so repeated calls do nothing.
    /// </summary>
    public static    void removeExpansions() {
      if (! (globals.context.storage.has_property("map.expansions"))) {
                return;
            }
      globals.context.storage.set_property("map.expansions", null);
    }
    /// <summary>
    /// Renames island types in two places: the per-type index keyed by type, and the type_id of
    /// each island record keyed by uuid.
    /// </summary>
    public static    void renameIslands() {
      global::mimevel.modules.ArchipelagoMigration.renameIslandsInMapTypeIndex();
      global::mimevel.modules.ArchipelagoMigration.renameIslandsInMapIslands();
    }
    /// <summary>
    /// Builds "map.archipelagos" as archipelago name -&gt; { itemId: true }. It first makes sure
    /// the container and one object per archipelago from defs exist, then files every map item
    /// under the archipelago of the square it stands on. Existing entries are never overwritten, so
    /// running it again only adds what is missing.
    /// </summary>
    public static    void addArchipelagoMap() {
      if (! (globals.context.storage.has_property("map.archipelagos"))) {
                globals.context.storage.set_property("map.archipelagos", new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
            }
      {
        int _g_current = (int)(0);
        // The archipelago names come from the keys of a copy of the defs "archipelagos" entry, not
        // from storage.
        Array<object> _g_keys = _DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object,object>(CopyObject.copyObject<object>(globals.context.defs.searchProperty(new Array<object>(new object[]{"archipelagos"}))));
        {
          while ((_g_current < _g_keys.length)){
                        string mapName = Runtime.toString(_g_keys[_g_current]);
                        _g_current++;
            if (!(globals.context.storage.has_property(global::haxe.lang.Runtime.concat("map.archipelagos.", mapName)))) {
                            globals.context.storage.set_property(global::haxe.lang.Runtime.concat("map.archipelagos.", mapName), new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
                        }
          }
          
        }
        
      }
      object itemsObj = globals.context.storage.getProperty("map.items", true);
      {
        int _g1_current = (int)(0);
        Array<object> _g1_keys = _DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object,object>(itemsObj);
        {
          while ((_g1_current < _g1_keys.length)){
                        string itemId = Runtime.toString(_g1_keys[_g1_current]);
                        _g1_current++;
            // The pattern is anchored at the start, so any type id beginning with
            // "dragon_quest_obstacle" (for example "dragon_quest_obstacle_3") is left out of every
            // archipelago.
            if (new EReg("^dragon_quest_obstacle", string.Empty).match(Runtime.toString(Runtime.getField(global::haxe.root.Reflect.field(itemsObj, itemId), "type_id", 2027188096, true)))) {
                            continue;
                        }
            // Coordinates are turned into a square key, the square into an island name, and the
            // island into an archipelago name.
            string archipelago = Archipelagos.detectArchipelago(ArchipelagoMigration.detectIsland(ArchipelagoMigration.detectSquare(Runtime.getField(global::haxe.root.Reflect.field(itemsObj, itemId), "coords", 1216652318, true))));
            // Key shape: "map.archipelagos.<archipelago>.<itemId>".
            if (!(globals.context.storage.has_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.archipelagos.", archipelago), "."), itemId)))) {
                            globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.archipelagos.", archipelago), "."), itemId), true);
                        }
          }
          
        }
        
      }
    }
    /// <summary>
    /// The guard relies on a2_island2 appearing in the type index, which happens only after
    /// island_4 has been renamed. The item ids are collected once and the same list is used for
    /// both moving and re-indexing, so both steps act on the same items.
    /// </summary>
    public static    void moveDesertIslandItems() {
      if (! (globals.context.storage.has_property("map.item_type_index.a2_island2"))) {
                return;
            }
      Array<int> itemIds = global::mimevel.modules.ArchipelagoMigration.getDesertIslandItemIds();
      // Shifts every selected item by -110 in x and -15 in y. For example, an item at (150, 100)
      // in square "4x3" ends at (40, 85).
      ArchipelagoMigration.moveItems(itemIds, - 110, - 15);
      ArchipelagoMigration.updateSquareIndex(itemIds);
    }
    public static    string detectSquare(object coords) {
      // Builds the "XxY" square key by floor-dividing each coordinate by 32. Floor rounds
      // negatives down: x = 130, y = -40 gives 4 and floor(-1.25) = -2, so "4x-2". Truncation
      // would have produced -1 instead.
      return global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.toString((int)(global::System.Math.Floor(((double) (((int) (global::haxe.lang.Runtime.getField_f(coords, "x", 120, true)) ))) / 32))), "x"), global::haxe.lang.Runtime.toString((int)(global::System.Math.Floor(((double) (((int) (global::haxe.lang.Runtime.getField_f(coords, "y", 121, true)) ))) / 32))));
    }
    public static    Array<object> getOldDesertIslandSquares() {
      // Hard-coded squares of the desert island before the move. They are used both to pick the
      // items to shift and, in detectIsland, to recognise a2_island2.
      return new Array<object>(new object[]{"4x-2", "4x-1", "4x3", "4x4", "5x-3", "5x-2", "5x-1", "5x0", "5x3", "5x4", "5x5", "6x-2", "6x-1", "6x0", "6x3", "6x4", "6x5"});
    }
    /// <summary>
    /// Only "default_island" and types starting with "island_" are collected, so already renamed
    /// "a1_…"/"a2_…" keys are left alone and a second run changes nothing here. Any other
    /// "island_N" without a mapping makes getUpdatedIslandName throw.
    /// </summary>
    public static    void renameIslandsInMapTypeIndex() {
      Array<object> itemTypes = _DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object,object>(globals.context.storage.getProperty("map.item_type_index", false));
      Array<object> islandItemTypes = new Array<object>(new object[]{});
      {
        int _g_current = (int)(0);
        Array<object> _g_keys = itemTypes;
        {
          while ((_g_current < _g_keys.length)){
                        string itemType = Runtime.toString(_g_keys[_g_current]);
                        _g_current++;
            if (! (string.Equals(itemType,"default_island"))) {
                            // indexOf must be exactly 0. A type such as "big_island_2", where the
                            // text appears later, is skipped.
                            if (global::haxe.lang.StringExt.indexOf(itemType, "island_", default(Null<int>)) != 0) {
                                continue;
                            }
            }
            islandItemTypes.push(itemType);
          }
          
        }
        
      }
      {
        int _g1_current = (int)(0);
        Array<object> _g1_keys = islandItemTypes;
        {
          while ((_g1_current < _g1_keys.length)){
                        string oldIslandItemType = Runtime.toString(_g1_keys[_g1_current]);
                        _g1_current++;
            string newIslandItemType = ArchipelagoMigration.getUpdatedIslandName(oldIslandItemType);
            // The old entry is read, cleared, and written under the new name. If an entry already
            // exists under the new name, it is replaced.
            object squareItemTypes = globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("map.item_type_index.", oldIslandItemType), true);
            globals.context.storage.set_property(global::haxe.lang.Runtime.concat("map.item_type_index.", oldIslandItemType), null);
            globals.context.storage.set_property(global::haxe.lang.Runtime.concat("map.item_type_index.", newIslandItemType), squareItemTypes);
          }
          
        }
        
      }
    }
    /// <summary>
    /// Rewrites every island's type_id in place. Unlike the type-index pass, this one does not
    /// filter names, so running it a second time throws on "a1_island1".
    /// </summary>
    public static    void renameIslandsInMapIslands() {
      {
        int _g1_current = (int)(0);
        Array<object> _g1_keys = _DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object,object>(globals.context.storage.getProperty("map.islands", false));
        {
          while ((_g1_current < _g1_keys.length)){
                        string islandUuid = Runtime.toString(_g1_keys[_g1_current]);
                        _g1_current++;
            string oldIslandItemType = Runtime.toString(globals.context.storage.getProperty(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.islands.", islandUuid), ".type_id"), false));
            string newIslandItemType = ArchipelagoMigration.getUpdatedIslandName(oldIslandItemType);
            globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.islands.", islandUuid), ".type_id"), newIslandItemType);
          }
          
        }
        
      }
    }
    /// <summary>
    /// Fixed mapping from the four old island names to the new ones. For example, "island_4"
    /// becomes "a2_island2", the desert island handled by moveDesertIslandItems. Any other name
    /// throws an error that includes the name.
    /// </summary>
    public static    string getUpdatedIslandName(string oldIslandName) {
      switch (oldIslandName) {
        case "default_island":
        {
          return "a1_island1";
        }
        
        
        case "island_2":
        {
          return "a1_island2";
        }
        
        
        case "island_3":
        {
          return "a1_island3";
        }
        
        
        case "island_4":
        {
          return "a2_island2";
        }
        
        
        default:
        {
          throw HaxeException.wrap(new Error(global::haxe.lang.Runtime.concat("Неожиданное имя острова ", oldIslandName), default(string)));
        }
        
      }
      
    }
    /// <summary>
    /// Returns the first island, in the listed order, whose square set contains the given key, or
    /// null when none does. The lookup set of old desert squares is rebuilt on every call.
    /// </summary>
    public static    string detectIsland(string square) {
      Array<object> islands = new Array<object>(new object[]{"a1_island1", "a1_island2", "a1_island3", "a2_island2"});
      object oldDesertIslandSquareIndex = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
      {
        int _g_current = (int)(0);
        Array<object> _g_keys = ArchipelagoMigration.getOldDesertIslandSquares();
        {
          while ((_g_current < _g_keys.length)){
                        string squareCoords = Runtime.toString(_g_keys[_g_current]);
                        _g_current++;
            global::haxe.root.Reflect.setField(oldDesertIslandSquareIndex, squareCoords, true);
          }
          
        }
        
      }
      {
        int _g_current = (int)(0);
        Array<object> _g_keys = islands;
        {
          while ((_g_current < _g_keys.length)){
                        string island = Runtime.toString(_g_keys[_g_current]);
                        _g_current++;
            // a2_island2 is matched against the hard-coded old squares. The other islands use the
            // "squares" object of their map_items definition, where a key only needs to be
            // present.
            if (global::haxe.root.Reflect.hasField(string.Equals(island,"a2_island2") ? oldDesertIslandSquareIndex : Runtime.getField(CopyObject.copyObject<object>(globals.context.defs.searchProperty(new Array<object>(new object[]{"map_items", island}))), "squares", 2060355894, true), square)) {
                            return island;
                        }
          }
          
        }
        
      }
      return default(string);
    }
    /// <summary>
    /// Collects the integer ids of every map item whose current square is one of the old desert
    /// squares. The check uses coordinates as they are now, so this must run before moveItems.
    /// </summary>
    public static    Array<int> getDesertIslandItemIds() {
      Array<object> squares = ArchipelagoMigration.getOldDesertIslandSquares();
      Array<int> itemIds = new Array<int>(new int[]{});
      object itemsObj = globals.context.storage.getProperty("map.items", false);
      {
        int _g1_current = (int)(0);
        Array<object> _g1_keys = _DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object,object>(itemsObj);
        {
          while ((_g1_current < _g1_keys.length)){
                        string itemId = Runtime.toString(_g1_keys[_g1_current]);
                        _g1_current++;
            string itemSquare = ArchipelagoMigration.detectSquare(Runtime.getField(global::haxe.root.Reflect.field(itemsObj, itemId), "coords", 1216652318, true));
            if ((squares.indexOf(itemSquare, new Null<int>()) >= 0)) {
                            itemIds.push(global::haxe.root.Std.parseInt(itemId).@value);
                        }
          }
          
        }
        
      }
      return itemIds;
    }
    /// <summary>
    /// Each id is turned back into a string key. x and y are written as two separate properties,
    /// using the coords read before either write.
    /// </summary>
    public static    void moveItems(Array<int> itemIds, int offsetX, int offsetY) {
      {
        int _g_current = (int)(0);
        Array<int> _g_keys = itemIds;
        {
          while ((_g_current < _g_keys.length)){
                        int key = (int)(_g_keys[_g_current]);
                        _g_current++;
            string itemId = global::haxe.root.Std.@string(key);
            object coords = globals.context.storage.getProperty(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", itemId), ".coords"), true);
            globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", itemId), ".coords.x"), ((int) (((int) (global::haxe.lang.Runtime.getField_f(coords, "x", 120, true)) ) + offsetX) ));
            globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", itemId), ".coords.y"), ((int) (((int) (global::haxe.lang.Runtime.getField_f(coords, "y", 121, true)) ) + offsetY) ));
          }
          
        }
        
      }
    }
    /// <summary>
    /// Works in two passes. The first removes each moved item from every square bucket under
    /// "map.squares", checking items × squares pairs. The second re-adds each item through the
    /// obstacles square index, using its new coordinates and footprint.
    /// </summary>
    public static    void updateSquareIndex(Array<int> itemIds) {
      object squares = globals.context.storage.getProperty("map.squares", true);
      {
        int _g_current = (int)(0);
        Array<int> _g_keys = itemIds;
        {
          while ((_g_current < _g_keys.length)){
                        int itemId = (int)(_g_keys[_g_current]);
                        _g_current++;
            {
              int _g1_current = (int)(0);
              Array<object> _g1_keys = _DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object,object>(squares);
              {
                while ((_g1_current < _g1_keys.length)){
                                    string squareKey = Runtime.toString(_g1_keys[_g1_current]);
                                    _g1_current++;
                  if (global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(squares, squareKey), global::haxe.root.Std.@string(itemId))) {
                                        // Removal path: "map.squares.<square>.<itemId>".
                                        globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.squares.", global::haxe.root.Std.@string(squareKey)), "."), global::haxe.root.Std.@string(itemId)), null);
                                    }
                }
                
              }
              
            }
            
          }
          
        }
        
      }
      {
        int _g2_current = (int)(0);
        Array<int> _g2_keys = itemIds;
        {
          while ((_g2_current < _g2_keys.length)){
                        int key = (int)(_g2_keys[_g2_current]);
                        _g2_current++;
            string itemId = global::haxe.root.Std.@string(key);
            object item = globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("map.items.", itemId), default(bool));
            object def = globals.context.defs.searchProperty(new Array<object>(new object[]{"map_items", Runtime.toString(Runtime.getField(item, "type_id", 2027188096, true))}));
            // A missing or even rotation counts as unrotated. An odd rotation swaps the footprint:
            // width 3, height 2, rotation 1 gives size 2 and rotSize 3.
            bool notRotated = ( (! (Null<object>.ofDynamic<int>(Runtime.getField(item, "rotation", 143015230, true)).hasValue)) || (Runtime.toInt(Runtime.getField(item, "rotation", 143015230, true)) % 2 == 0) );
            int x = (int) (Runtime.getField_f(Runtime.getField(item, "coords", 1216652318, true), "x", 120, true));
            int y = (int) (Runtime.getField_f(Runtime.getField(item, "coords", 1216652318, true), "y", 121, true));
            int size = ( (notRotated) ? ((int) (Runtime.getField_f(def, "width", 1247983110, true))) : ((int) (Runtime.getField_f(def, "height", 38537191, true))) );
            int rotSize = ( (notRotated) ? ((int) (Runtime.getField_f(def, "height", 38537191, true))) : ((int) (Runtime.getField_f(def, "width", 1247983110, true))) );
            // Field ids 120 and 121 are the same ids read above for x and y. The other two ids
            // hold rotSize and size.
            object squareInfo = new DynamicObject(new int[]{}, new object[]{}, new int[]{104, 119, 120, 121}, new double[]{rotSize, size, x, y});
            globals.context.map.obstacles.get_squareIndex().add_object(key, squareInfo);
          }
          
        }
        
      }
    }
  }
}


 // namespace mimevel.modules
