// EventCondition: the conditions an event's activity depends on.
namespace mimevel.modules.events
{
	public class EventCondition
	{
		/// <summary>
		/// A lifetime {CanExpire, CreationTime, Duration} has run out at time when it can expire
		/// and time has reached CreationTime + Duration.
		/// </summary>
		public static bool lifetimeExpired(object lifeTime, double time)
		{
			if (( ( lifeTime == null ) || ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(lifeTime, "CanExpire", 949106671, false))) ))
			{
				return false;
			}
			
			return ( time >= ( global::haxe.lang.Runtime.getField_f(lifeTime, "CreationTime", 1269811180, true) + global::haxe.lang.Runtime.getField_f(lifeTime, "Duration", 1849674612, true) ) );
		}
		
		
		/// <summary>
		/// By the condition's type, at args.Time: "period" holds from start (inclusive) to end
		/// (exclusive, none means open); "claw" while events.Claw is unused and unexpired;
		/// "starter_pack" while a StarterPack result is Started and unexpired. Other types never hold.
		/// </summary>
		public static bool check(object condition, object args)
		{
			double time = global::haxe.lang.Runtime.getField_f(args, "Time", 936769581, true);
			global::mimevel.core.DataStorage storage = global::haxe.root.globals.context.storage;
			switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(condition, "type", 1292432058, true)))
			{
				case "period":
				{
					object start = global::haxe.lang.Runtime.getField(condition, "start", 67859554, false);
					object end = global::haxe.lang.Runtime.getField(condition, "end", 5047259, false);
					return ( ( ( start == null ) || ( time >= global::haxe.lang.Runtime.toDouble(start) ) ) && ( ( end == null ) || ( time < global::haxe.lang.Runtime.toDouble(end) ) ) );
				}
				
				case "claw":
				{
					object claw = storage.getProperty("events.Claw", false);
					return ( ( claw != null ) && ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(claw, "ClawUsed", 152419804, false))) && ! (global::mimevel.modules.events.EventCondition.lifetimeExpired(global::haxe.lang.Runtime.getField(claw, "LifeTime", 821883721, false), time)) );
				}
				
				case "starter_pack":
				{
					object results = storage.getProperty("events.StarterPack.Results", false);
					if (( results == null ))
					{
						return false;
					}
					
					global::haxe.root.Array<object> list = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (results) ))) );
					int i = 0;
					while (( i < list.length ))
					{
						object result = list[i];
						i++;
						if (( string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "Condition", 503761275, true)), "Started") && ! (global::mimevel.modules.events.EventCondition.lifetimeExpired(global::haxe.lang.Runtime.getField(result, "Lifetime", 1176749865, false), time)) ))
						{
							return true;
						}
					}
					
					return false;
				}
				
				default:
				{
					return false;
				}
			}
		}
		
		
	}
}
