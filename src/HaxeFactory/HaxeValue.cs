// Haxe bridge: a value of the Haxe shared logic (Haxe objects, arrays, enums and
// simple values) read and written from C#.
using System;
using System.Collections.Generic;
using haxe.lang;

namespace HaxeFactory
{
    /// <summary>
    /// Wraps one value of the Haxe runtime behind AJSValue. Every read goes straight to the wrapped
    /// object, and arrays are told apart from other objects by HaxeHelper.Elements.
    /// </summary>
    public class HaxeValue : AJSValue
    {
        public readonly object mObject;

        public HaxeValue(object obj)
        {
            // Haxe's undefined is stored as null, so IsNull and every null check below cover both.
            mObject = obj == Runtime.undefined ? null : obj;
        }

        public override bool IsNull { get { return mObject == null; } }
        public override bool IsBool { get { return mObject is bool; } }
        public override bool IsNumber { get { return mObject is int || mObject is double || mObject is long || mObject is float; } }
        public override bool IsString { get { return mObject is string; } }
        /// <summary>
        /// Arrays, enums and class instances all count as objects: anything non-null that is not a
        /// bool, a number or a string.
        /// </summary>
        public override bool IsObject { get { return mObject != null && !IsBool && !IsNumber && !IsString; } }
        public override bool AsBool { get { return Runtime.toBool(mObject); } }
        public override double AsNumber { get { return Runtime.toDouble(mObject); } }
        public override int AsInt { get { return Runtime.toInt(mObject); } }
        public override string AsString { get { return Runtime.toString(mObject); } }
        /// <summary>
        /// An array's length, otherwise the number of its fields; 0 for plain values.
        /// </summary>
        public override int Size { get { return Array != null ? Array.Length : GetPropertyNames().Count; } }

        public override string TypeName
        {
            // The class name of a Haxe class instance; null for anonymous objects, arrays and
            // plain values.
            get { return mObject is HxObject && !(mObject is DynamicObject) && Array == null ? mObject.GetType().Name : null; }
        }

        private object[] Array
        {
            // The elements are copied anew on each read, so the methods below read them once into
            // a local.
            get { return HaxeHelper.Elements(mObject); }
        }

        public override AJSValue this[int index]
        {
            // An index out of range yields a null value rather than an error. On a value that is
            // not an array, the index is read as a field name.
            get { object[] a = Array; return a != null ? new HaxeValue(index >= 0 && index < a.Length ? a[index] : null) : GetProperty(index.ToString()); }
        }

        public override AJSValue GetProperty(string name)
        {
            object[] a = Array;
            int index;
            if (a != null)
                return new HaxeValue(int.TryParse(name, out index) && index >= 0 && index < a.Length ? a[index] : null);
            return new HaxeValue(HasProperty(name) ? global::haxe.root.Reflect.field(mObject, name) : null);
        }

        public override bool HasProperty(string name)
        {
            object[] a = Array;
            int index;
            if (a != null)
                return int.TryParse(name, out index) && index >= 0 && index < a.Length;
            return IsObject && global::haxe.root.Reflect.hasField(mObject, name);
        }

        public override void SetProperty(string name, AJSValue value)
        {
            object v = HaxeHelper.ToHaxe(value);
            // For arrays, the name must be a decimal index as int.Parse reads it.
            global::haxe.root.Array array = mObject as global::haxe.root.Array;
            if (array != null)
                array[int.Parse(name)] = v;
            else
                global::haxe.root.Reflect.setField(mObject, name, v);
        }

        public override List<string> GetPropertyNames()
        {
            List<string> names = new List<string>();
            object[] a = Array;
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                    names.Add(i.ToString());
                return names;
            }
            // Enums and plain values report no names.
            if (!IsObject || mObject is ParamEnum)
                return names;
            global::haxe.root.Array<object> fields = global::haxe.root.Reflect.fields(mObject);
            for (int i = 0; i < fields.length; i++)
                names.Add(Runtime.toString(fields[i]));
            return names;
        }

        public override List<AJSValue> ToList()
        {
            object[] a = Array;
            if (a != null)
                return new List<object>(a).ConvertAll(o => (AJSValue)new HaxeValue(o));
            // For objects, the field values in the order GetPropertyNames gives.
            return GetPropertyNames().ConvertAll(GetProperty);
        }

        public override AJSValue Invoke(string method, AJSValue[] args)
        {
            // Arguments are converted to Haxe values, and the method is called through its field
            // name and that name's hash.
            object[] values = System.Array.ConvertAll(args, HaxeHelper.ToHaxe);
            return new HaxeValue(Runtime.callField(mObject, method, FieldLookup.hash(method), new global::haxe.root.Array<object>(values)));
        }

        public override Type GetInnerType()
        {
            return mObject == null ? null : mObject.GetType();
        }

        public override bool TryAs(Type type, out object result)
        {
            result = null;
            // Nullable targets are checked against their underlying type.
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            // The checks run in this order. First the wrapper itself. Then null, which succeeds
            // with a null result for reference and Nullable targets and fails for plain value
            // types. Then an instance of the type, taken as it is. Then a number or bool as its
            // JSON text, so 3.0 gives "3". Last, numbers and numeric strings are converted.
            if (t == typeof(AJSValue) || t == typeof(HaxeValue))
                result = this;
            else if (mObject == null)
                return !t.IsValueType || t != type;
            else if (t.IsInstanceOfType(mObject))
                result = mObject;
            else if (t == typeof(string) && (IsNumber || IsBool))
                result = HaxeHelper.ToJson(mObject);
            else if ((IsNumber || IsString) && (t == typeof(int) || t == typeof(long) || t == typeof(double) || t == typeof(float) || t == typeof(bool)))
            {
                double number = 0;
                // A string must parse as a number in the invariant culture, or the conversion
                // fails.
                if (IsString && !double.TryParse(AsString, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
                    return false;
                number = IsString ? number : AsNumber;
                // Any nonzero number is true. Double and float keep the fraction; other types are
                // truncated toward zero, so "2.9" gives 2 as an int and -2.9 gives -2.
                result = t == typeof(bool) ? (object)(number != 0) : Convert.ChangeType(t == typeof(double) || t == typeof(float) ? number : Math.Truncate(number), t);
            }
            else
                return false;
            return true;
        }

        public override string ToString()
        {
            return HaxeHelper.ToJson(mObject);
        }
    }
}
