/*
 * Non-generic IntMap view, tied by its attribute to IntMap<object>, exposing int-keyed lookup,
 * exists, resize and cast methods.
 */
namespace haxe.ds
{
	[haxe.lang.GenericInterface(typeof(global::haxe.ds.IntMap<object>))]
	public interface IntMap : haxe.lang.IHxObject, haxe.lang.IGenericObject
	{
		#pragma warning disable 109
		object haxe_ds_IntMap_cast<T_c>();
		
		object haxe_IMap_cast<K_c, V_c>();
		
		new void resize(int newNBuckets);
		
		new int lookup(int key);
		
		new bool exists(int key);
		#pragma warning restore 109
	}
}
