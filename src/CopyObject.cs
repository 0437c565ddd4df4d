// CopyObject: a deep copy of definitions and stored values.
// The same helper is also named as mimevel.modules.CopyObject, mimevel.modules._Reason.CopyObject and
// mimevel.modules.events.CopyObject; those names derive from this class and add nothing.
public class CopyObject
{
	/// <summary>
	/// Objects and arrays are copied member by member, so changing the copy never changes the
	/// original; strings, numbers, booleans, functions and enum values are returned as they are.
	/// A class instance (such as an event definition) is copied into a new instance of its class.
	/// </summary>
	public static T copyObject<T>(T obj)
	{
		object o = obj;
		if (( ( o == null ) || ( o is string ) || ( o is global::haxe.lang.Function ) || ( o is global::haxe.lang.ParamEnum ) ))
		{
			return obj;
		}
		
		if (( o is global::haxe.root.Array ))
		{
			global::System.Type type = o.GetType();
			global::System.Type element = ( type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object) );
			return ((T) (typeof(global::CopyObject).GetMethod("copyArray").MakeGenericMethod(new global::System.Type[]{element}).Invoke(null, new object[]{o})) );
		}
		
		if (( o is global::haxe.lang.DynamicObject ))
		{
			return ((T) (global::CopyObject.copyFields(o, new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}))) );
		}
		
		if (( o is global::haxe.lang.HxObject ))
		{
			return ((T) (global::CopyObject.copyFields(o, global::System.Activator.CreateInstance(o.GetType(), new object[]{global::haxe.lang.EmptyObject.EMPTY}))) );
		}
		
		return obj;
	}
	
	
	public static global::haxe.root.Array<T> copyArray<T>(global::haxe.root.Array<T> source)
	{
		global::haxe.root.Array<T> result = new global::haxe.root.Array<T>();
		int i = 0;
		while (( i < source.length ))
		{
			result.push(global::CopyObject.copyObject<T>(source[i]));
			i++;
		}
		
		return result;
	}
	
	
	public static object copyFields(object source, object target)
	{
		global::haxe.root.Array<object> fields = global::haxe.root.Reflect.fields(source);
		int i = 0;
		while (( i < fields.length ))
		{
			string field = global::haxe.lang.Runtime.toString(fields[i]);
			i++;
			global::haxe.root.Reflect.setField(target, field, global::CopyObject.copyObject<object>(global::haxe.root.Reflect.field(source, field)));
		}
		
		return target;
	}
	
	
}
