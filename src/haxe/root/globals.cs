// The globals class: holds the context the commands and modules run in.
namespace haxe.root
{
	public class globals
	{
		public static global::haxe.root.Context context;
	}
}
