// Stand-in for the Haxe standard library for C#: carries a thrown Haxe value that is not a .NET exception.
namespace haxe.lang
{
	public class HaxeException : System.Exception
	{
		public readonly object obj;

		public HaxeException(object obj) : base(global::haxe.root.Std.@string(obj))
		{
			this.obj = obj;
		}

		public static System.Exception wrap(object obj)
		{
			System.Exception e = obj as System.Exception;
			return e ?? new HaxeException(obj);
		}
	}
}
