// InviteGifts module: the invite gift queries' target; no command calls into it.
namespace mimevel.modules
{
	public class InviteGifts : global::haxe.lang.HxObject
	{
		public InviteGifts(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public InviteGifts()
		{
		}
		
		
	}
}
