// Script value: a value of the shared logic (null, bool, number, string, object,
// array) as the C# side reads it; HaxeFactory.HaxeValue holds one from the Haxe shared logic.
using System;
using System.Collections.Generic;

public abstract class AJSValue : IJSValue
{
    public abstract bool IsNull { get; }
    public abstract bool IsBool { get; }
    public abstract bool IsNumber { get; }
    public abstract bool IsString { get; }
    /// <summary>True for objects and arrays.</summary>
    public abstract bool IsObject { get; }
    public abstract bool AsBool { get; }
    public abstract double AsNumber { get; }
    public abstract int AsInt { get; }
    /// <summary>Null for a null value.</summary>
    public abstract string AsString { get; }
    public abstract int Size { get; }
    /// <summary>The script class name of an object (null for a plain object or a simple value).</summary>
    public abstract string TypeName { get; }

    public abstract AJSValue this[int index] { get; }
    public AJSValue this[string name] { get { return GetProperty(name); } }
    public abstract AJSValue GetProperty(string name);
    public abstract bool HasProperty(string name);
    public abstract void SetProperty(string name, AJSValue value);
    public abstract List<string> GetPropertyNames();
    /// <summary>The elements of an array, or the property values of an object.</summary>
    public abstract List<AJSValue> ToList();
    public abstract AJSValue Invoke(string method, params AJSValue[] args);
    public abstract Type GetInnerType();

    /// <summary>The value as type (a simple type, AJSValue, or the class of the script object); throws when it is not one.</summary>
    public object As(Type type)
    {
        object result;
        if (!TryAs(type, out result))
            throw new InvalidCastException("Cannot read " + this + " as " + type.Name);
        return result;
    }

    public T As<T>()
    {
        return (T)As(typeof(T));
    }

    public abstract bool TryAs(Type type, out object result);

    /// <summary>The types a value is read as directly, without a converter.</summary>
    public static bool CanBeCastedTo(Type type)
    {
        Type t = Nullable.GetUnderlyingType(type) ?? type;
        return t == typeof(int) || t == typeof(long) || t == typeof(double) || t == typeof(float) || t == typeof(bool)
            || t == typeof(string) || t == typeof(object) || t == typeof(AJSValue);
    }

    IJSValue IJSValue.this[int _i] { get { return this[_i]; } }
    IJSValue IJSValue.this[string _propName] { get { return GetProperty(_propName); } }
    IJSValue IJSValue.GetProperty(string _propName) { return GetProperty(_propName); }
    void IJSValue.SetProperty(string _propName, IJSValue _propValue) { SetProperty(_propName, (AJSValue)_propValue); }
    List<IJSValue> IJSValue.ToList() { return ToList().ConvertAll(v => (IJSValue)v); }
    IJSValue IJSValue.Invoke(string _method, IJSValue[] _params) { return Invoke(_method, Array.ConvertAll(_params, p => (AJSValue)p)); }
}
