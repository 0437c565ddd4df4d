// GiftForReview module: the rate-us offer kept at
// player.gift_for_review.current ({id, status, time}) and its gift.
namespace mimevel.modules
{
	public class GiftForReview : global::haxe.lang.HxObject
	{
		public GiftForReview(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public GiftForReview()
		{
		}
		
		
		/// <summary>
		/// Gives the gift of defs gift_for_review.reward once: status 2 marks it given, and a second
		/// call throws gift_already_received.
		/// </summary>
		public virtual void getGift(double time)
		{
			global::haxe.root.globals.context.player.giftForReview.checkNotGiven();
			object reward = global::CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"gift_for_review", "reward"})));
			global::haxe.root.globals.context.player.change_resource_balance(reward, true, null, null, new global::haxe.lang.Null<bool>(true, true));
			object id = global::haxe.root.globals.context.storage.getProperty("player.gift_for_review.current.id", false);
			this.setStatus(time, ( (id == null) ? null : global::haxe.lang.Runtime.toString(id) ), 2);
		}
		
		
		public virtual void checkNotGiven()
		{
			if (( global::mimevel.modules.Player.amountAt("player.gift_for_review.current.status") == 2 ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("Gift for review is already received", "gift_already_received"));
			}
		}
		
		
		public virtual void setStatus(double time, string id, int status)
		{
			global::haxe.root.globals.context.storage.set_property("player.gift_for_review.current", global::mimevel.core.DataStorage.record(new object[]{"id", id, "status", ((double) (status) ), "time", ((double) (time) )}));
		}
		
		
	}
}
