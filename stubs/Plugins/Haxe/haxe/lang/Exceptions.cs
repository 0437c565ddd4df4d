// Stand-in for the Haxe standard library for C#: the slot holding the exception being handled.
namespace haxe.lang
{
	public static class Exceptions
	{
		[System.ThreadStatic]
		public static System.Exception exception;
	}
}
