// Stand-in for the Haxe standard library for C#: Haxe's Math.
namespace haxe.root
{
	public static class Math
	{
		/// <summary>
		/// Rounds to the nearest integer, halves upwards: 2.5 gives 3, -2.5 gives -2.
		/// </summary>
		public static int round(double v)
		{
			return (int) System.Math.Floor(v + 0.5);
		}
	}
}
