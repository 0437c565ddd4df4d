// Haxe bridge helpers: C# values and JSON text to and from the values of the Haxe
// shared logic (anonymous objects, arrays, numbers, strings).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using HaxeFactory;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Converts between C# values, JSON text and Haxe runtime values. ToHaxe and FromJson build Haxe
/// values, and Write reads them back out as JSON.
/// </summary>
public static class HaxeHelper
{
    public static object NewObject()
    {
        // An anonymous Haxe object with no fields.
        return new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
    }

    /// <summary>A deep copy: objects and arrays member by member, other values as they are.</summary>
    public static object CopyObject(object value)
    {
        return global::CopyObject.copyObject<object>(value);
    }

    /// <summary>The elements of a Haxe array, or null when the value is not one.</summary>
    public static object[] Elements(object value)
    {
        haxe.root.Array array = value as haxe.root.Array;
        if (array == null)
            return null;
        // The length is read as a field of the array, and the elements are copied into a new C#
        // array on each call.
        object[] items = new object[haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(array, "length", 520590566, false))];
        for (int i = 0; i < items.Length; i++)
            items[i] = array[i];
        return items;
    }

    /// <summary>
    /// A C# value as the shared logic holds it: dictionaries and objects (by public properties and fields)
    /// become anonymous objects, lists become arrays, whole numbers ints, other numbers doubles.
    /// </summary>
    public static object ToHaxe(object value)
    {
        // Values that the Haxe runtime holds as they are pass through unchanged. Strings are
        // caught here, before the IEnumerable check below would turn them into arrays of
        // characters.
        if (value == null || value is string || value is bool || value is int || value is double || value is haxe.lang.IHxObject || value is haxe.lang.ParamEnum)
            return value;
        HaxeValue haxeValue = value as HaxeValue;
        if (haxeValue != null)
            return haxeValue.mObject;
        // Enums are passed as their name.
        if (value is Enum)
            return value.ToString();
        if (value is long || value is uint || value is ulong || value is short || value is ushort || value is byte || value is sbyte)
        {
            decimal number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            // Whole numbers that fit an int become ints, and others become doubles: long 5 gives
            // 5, while long 3000000000 gives 3.0E9.
            return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : (double)number;
        }
        if (value is float || value is decimal)
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        object result;
        // Dictionaries are tested before lists, since they are enumerable too. Keys become field
        // names through their invariant-culture text.
        IDictionary dictionary = value as IDictionary;
        if (dictionary != null)
        {
            result = NewObject();
            foreach (DictionaryEntry entry in dictionary)
                haxe.root.Reflect.setField(result, Convert.ToString(entry.Key, CultureInfo.InvariantCulture), ToHaxe(entry.Value));
            return result;
        }
        IEnumerable list = value as IEnumerable;
        if (list != null)
        {
            haxe.root.Array<object> array = new haxe.root.Array<object>();
            foreach (object item in list)
                array.push(ToHaxe(item));
            return array;
        }
        // A colour is written as the definitions and the stored state write it (#RRGGBBAA).
        if (value is UnityEngine.Color)
            return Parsing.Converters.ColorConverter.ColorToHex((UnityEngine.Color)value);
        Type type = value.GetType();
        // Other structs are written as their ToString text.
        if (type.IsValueType)
            return value.ToString();
        result = NewObject();
        // Class instances become anonymous objects built from their public, readable, non-indexed
        // properties and then their public fields, each converted recursively.
        foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            if (property.CanRead && property.GetIndexParameters().Length == 0)
                haxe.root.Reflect.setField(result, property.Name, ToHaxe(property.GetValue(value, null)));
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            haxe.root.Reflect.setField(result, field.Name, ToHaxe(field.GetValue(value)));
        return result;
    }

    public static object FromJson(string json)
    {
        return FromToken(JToken.Parse(json));
    }

    private static object FromToken(JToken token)
    {
        // Objects and arrays are rebuilt member by member. Numbers go through ToHaxe, so 42
        // becomes an int, while 1.5 or 5000000000 becomes a double.
        switch (token.Type)
        {
            case JTokenType.Object:
                object result = NewObject();
                foreach (JProperty property in ((JObject)token).Properties())
                    haxe.root.Reflect.setField(result, property.Name, FromToken(property.Value));
                return result;
            case JTokenType.Array:
                haxe.root.Array<object> array = new haxe.root.Array<object>();
                foreach (JToken item in (JArray)token)
                    array.push(FromToken(item));
                return array;
            case JTokenType.Integer:
            case JTokenType.Float:
                return ToHaxe(((JValue)token).Value);
            case JTokenType.Null:
            case JTokenType.Undefined:
                return null;
            default:
                // Booleans stay booleans; strings and other scalars become their text.
                return ((JValue)token).Value is bool ? ((JValue)token).Value : token.ToString();
        }
    }

    /// <summary>JSON text of a shared-logic value, indented by two spaces.</summary>
    public static string ToJson(object value)
    {
        StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
        JsonTextWriter writer = new JsonTextWriter(text) { Formatting = Formatting.Indented, Indentation = 2 };
        Write(writer, value);
        // Flushed so that the writer's buffered text is in the StringWriter before it is read.
        writer.Flush();
        return text.ToString();
    }

    private static void Write(JsonWriter writer, object value)
    {
        object[] items = Elements(value);
        // The branches run in this order: null and undefined as null, strings and bools, numbers,
        // arrays, enums and functions as text, and any other value as an object of its reflected
        // fields. A whole double under 1e15 in magnitude is written as an integer, so 3.0 gives 3
        // while 2.5 stays 2.5.
        if (value == null || value == haxe.lang.Runtime.undefined)
            writer.WriteNull();
        else if (value is string || value is bool)
            writer.WriteValue(value);
        else if (value is double && Math.Floor((double)value) == (double)value && Math.Abs((double)value) < 1e15)
            writer.WriteValue((long)(double)value);
        else if (value is int || value is double)
            writer.WriteValue(value);
        else if (items != null)
        {
            writer.WriteStartArray();
            foreach (object item in items)
                Write(writer, item);
            writer.WriteEndArray();
        }
        else if (value is haxe.lang.ParamEnum || value is haxe.lang.Function)
            writer.WriteValue(value.ToString());
        else
        {
            writer.WriteStartObject();
            // Fields come in the order Reflect.fields gives them, and each value is written
            // recursively.
            haxe.root.Array<object> fields = haxe.root.Reflect.fields(value);
            for (int i = 0; i < fields.length; i++)
            {
                string name = haxe.lang.Runtime.toString(fields[i]);
                writer.WritePropertyName(name);
                Write(writer, haxe.root.Reflect.field(value, name));
            }
            writer.WriteEndObject();
        }
    }
}
