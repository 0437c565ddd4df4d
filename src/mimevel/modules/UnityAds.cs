// UnityAds module: the rewarded-ad limits (a query target only); no command calls into it.
namespace mimevel.modules
{
	public class UnityAds : global::haxe.lang.HxObject
	{
		public UnityAds(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public UnityAds()
		{
		}
		
		
	}
}
