/*
 * Holds a string-keyed dictionary and lazily serializes it to JSON as a cached IJSValue, which is
 * released through the factory when rebuilt, disposed or finalized.
 */
using System;
using System.Collections.Generic;

public class JsParams : IDisposable
{
	private readonly Dictionary<string, object> mJson;

	private AJSValue mValue;
	
	public JsParams(Dictionary<string, object> _obj)
	{
		mJson = _obj;
	}
	
	public void Add(string _name, object _value)
	{
		mJson[_name] = _value;
	}

	public Dictionary<string, object> Dict
	{
		get
		{
			return mJson;
		}
	}

	public IJSValue GetParams(bool _recreateValue = false)
	{
		// Add does not reset the cache, so pass true after changing the dictionary to get a value
		// that reflects it.
		if (mValue == null || _recreateValue)
		{
			if (mValue != null) {
				Config.Instance.Factory.ReleaseObject(mValue); }
			mValue = Helper.JSON.ToValue(JsonFx.Json.JsonWriter.Serialize(mJson));
		}
		return mValue;
	}

	public void Dispose()
	{
		GC.SuppressFinalize(this);
		UnInit();
	}

	~JsParams(){
		UnInit();
	}

	
	void UnInit()
	{
		try
		{
			if (mValue != null) {
				Config.Instance.Factory.ReleaseObject(mValue); }
			mValue = null;
		}
		catch (Exception)
		{

		}

	}
}
