// MetaType_Impl_: reads the "$metaType" name a definition or message carries.
namespace _MetaType
{
	public sealed class MetaType_Impl_
	{
		/// <summary>
		/// The "$metaType" string of an object, or null for anything that has none.
		/// </summary>
		public static string Get(object obj)
		{
			if (( ( obj == null ) || ( obj is string ) || ( obj is global::haxe.root.Array ) || ! (global::haxe.root.Reflect.hasField(obj, "$metaType")) ))
			{
				return null;
			}
			
			return global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(obj, "$metaType"));
		}
		
		
	}
}
