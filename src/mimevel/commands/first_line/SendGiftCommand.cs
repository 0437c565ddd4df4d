// SendGiftCommand: sends a friend a gift of defs gifts.giftTypes, free while the day's free gifts last, else paid (args friend_id, gift_id, for_real, time).
namespace mimevel.commands.first_line
{
	public class SendGiftCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public SendGiftCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public SendGiftCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// A paid gift (for_real) is charged its type's buy_cost. A free one takes one of the day's
		/// free gifts (defs gifts.freeGiftsPerDay; none left: no_free_gifts_left) and is the friend's
		/// last free gift (player.friends.&lt;friend_id&gt;.last_free_gift_time). Either counts in the
		/// day's gifts sent to the friend (player.gifts.sent.&lt;friend_id&gt;).
		/// </summary>
		public virtual void execute(object args)
		{
			string friendId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "friend_id", global::haxe.lang.FieldLookup.hash("friend_id"), true));
			string giftId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "gift_id", global::haxe.lang.FieldLookup.hash("gift_id"), true));
			double time = global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true);
			object gift = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"gifts", "giftTypes", giftId}));
			if (( gift == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Gift not found ", giftId), "gift_not_found"));
			}
			
			if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(args, "for_real", 1699708820, true)))
			{
				global::haxe.root.globals.context.player.change_resource_balance(global::haxe.root.Reflect.field(gift, "buy_cost"), false, global::mimevel.modules._Reason.Reason_Impl_.CreateForSentGift(false, giftId, false, friendId), null, default(global::haxe.lang.Null<bool>));
			}
			else
			{
				if (( global::mimevel.modules.Player.leftOfDay("freeGiftsPerDay", "free", time) <= 0 ))
				{
					throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("No free gifts left today", "no_free_gifts_left"));
				}
				
				global::mimevel.modules.Player.countOfDay("free", time);
				global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("player.friends.", friendId), ".last_free_gift_time"), time);
			}
			
			global::mimevel.modules.Player.countOfDay(global::haxe.lang.Runtime.concat("sent.", friendId), time);
		}
		
		
	}
}
