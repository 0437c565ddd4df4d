// Stand-in for the Haxe standard library for C#: marks the generic classes that have a non-generic interface view.
namespace haxe.lang
{
	public interface IGenericObject
	{
	}
}
