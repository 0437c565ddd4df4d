// Event: a timed event from the definitions ("$metaType": "Event"),
// active while all its conditions hold; other definition fields are kept as they come.
namespace mimevel.modules.events
{
	/// <summary>
	/// Field reads and writes by name go through the __hx_ switches below; names the class does not
	/// declare are kept in extra instead of failing.
	/// </summary>
	public class Event : global::haxe.lang.HxObject
	{
		/// <summary>
		/// An instance made this way skips __hx_ctor_mimevel_modules_events_Event, so conditions
		/// stays null and isActive returns true until conditions is set.
		/// </summary>
		public Event(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Event()
		{
			global::mimevel.modules.events.Event.__hx_ctor_mimevel_modules_events_Event(this);
		}
		
		
		public static void __hx_ctor_mimevel_modules_events_Event(global::mimevel.modules.events.Event __hx_this)
		{
			// Starts with an empty list, so an event built with new Event() and no conditions set
			// is always active.
			__hx_this.conditions = new global::haxe.root.Array<object>();
		}
		
		
		public string event_id;
		
		/// <summary>
		/// Each entry is passed as-is to EventCondition.check.
		/// </summary>
		public global::haxe.root.Array<object> conditions;
		
		/// <summary>
		/// Definition fields this class does not declare.
		/// </summary>
		public object extra;
		
		/// <summary>
		/// args carries the Time to check at.
		/// </summary>
		public virtual bool isActive(object args)
		{
			// args goes unchanged to every condition.
			return this.checkConditions(this.conditions, args);
		}
		
		
		/// <summary>
		/// True when every condition holds (see EventCondition.check); no conditions always hold.
		/// </summary>
		public virtual bool checkConditions(global::haxe.root.Array<object> conditions, object args)
		{
			// A null list counts as empty, so it holds.
			if (( conditions == null ))
			{
				return true;
			}
			
			int i = 0;
			while (( i < conditions.length ))
			{
				// Checking stops at the first failing condition: for [a, b, c] with b failing, c
				// is never checked.
				if ( ! (global::mimevel.modules.events.EventCondition.check(conditions[i], args)))
				{
					return false;
				}
				
				i++;
			}
			
			return true;
		}
		
		
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			switch (hash)
			{
				case 1088435744:
				{
					this.event_id = global::haxe.lang.Runtime.toString(@value);
					return @value;
				}
				
				case 825785976:
				{
					// A value that is not a Haxe Array throws InvalidCastException at the cast.
					this.conditions = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (@value) ))) );
					return @value;
				}
				
				default:
				{
					if (( this.extra == null ))
					{
						// Created empty on first use and then filled one field at a time.
						this.extra = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					}
					
					global::haxe.root.Reflect.setField(this.extra, field, @value);
					return @value;
				}
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1857019216:
				{
					return new global::haxe.lang.Closure(this, "isActive", 1857019216);
				}
				
				case 714204512:
				{
					return new global::haxe.lang.Closure(this, "checkConditions", 714204512);
				}
				
				case 1088435744:
				{
					return this.event_id;
				}
				
				case 825785976:
				{
					return this.conditions;
				}
				
				default:
				{
					// A name is looked up in extra before the base class, so a stored definition
					// field is found even though the switch does not declare it.
					if (( ( this.extra != null ) && global::haxe.root.Reflect.hasField(this.extra, field) ))
					{
						return global::haxe.root.Reflect.field(this.extra, field);
					}
					
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 1857019216:
				{
					return this.isActive(dynargs[0]);
				}
				
				case 714204512:
				{
					// The first dynamic argument must be a Haxe Array and the second is the args
					// passed on.
					return this.checkConditions(((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (dynargs[0]) ))) ), dynargs[1]);
				}
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			// Declared fields are listed first, then the names held in extra, then whatever the
			// base class adds.
			baseArr.push("event_id");
			baseArr.push("conditions");
			if (( this.extra != null ))
			{
				global::haxe.root.Array<object> names = global::haxe.root.Reflect.fields(this.extra);
				int i = 0;
				while (( i < names.length ))
				{
					baseArr.push(names[i]);
					i++;
				}
			}
			
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
