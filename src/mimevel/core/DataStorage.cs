// DataStorage: the player's state as a tree of dynamic objects,
// read and written by dotted paths, with every write and event kept in order in `changes`.
namespace mimevel.core
{
	public class DataStorage : global::haxe.lang.HxObject
	{
		public DataStorage(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public DataStorage(object data)
		{
			this.data = ( (data == null) ? new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}) : data );
			this.changes = new global::haxe.root.Array<object>();
		}
		
		
		public object data;
		
		/// <summary>
		/// One entry per write or event, in the order they happened: [path, value] for a write
		/// (value null for a removal) and [event name, event data] for an event.
		/// </summary>
		public global::haxe.root.Array<object> changes;
		
		/// <summary>
		/// The value at path, or null when any part of the path is absent. With copy the caller
		/// gets a deep copy to change and write back; without it, the stored object itself.
		/// </summary>
		public virtual object getProperty(string path, bool copy)
		{
			object node = this.find(global::haxe.lang.StringExt.split(path, "."));
			return ( copy ? global::CopyObject.copyObject<object>(node) : node );
		}
		
		
		public virtual bool has_property(string path)
		{
			return ( this.find(global::haxe.lang.StringExt.split(path, ".")) != null );
		}
		
		
		public virtual object @get(global::haxe.root.Array<object> path)
		{
			return this.find(path);
		}
		
		
		/// <summary>
		/// Writes value at path, creating the objects on the way; null removes the last key.
		/// </summary>
		public virtual void set_property(string path, object @value)
		{
			global::haxe.root.Array<object> keys = global::haxe.lang.StringExt.split(path, ".");
			object node = this.data;
			int i = 0;
			while (( i < ( keys.length - 1 ) ))
			{
				string key = global::haxe.lang.Runtime.toString(keys[i]);
				i++;
				object next = global::mimevel.core.DataStorage.child(node, key);
				if (( next == null ))
				{
					if (( @value == null ))
					{
						return ;
					}
					
					next = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					global::haxe.root.Reflect.setField(node, key, next);
				}
				
				node = next;
			}
			
			string last = global::haxe.lang.Runtime.toString(keys[( keys.length - 1 )]);
			if (( @value == null ))
			{
				global::haxe.root.Reflect.deleteField(node, last);
			}
			else if (( node is global::haxe.root.Array ))
			{
				((global::haxe.root.Array) (node) )[global::haxe.root.Std.parseInt(last).@value] = @value;
			}
			else
			{
				global::haxe.root.Reflect.setField(node, last, @value);
			}
			
			this.changes.push(new global::haxe.root.Array<object>(new object[]{path, global::CopyObject.copyObject<object>(@value)}));
		}
		
		
		public virtual void set_event(string name, object data)
		{
			this.changes.push(new global::haxe.root.Array<object>(new object[]{name, data}));
		}
		
		
		/// <summary>
		/// A new object from name, value pairs; whole numbers are kept as ints.
		/// </summary>
		public static object record(object[] namesAndValues)
		{
			object result = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			int i = 0;
			while (( i < namesAndValues.Length ))
			{
				object @value = namesAndValues[( i + 1 )];
				global::haxe.root.Reflect.setField(result, global::haxe.lang.Runtime.toString(namesAndValues[i]), ( (@value is double) ? global::mimevel.modules.Player.number(((double) (@value) )) : @value ));
				i += 2;
			}
			
			return result;
		}
		
		
		public virtual object find(global::haxe.root.Array<object> keys)
		{
			object node = this.data;
			int i = 0;
			while (( ( node != null ) && ( i < keys.length ) ))
			{
				node = global::mimevel.core.DataStorage.child(node, global::haxe.lang.Runtime.toString(keys[i]));
				i++;
			}
			
			return node;
		}
		
		
		public static object child(object node, string key)
		{
			if (( node is global::haxe.root.Array ))
			{
				global::haxe.lang.Null<int> index = global::haxe.root.Std.parseInt(key);
				global::haxe.root.Array array = ((global::haxe.root.Array) (node) );
				if (( ! (index.hasValue) || ( index.@value < 0 ) || ( index.@value >= global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(array, "length", 520590566, true)) ) ))
				{
					return null;
				}
				
				return array[index.@value];
			}
			
			if (( ( node is string ) || ! (global::haxe.root.Reflect.hasField(node, key)) ))
			{
				return null;
			}
			
			return global::haxe.root.Reflect.field(node, key);
		}
		
		
	}
}
