// CommonTypes: cooldowns, {TimeStart, Duration} in milliseconds,
// measured against the context's execution time.
namespace mimevel.modules
{
	public class CommonTypes
	{
		public static object createCooldown(double duration)
		{
			return global::mimevel.core.DataStorage.record(new object[]{"TimeStart", ((double) (global::haxe.root.globals.context.execution_time) ), "Duration", ((double) (duration) )});
		}
		
		
		/// <summary>
		/// On from TimeStart until TimeStart + Duration; a missing cooldown is off.
		/// </summary>
		public static bool cooldownIsOn(object cooldown)
		{
			if (( cooldown == null ))
			{
				return false;
			}
			
			double end = ( global::haxe.lang.Runtime.getField_f(cooldown, "TimeStart", 1523525877, true) + global::haxe.lang.Runtime.getField_f(cooldown, "Duration", 1849674612, true) );
			return ( global::haxe.root.globals.context.execution_time < end );
		}
		
		
	}
}
