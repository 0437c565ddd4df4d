// Tokens module: the token queries' target; no command calls into it.
namespace mimevel.modules
{
	public class Tokens : global::haxe.lang.HxObject
	{
		public Tokens(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Tokens()
		{
		}
		
		
	}
}
