// Stand-in for the Haxe standard library for C#: the marker argument of the constructors that skip the Haxe constructor body.
namespace haxe.lang
{
	public enum EmptyObject
	{
		EMPTY
	}
}
