/*
 * _new returns the given DataStorage itself, so no wrapper object is created.
 */
using haxe.lang;
namespace mimevel.core._TypedDataStorage
{
	public sealed class TypedDataStorage_Impl_
	{
		
		public static global::mimevel.core.DataStorage _new(global::mimevel.core.DataStorage ds)
		{
			unchecked
			{
				return ds;
			}
		}
		
	}
}
