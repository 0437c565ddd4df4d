/*
 * Same shape as the int-keyed map interface but keyed by string: lookup, exists, resize and cast
 * methods, linked to StringMap<object>.
 */
namespace haxe.ds
{
	[haxe.lang.GenericInterface(typeof(global::haxe.ds.StringMap<object>))]
	public interface StringMap : haxe.lang.IHxObject, haxe.lang.IGenericObject
	{
		#pragma warning disable 109
		object haxe_ds_StringMap_cast<T_c>();
		
		object haxe_IMap_cast<K_c, V_c>();
		
		new int lookup(string key);
		
		new void resize(int newNBuckets);
		
		new bool exists(string key);
		#pragma warning restore 109
	}
}
