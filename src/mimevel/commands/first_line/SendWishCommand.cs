// SendWishCommand: asks a friend for a gift of defs gifts.giftTypes while the day's wishes last (args friend_id, gift_id, time).
namespace mimevel.commands.first_line
{
	public class SendWishCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public SendWishCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public SendWishCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// The wish takes one of the day's wishes (defs gifts.wishesPerDay; none left:
		/// no_wishes_left) and is the player's last wish from the friend
		/// (player.friends.&lt;friend_id&gt; last_wish_time, last_wish_gift_id).
		/// </summary>
		public virtual void execute(object args)
		{
			string friend = global::haxe.lang.Runtime.concat("player.friends.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "friend_id", global::haxe.lang.FieldLookup.hash("friend_id"), true)));
			double time = global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true);
			if (( global::mimevel.modules.Player.leftOfDay("wishesPerDay", "wishes", time) <= 0 ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("No wishes left today", "no_wishes_left"));
			}
			
			global::mimevel.modules.Player.countOfDay("wishes", time);
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(friend, ".last_wish_time"), time);
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(friend, ".last_wish_gift_id"), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "gift_id", global::haxe.lang.FieldLookup.hash("gift_id"), true)));
		}
		
		
	}
}
