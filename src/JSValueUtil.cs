// Script value helpers: copies, C# values to script values, and the parts of a
// Haxe enum value (a query's result).
using HaxeFactory;

public class JSValueUtil : IJSValueUtil
{
    private readonly IFactory _factory;

    public JSValueUtil(IFactory factory)
    {
        _factory = factory;
    }

    public AJSValue Clone(AJSValue value)
    {
        return new HaxeValue(HaxeHelper.CopyObject(HaxeHelper.ToHaxe(value)));
    }

    public AJSValue ConvertToJsValue(object value)
    {
        return _factory.CreateValue(value);
    }

    public int GetEnumIndex(AJSValue enumValue)
    {
        return ((haxe.lang.ParamEnum)HaxeHelper.ToHaxe(enumValue)).index;
    }

    /// <summary>The enum value's arguments as an array.</summary>
    public AJSValue GetEnumParams(AJSValue enumValue)
    {
        return new HaxeValue(new haxe.root.Array<object>(((haxe.lang.ParamEnum)HaxeHelper.ToHaxe(enumValue)).@params ?? new object[0]));
    }
}
