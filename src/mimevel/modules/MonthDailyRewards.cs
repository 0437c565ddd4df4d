// MonthDailyRewards module: one reward a day from the month's
// list in defs month_daily_rewards.rewards, progress kept at player.month_daily_rewards {day, time}.
namespace mimevel.modules
{
	public class MonthDailyRewards : global::haxe.lang.HxObject
	{
		public MonthDailyRewards(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public MonthDailyRewards()
		{
		}
		
		
		/// <summary>
		/// True unless a reward was already taken on the same day (times in milliseconds, as the
		/// client sends them; days counted from time 0 in whole 86400000 ms steps).
		/// </summary>
		public virtual bool checkCanGetReward(double time)
		{
			object last = global::haxe.root.globals.context.storage.getProperty("player.month_daily_rewards.time", false);
			return ( ( last == null ) || ( global::System.Math.Floor(( time / 86400000 )) > global::System.Math.Floor(( global::haxe.lang.Runtime.toDouble(last) / 86400000 )) ) );
		}
		
		
		/// <summary>
		/// Credits the resources of the day's entry (the list starts again after its end) and moves
		/// on to the next day.
		/// </summary>
		public virtual void getReward(double time)
		{
			if ( ! (this.checkCanGetReward(time)))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("Daily reward is already received today", "reward_already_received"));
			}
			
			global::haxe.root.Array<object> rewards = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"month_daily_rewards", "rewards"}))))))) );
			int day = ((int) (global::mimevel.modules.Player.amountAt("player.month_daily_rewards.day")) );
			object entry = rewards[( day % rewards.length )];
			global::haxe.root.globals.context.player.change_resource_balance(global::haxe.lang.Runtime.getField(entry, "resources", 967890917, true), true, null, null, new global::haxe.lang.Null<bool>(true, true));
			global::haxe.root.globals.context.storage.set_property("player.month_daily_rewards", global::mimevel.core.DataStorage.record(new object[]{"day", ((double) (( day + 1 )) ), "time", ((double) (time) )}));
		}
		
		
	}
}
