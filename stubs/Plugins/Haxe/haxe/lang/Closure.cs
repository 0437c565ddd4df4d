// Stand-in for the Haxe standard library for C#: a method bound to its object, called through the object's dynamic dispatch.
namespace haxe.lang
{
	public class Closure : Function
	{
		public readonly object target;

		public readonly string field;

		public readonly int hash;

		public Closure(object target, string field, int hash) : base(-1, 0)
		{
			this.target = target;
			this.field = field;
			this.hash = hash;
		}

		public override object __hx_invokeDynamic(global::haxe.root.Array dynargs)
		{
			return Runtime.callField(this.target, this.field, this.hash, dynargs);
		}
	}
}
