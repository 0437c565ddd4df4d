// Stand-in for the Haxe standard library for C#: the iterator over a Haxe List.
namespace haxe.root._List
{
	public class ListIterator<T> : haxe.lang.HxObject, global::haxe.root._List.ListIterator
	{
		global::haxe.root.List<T>.Node head;

		internal ListIterator(global::haxe.root.List<T>.Node head)
		{
			this.head = head;
		}

		public object _List_ListIterator_cast<T_c>()
		{
			if (typeof(T_c) == typeof(T))
			{
				return this;
			}
			throw haxe.lang.HaxeException.wrap("Cannot cast a list iterator to another item type");
		}

		public bool hasNext()
		{
			return this.head != null;
		}

		public T next()
		{
			T item = this.head.item;
			this.head = this.head.next;
			return item;
		}
	}
}
