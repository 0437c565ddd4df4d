// Map module: map items and their states, the squares of the
// islands, and the parts of the map (items, dragons, obstacles, archipelagos, crops).
namespace mimevel.modules
{
	public class Map : global::haxe.lang.HxObject
	{
		public Map(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Map()
		{
			this.items = new global::mimevel.modules.MapItems();
			this.dragons = new global::mimevel.modules.Dragons();
			this.obstacles = new global::mimevel.modules.Obstacles();
			this.archipelagos = new global::mimevel.modules.Archipelagos();
			this.crops = new global::mimevel.modules.Crops();
		}
		
		
		/// <summary>
		/// Side of a map square in cells; square "XxY" holds the cells with floor(x/32) = X and
		/// floor(y/32) = Y.
		/// </summary>
		public const int SQUARE_SIZE = 32;
		
		public global::mimevel.modules.MapItems items;
		
		public global::mimevel.modules.Dragons dragons;
		
		public global::mimevel.modules.Obstacles obstacles;
		
		public global::mimevel.modules.Archipelagos archipelagos;
		
		public global::mimevel.modules.Crops crops;
		
		/// <summary>
		/// Throws item_not_found unless the id is a map item or a dragon.
		/// </summary>
		public virtual void checkItemExists(int itemId)
		{
			if (( this.getItem(itemId) == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Item not found ", global::haxe.lang.Runtime.toString(itemId)), "item_not_found"));
			}
		}
		
		
		/// <summary>
		/// The stored map item or dragon (not a copy), or null.
		/// </summary>
		public virtual object getItem(int itemId)
		{
			object item = global::haxe.root.globals.context.storage.getProperty(this.itemPath(itemId), false);
			if (( item == null ))
			{
				item = global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString(itemId)), false);
			}
			
			return item;
		}
		
		
		/// <summary>
		/// Where the item's record is kept: map.crops.&lt;id&gt; for a crop, map.dragons.&lt;id&gt; for a
		/// dragon or an egg (the client reads them there), map.items.&lt;id&gt; otherwise.
		/// </summary>
		public virtual string itemPath(int itemId)
		{
			string crop = global::haxe.lang.Runtime.concat("map.crops.", global::haxe.lang.Runtime.toString(itemId));
			string dragon = global::mimevel.modules.Dragons.path(itemId);
			return ( global::haxe.root.globals.context.storage.has_property(crop) ? crop : global::haxe.root.globals.context.storage.has_property(dragon) ? dragon : global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString(itemId)) );
		}
		
		
		/// <summary>
		/// Sets the location's dragons list (map.items.&lt;id&gt;.dragons) with the dragon taken out
		/// and, when add is true, put at its end.
		/// </summary>
		public virtual void listDragon(int locationId, int dragonId, bool add)
		{
			string path = global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString(locationId)), ".dragons");
			global::haxe.root.Array<object> held = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::haxe.root.globals.context.storage.getProperty(path, false)) ))) );
			global::haxe.root.Array<object> ids = new global::haxe.root.Array<object>();
			int i = 0;
			while (( ( held != null ) && ( i < held.length ) ))
			{
				if (( global::haxe.lang.Runtime.toInt(held[i]) != dragonId ))
				{
					ids.push(held[i]);
				}
				
				i++;
			}
			
			if (add)
			{
				ids.push(dragonId);
			}
			
			global::haxe.root.globals.context.storage.set_property(path, ids);
		}
		
		
		public virtual string getItemType(int itemId)
		{
			this.checkItemExists(itemId);
			return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this.getItem(itemId), "type_id", 2027188096, true));
		}
		
		
		/// <summary>
		/// Sets map.items.&lt;id&gt;.state to {state_id, start_time: time, duration}. Without a
		/// duration the definition's states[stateId].duration is used (0 when it has none).
		/// </summary>
		public virtual void changeMapItemState(int itemId, int stateId, double time, global::haxe.lang.Null<double> price, global::haxe.lang.Null<double> duration, global::haxe.lang.Null<bool> silent)
		{
			double length = ( duration.hasValue ? duration.@value : this.stateDuration(this.getItemType(itemId), stateId) );
			object state = global::mimevel.core.DataStorage.record(new object[]{"start_time", ((double) (time) ), "duration", ((double) (length) ), "state_id", ((double) (stateId) )});
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(this.itemPath(itemId), ".state"), state);
		}
		
		
		/// <summary>
		/// The definition's states[stateId].duration, 0 when there is none.
		/// </summary>
		public virtual double stateDuration(string typeId, int stateId)
		{
			object state = this.stateDef(typeId, stateId);
			if (( ( state == null ) || ! (global::haxe.root.Reflect.hasField(state, "duration")) ))
			{
				return 0.0;
			}
			
			return global::haxe.lang.Runtime.getField_f(state, "duration", 344854356, true);
		}
		
		
		public virtual object stateDef(string typeId, int stateId)
		{
			object states = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", typeId, "states"}));
			if (( ( states == null ) || ( stateId < 0 ) || ( stateId >= global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(states, "length", 520590566, true)) ) ))
			{
				return null;
			}
			
			return ((global::haxe.root.Array) (states) )[stateId];
		}
		
		
		/// <summary>
		/// True when the item has no state or its state's time (start_time + duration) has passed.
		/// </summary>
		public virtual bool isStateFinished(int itemId, double time)
		{
			object state = global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat(this.itemPath(itemId), ".state"), false);
			return ( ( state == null ) || ( time >= ( global::haxe.lang.Runtime.getField_f(state, "start_time", 150425674, true) + global::haxe.lang.Runtime.getField_f(state, "duration", 344854356, true) ) ) );
		}
		
		
		public virtual int stateId(int itemId)
		{
			object state = global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat(this.itemPath(itemId), ".state.state_id"), false);
			return ( (state == null) ? 0 : global::haxe.lang.Runtime.toInt(state) );
		}
		
		
		/// <summary>
		/// The squares ("XxY") of the islands' definitions, each mapped to its island.
		/// </summary>
		public virtual global::haxe.ds.StringMap<object> getSquaresForIslands(global::haxe.root.Array<object> islands)
		{
			global::haxe.ds.StringMap<object> squares = new global::haxe.ds.StringMap<object>();
			int i = 0;
			while (( i < islands.length ))
			{
				string island = global::haxe.lang.Runtime.toString(islands[i]);
				i++;
				global::haxe.root.Array<object> keys = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", island, "squares"})));
				int j = 0;
				while (( j < keys.length ))
				{
					squares.@set(global::haxe.lang.Runtime.toString(keys[j]), island);
					j++;
				}
			}
			
			return squares;
		}
		
		
		/// <summary>
		/// True when every square the rect {x, y, w, h} touches is one of the given squares.
		/// </summary>
		public virtual bool coordsWithinAvailableSquares(object rect, global::haxe.ds.StringMap<object> squares)
		{
			int x = ((int) (global::haxe.lang.Runtime.getField_f(rect, "x", 120, true)) );
			int y = ((int) (global::haxe.lang.Runtime.getField_f(rect, "y", 121, true)) );
			int right = ( ( x + ((int) (global::haxe.lang.Runtime.getField_f(rect, "w", 119, true)) ) ) - 1 );
			int bottom = ( ( y + ((int) (global::haxe.lang.Runtime.getField_f(rect, "h", 104, true)) ) ) - 1 );
			int sx = global::mimevel.modules.Map.square(x);
			while (( sx <= global::mimevel.modules.Map.square(right) ))
			{
				int sy = global::mimevel.modules.Map.square(y);
				while (( sy <= global::mimevel.modules.Map.square(bottom) ))
				{
					if ( ! (squares.exists(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.toString(sx), "x"), global::haxe.lang.Runtime.toString(sy)))))
					{
						return false;
					}
					
					sy++;
				}
				
				sx++;
			}
			
			return true;
		}
		
		
		public static int square(int cell)
		{
			return ((int) (global::System.Math.Floor(( ((double) (cell) ) / global::mimevel.modules.Map.SQUARE_SIZE ))) );
		}
		
		
		/// <summary>
		/// The global obstacles of an archipelago map each x column to its free lanes (lane start
		/// y to lane height). The rect fits when its column has a lane holding y to y + h.
		/// </summary>
		public virtual bool coordsWithinArchGlobalObstacles(object rect, object globalObstacles)
		{
			string column = global::haxe.lang.Runtime.toString(((int) (global::haxe.lang.Runtime.getField_f(rect, "x", 120, true)) ));
			if (( ( globalObstacles == null ) || ! (global::haxe.root.Reflect.hasField(globalObstacles, column)) ))
			{
				return false;
			}
			
			object lanes = global::haxe.root.Reflect.field(globalObstacles, column);
			int y = ((int) (global::haxe.lang.Runtime.getField_f(rect, "y", 121, true)) );
			int bottom = ( y + ((int) (global::haxe.lang.Runtime.getField_f(rect, "h", 104, true)) ) );
			global::haxe.root.Array<object> starts = global::haxe.root.Reflect.fields(lanes);
			int i = 0;
			while (( i < starts.length ))
			{
				string start = global::haxe.lang.Runtime.toString(starts[i]);
				i++;
				int top = global::haxe.root.Std.parseInt(start).@value;
				if (( ( y >= top ) && ( bottom <= ( top + global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(lanes, start)) ) ) ))
				{
					return true;
				}
			}
			
			return false;
		}
		
		
		/// <summary>
		/// A free {x, y, w, h} for a width by height item on the archipelago, or null.
		/// </summary>
		public virtual object findFreeSpaceForRect(string archipelagoTypeId, int width, int height)
		{
			return new global::mimevel.LinearSearcher(archipelagoTypeId).search(width, height);
		}
		
		
		/// <summary>
		/// True when the rect {x, y, w, h} lies within the archipelago's islands and free lanes and
		/// meets no other item placed on that archipelago (itemId, the item being moved, is skipped).
		/// </summary>
		public virtual bool placementAllowed(string archipelagoTypeId, object rect, int itemId)
		{
			global::mimevel.LinearSearcher searcher = new global::mimevel.LinearSearcher(archipelagoTypeId);
			if (( ! (this.coordsWithinAvailableSquares(rect, searcher._availableSquares)) ||  ! (this.coordsWithinArchGlobalObstacles(rect, searcher._globalObstacles)) ))
			{
				return false;
			}
			
			global::haxe.root.Array<int> ids = this.obstacles.get_squareIndex().get_possible_intersects(rect);
			int i = 0;
			while (( i < ids.length ))
			{
				int id = ids[i];
				i++;
				if (( ( id == itemId ) ||  ! (global::haxe.root.globals.context.storage.has_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.archipelagos.", archipelagoTypeId), "."), global::haxe.lang.Runtime.toString(id)))) ))
				{
					continue;
				}
				
				object bounds = this.obstacles.getMapItemBoundsById(id, default(global::haxe.lang.Null<bool>));
				if (( ( bounds != null ) && this.obstacles.rects_intersect(rect, bounds) ))
				{
					return false;
				}
			}
			
			return true;
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1555366348:
				{
					return new global::haxe.lang.Closure(this, "findFreeSpaceForRect", 1555366348);
				}
				
				case 772187587:
				{
					return new global::haxe.lang.Closure(this, "placementAllowed", 772187587);
				}
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 1555366348:
				{
					return this.findFreeSpaceForRect(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
				}
				
				case 772187587:
				{
					return this.placementAllowed(global::haxe.lang.Runtime.toString(dynargs[0]), dynargs[1], global::haxe.lang.Runtime.toInt(dynargs[2]));
				}
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
			}
		}
		
		
	}
}
