/*
 * Two IJsCloner implementations. HaxeJSCloner wraps a HaxeHelper copy of the inner object of a
 * HaxeFactory.HaxeValue. JsCloner loads the "JSClone" text asset and has the configured factory
 * create a script object from it with "createCloner". It clones by invoking that object's
 * copy_object and protecting the result through the factory. Dispose or the finalizer releases the
 * script object.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class HaxeJSCloner : IJsCloner
{
    public IJSValue Clone(IJSValue _value)
    {
       // A value of any other IJSValue type makes this cast throw InvalidCastException.
       return new HaxeFactory.HaxeValue(HaxeHelper.CopyObject(((HaxeFactory.HaxeValue)_value).mObject));
    }
}

public class JsCloner : IDisposable, IJsCloner
{
    private class Param : GameScript
    {
        public Param(IScriptObject _script)
            : base(_script)
        { }

        public IJSValue Clone(IJSValue _value)
        {
            IJSValue result = mScriptObject.Invoke("copy_object", new IJSValue[] { _value });
            Config.Instance.Factory.ProtectObject(result);
            return result;
        }
    }

    private Param mParam = null;

    public JsCloner()
    {
        TextAsset file = ResourceStorage.Instance.Get<TextAsset>("JSClone");

        if (file == null)
        {
            throw new Exception("have no JSParams file in boundles");
        }

        byte[] lByteArray = Encoding.UTF8.GetBytes(file.text);
        MemoryStream lStream = new MemoryStream(lByteArray);
        StreamReader reader = new StreamReader(lStream);

        IFactory lFactory = Config.Instance.Factory;

        mParam = new Param(lFactory.CreateObject(reader.ReadToEnd(), "createCloner"));
    }

    public IJSValue Clone(IJSValue _value)
    {
        return mParam.Clone(_value);
    }

    ~JsCloner()
    {
        UnInit();
    }

    public void Dispose()
    {
        // Suppressing finalization first keeps the finalizer from releasing the object a second
        // time.
        System.GC.SuppressFinalize(this);
        UnInit();
    }

    private void UnInit()
    {
        // Exceptions from release are swallowed, so neither Dispose nor the finalizer throws.
        try
        {
            Config.Instance.Factory.ReleaseObject(mParam.mScriptObject);
        }
        catch (Exception)
        {
        }
    }
}
