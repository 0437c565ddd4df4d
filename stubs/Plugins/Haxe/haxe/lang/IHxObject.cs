// Stand-in for the Haxe standard library for C#: the interface every generated Haxe object answers for dynamic access by field name and hash.
namespace haxe.lang
{
	public interface IHxObject
	{
		object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties);

		double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties);

		object __hx_setField(string field, int hash, object value, bool handleProperties);

		double __hx_setField_f(string field, int hash, double value, bool handleProperties);

		object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs);

		void __hx_getFields(global::haxe.root.Array<object> baseArr);
	}
}
