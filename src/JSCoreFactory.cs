// Stand-in for the game's script value factory: makes the values of the Haxe shared logic
// (HaxeFactory.HaxeValue). There is no JavaScript engine: the shared logic runs as compiled Haxe, and
// the values are managed objects, so releasing and protecting them have nothing to do.
using System;
using HaxeFactory;

public class JSCoreFactory : IFactory
{
    public AJSValue CreateValue(object obj)
    {
        return new HaxeValue(HaxeHelper.ToHaxe(obj));
    }

    public AJSValue CreateValue(string script, string funcName, AJSValue[] args)
    {
        throw new NotSupportedException("No script engine: the shared logic is compiled Haxe (" + funcName + ")");
    }

    public void ReleaseObject(AJSValue obj)
    {
    }

    public void ProtectObject(AJSValue obj)
    {
    }

    public class JSON : IJSON
    {
        public string ToString(AJSValue v)
        {
            return HaxeHelper.ToJson(HaxeHelper.ToHaxe(v));
        }

        public AJSValue ToValue(string json)
        {
            return new HaxeValue(HaxeHelper.FromJson(json));
        }
    }
}
