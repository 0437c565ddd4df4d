/*
 * Two non-generic interfaces linked by attribute to Pair<object, object> and PairIterator<object,
 * object>; both have a generic cast method, and the iterator adds hasNext.
 */
namespace haxe.root
{
	[haxe.lang.GenericInterface(typeof(global::haxe.root.Pair<object, object>))]
	public interface Pair : haxe.lang.IHxObject, haxe.lang.IGenericObject
	{
		#pragma warning disable 109
		object Pair_cast<K_c, V_c>();
		#pragma warning restore 109
	}
	
	[haxe.lang.GenericInterface(typeof(global::haxe.root.PairIterator<object, object>))]
	public interface PairIterator : haxe.lang.IHxObject, haxe.lang.IGenericObject
	{
		#pragma warning disable 109
		object PairIterator_cast<K_c, V_c>();
		
		bool hasNext();
		#pragma warning restore 109
	}
}
