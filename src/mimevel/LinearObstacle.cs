/*
 * Enum with two constructors: Sky at index 0, a shared instance with no parameters, and MapObject
 * at index 1, which carries one rect value.
 */
using haxe.lang;
namespace mimevel
{
	public class LinearObstacle : haxe.lang.ParamEnum
	{
		public static global::mimevel.LinearObstacle MapObject(object rect)
		{
			unchecked
			{
				return new global::mimevel.LinearObstacle(1, new object[]{rect});
			}
		}
		
		
		public LinearObstacle(int index, object[] @params) : base(index, @params)
		{
		}
		
		
		public static readonly global::mimevel.LinearObstacle Sky = new global::mimevel.LinearObstacle(0, null);
		
		public override string getTag()
		{
			return global::mimevel.LinearObstacle.__hx_constructs[this.index];
		}
		
		
		/// <summary>
		/// getTag reads this by index, so its order must match the constructor indices.
		/// </summary>
		public static readonly string[] __hx_constructs = new string[]{"Sky", "MapObject"};
		
	}
}
