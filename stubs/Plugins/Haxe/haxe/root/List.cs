// Stand-in for the Haxe standard library for C#: Haxe's linked List, the generic class and its non-generic view.
namespace haxe.root
{
	[haxe.lang.GenericInterface(typeof(global::haxe.root.List<object>))]
	public interface List : haxe.lang.IHxObject, haxe.lang.IGenericObject
	{
		object List_cast<T_c>();
	}

	public class List<T> : haxe.lang.HxObject, global::haxe.root.List
	{
		internal sealed class Node
		{
			public T item;

			public Node next;
		}

		Node h;

		public int length;

		public object List_cast<T_c>()
		{
			if (typeof(T_c) == typeof(T))
			{
				return this;
			}
			List<T_c> copy = new List<T_c>();
			List<T_c>.Node last = null;
			for (Node n = this.h; n != null; n = n.next)
			{
				List<T_c>.Node c = new List<T_c>.Node { item = haxe.lang.Runtime.genericCast<T_c>(n.item) };
				if (last == null)
				{
					copy.h = c;
				}
				else
				{
					last.next = c;
				}
				last = c;
				copy.length++;
			}
			return copy;
		}

		/// <summary>
		/// Adds at the head.
		/// </summary>
		public void push(T item)
		{
			this.h = new Node { item = item, next = this.h };
			this.length++;
		}

		/// <summary>
		/// Takes from the head; null when empty.
		/// </summary>
		public haxe.lang.Null<T> pop()
		{
			if (this.h == null)
			{
				return default(haxe.lang.Null<T>);
			}
			T x = this.h.item;
			this.h = this.h.next;
			this.length--;
			return new haxe.lang.Null<T>(x, true);
		}

		public global::haxe.root._List.ListIterator<T> iterator()
		{
			return new global::haxe.root._List.ListIterator<T>(this.h);
		}
	}
}
