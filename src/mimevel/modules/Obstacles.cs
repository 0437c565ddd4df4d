// Obstacles module: the bounds of map items and the index of which
// items lie in which map square.
namespace mimevel.modules
{
	public class Obstacles : global::haxe.lang.HxObject
	{
		public Obstacles(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Obstacles()
		{
		}
		
		
		/// <summary>
		/// Null until the first get_squareIndex call, then cached for the object's lifetime.
		/// MapItems.addItemAt reaches it only through get_squareIndex, so the index is built before
		/// anything is added.
		/// </summary>
		public global::mimevel.modules.Obstacles.SquareIndex squareIndex;
		
		/// <summary>
		/// Built on first use from the items on the map; later placements are added to it.
		/// </summary>
		public virtual global::mimevel.modules.Obstacles.SquareIndex get_squareIndex()
		{
			// The first build scans only map.items; anything stored under other collections enters
			// the index only through add_object. Items whose bounds come back null (no coords) are
			// skipped.
			if (( this.squareIndex == null ))
			{
				this.squareIndex = new global::mimevel.modules.Obstacles.SquareIndex();
				global::haxe.root.Array<object> ids = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(global::haxe.root.globals.context.storage.getProperty("map.items", false));
				int i = 0;
				while (( i < ids.length ))
				{
					int id = global::haxe.root.Std.parseInt(global::haxe.lang.Runtime.toString(ids[i])).@value;
					i++;
					// The copy argument is passed as default, and getMapItemBoundsById does not
					// read it.
					object bounds = this.getMapItemBoundsById(id, default(global::haxe.lang.Null<bool>));
					if (( bounds != null ))
					{
						this.squareIndex.add_object(id, bounds);
					}
				}
			}
			
			return this.squareIndex;
		}
		
		
		/// <summary>
		/// {x, y, w, h} of a placed item: its coords and its definition's width and height,
		/// swapped at an odd rotation; null for an item without coords.
		/// </summary>
		public virtual object getMapItemBoundsById(int itemId, global::haxe.lang.Null<bool> copy)
		{
			object item = global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString(itemId)), false);
			if (( ( item == null ) || ! (global::haxe.root.Reflect.hasField(item, "coords")) ))
			{
				return null;
			}
			
			object def = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "type_id", 2027188096, true))}));
			object rotation = global::haxe.lang.Runtime.getField(item, "rotation", 143015230, false);
			// A missing rotation counts as unrotated. Any odd value (1, 3, or -1, since C# keeps
			// the sign in %) swaps the sides. For example, a 3×2 definition at rotation 1 yields w
			// 2, h 3.
			bool notRotated = ( ( rotation == null ) || ( ( global::haxe.lang.Runtime.toInt(rotation) % 2 ) == 0 ) );
			// An item whose type has no definition is treated as 1×1.
			double width = ( (def == null) ? 1.0 : global::haxe.lang.Runtime.getField_f(def, "width", 1247983110, true) );
			double height = ( (def == null) ? 1.0 : global::haxe.lang.Runtime.getField_f(def, "height", 38537191, true) );
			object coords = global::haxe.lang.Runtime.getField(item, "coords", 1216652318, true);
			return global::mimevel.core.DataStorage.record(new object[]{"h", ((double) (( notRotated ? height : width )) ), "w", ((double) (( notRotated ? width : height )) ), "x", ((double) (global::haxe.lang.Runtime.getField_f(coords, "x", 120, true)) ), "y", ((double) (global::haxe.lang.Runtime.getField_f(coords, "y", 121, true)) )});
		}
		
		
		/// <summary>
		/// True when the two {x, y, w, h} rects share at least one cell.
		/// </summary>
		public virtual bool rects_intersect(object a, object b)
		{
			double ax = global::haxe.lang.Runtime.getField_f(a, "x", 120, true);
			double ay = global::haxe.lang.Runtime.getField_f(a, "y", 121, true);
			double bx = global::haxe.lang.Runtime.getField_f(b, "x", 120, true);
			double by = global::haxe.lang.Runtime.getField_f(b, "y", 121, true);
			// Both spans are half-open, so rects that only share an edge do not intersect. For
			// example, a {x 0, y 0, w 2, h 2} and b {x 2, y 0, w 1, h 1} fail on bx < ax + aw (2 <
			// 2).
			return ( ( ax < ( bx + global::haxe.lang.Runtime.getField_f(b, "w", 119, true) ) ) && ( bx < ( ax + global::haxe.lang.Runtime.getField_f(a, "w", 119, true) ) ) && ( ay < ( by + global::haxe.lang.Runtime.getField_f(b, "h", 104, true) ) ) && ( by < ( ay + global::haxe.lang.Runtime.getField_f(a, "h", 104, true) ) ) );
		}
		
		
		/// <summary>
		/// Item ids by the map squares their bounds touch.
		/// </summary>
		public class SquareIndex
		{
			/// <summary>
			/// Keys are built as "&lt;sx&gt;x&lt;sy&gt;", for example "0x1". Each list holds the
			/// item ids whose bounds touch that square.
			/// </summary>
			public global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.List<int>> squares = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.List<int>>();
			
			public void add_object(int itemId, object rect)
			{
				foreach (string key in global::mimevel.modules.Obstacles.SquareIndex.squaresOf(rect))
				{
					global::System.Collections.Generic.List<int> ids;
					if ( ! (this.squares.TryGetValue(key, out ids)))
					{
						ids = new global::System.Collections.Generic.List<int>();
						this.squares[key] = ids;
					}
					
					// MapItems.addItemAt stores the item before it calls get_squareIndex. On first
					// use, the item is therefore indexed by the build and then added again here.
					// This Contains check keeps each id listed once per square.
					if ( ! (ids.Contains(itemId)))
					{
						ids.Add(itemId);
					}
				}
			}
			
			
			/// <summary>
			/// Every item id listed in a square the rect touches, each once, in the order met.
			/// </summary>
			public global::haxe.root.Array<int> get_possible_intersects(object rect)
			{
				global::haxe.root.Array<int> result = new global::haxe.root.Array<int>();
				foreach (string key in global::mimevel.modules.Obstacles.SquareIndex.squaresOf(rect))
				{
					global::System.Collections.Generic.List<int> ids;
					if (this.squares.TryGetValue(key, out ids))
					{
						foreach (int id in ids)
						{
							// An item spanning several squares appears in several lists. This
							// linear check keeps it once in the result, at its first position.
							if (( result.indexOf(id, default(global::haxe.lang.Null<int>)) == -1 ))
							{
								result.push(id);
							}
						}
					}
				}
				
				return result;
			}
			
			
			public static global::System.Collections.Generic.List<string> squaresOf(object rect)
			{
				global::System.Collections.Generic.List<string> keys = new global::System.Collections.Generic.List<string>();
				// The coordinates are cast to int, which truncates toward zero. The last cell
				// covered is x + w - 1. For example, x 5 and w 3 cover cells 5 to 7, so the square
				// range runs from square(5) to square(7) inclusive.
				int x = ((int) (global::haxe.lang.Runtime.getField_f(rect, "x", 120, true)) );
				int y = ((int) (global::haxe.lang.Runtime.getField_f(rect, "y", 121, true)) );
				int right = global::mimevel.modules.Map.square(( ( x + ((int) (global::haxe.lang.Runtime.getField_f(rect, "w", 119, true)) ) ) - 1 ));
				int bottom = global::mimevel.modules.Map.square(( ( y + ((int) (global::haxe.lang.Runtime.getField_f(rect, "h", 104, true)) ) ) - 1 ));
				int sx = global::mimevel.modules.Map.square(x);
				while (( sx <= right ))
				{
					int sy = global::mimevel.modules.Map.square(y);
					while (( sy <= bottom ))
					{
						// Keys are added column by column: all rows of one square column come
						// before the next column.
						keys.Add(( ( sx + "x" ) + sy ));
						sy++;
					}
					
					sx++;
				}
				
				return keys;
			}
			
			
		}
		
		
	}
}
