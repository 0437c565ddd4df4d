// Amulets module: the amulet queries' target; no command calls into it.
namespace mimevel.modules
{
	public class Amulets : global::haxe.lang.HxObject
	{
		public Amulets(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Amulets()
		{
		}
		
		
	}
}
