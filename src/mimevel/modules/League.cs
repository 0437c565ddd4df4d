// League module: the player's league (a query target only); no command calls into it.
namespace mimevel.modules
{
	public class League : global::haxe.lang.HxObject
	{
		public League(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public League()
		{
		}
		
		
	}
}
