/*
 * Non-generic form of ListIterator<object>, with a generic cast method and hasNext.
 */
namespace haxe.root._List
{
	[haxe.lang.GenericInterface(typeof(global::haxe.root._List.ListIterator<object>))]
	public interface ListIterator : haxe.lang.IHxObject, haxe.lang.IGenericObject
	{
		#pragma warning disable 109
		object _List_ListIterator_cast<T_c>();
		
		bool hasNext();
		#pragma warning restore 109
	}
}
