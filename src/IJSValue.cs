/*
 * Wraps a script value so callers can test its kind, read it as a bool, number, int or string,
 * index it by position or property name, invoke its methods and set properties.
 */
using System.Collections.Generic;
using System;

public interface IJSValue
{
	bool IsNull { get; }
	bool IsBool { get; }
	bool IsNumber { get; }
	bool IsString { get; }
	bool IsObject { get; }
	bool AsBool { get; }
	double AsNumber { get; }
	int AsInt { get; }
	string AsString { get; }
	int Size { get; }
	IJSValue this[int _i] { get; }

	IJSValue Invoke(string _method, IJSValue[] _params);
	IJSValue GetProperty(string _propName);
	bool HasProperty(string _propName);
	IJSValue this[string _propName] { get; }
	void SetProperty(string _propName, IJSValue _propValue);
	List<string> GetPropertyNames();
	List<IJSValue> ToList();
	Type GetInnerType();
}
