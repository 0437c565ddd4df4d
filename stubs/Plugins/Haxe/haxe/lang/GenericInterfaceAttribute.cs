// Stand-in for the Haxe standard library for C#: names the generic class behind a non-generic interface view.
namespace haxe.lang
{
	[System.AttributeUsage(System.AttributeTargets.Interface)]
	public sealed class GenericInterfaceAttribute : System.Attribute
	{
		public readonly System.Type generic;

		public GenericInterfaceAttribute(System.Type generic)
		{
			this.generic = generic;
		}
	}
}
