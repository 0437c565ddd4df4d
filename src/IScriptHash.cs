/*
 * Named property access on a script value: get, test, set, list names and list values.
 */
using System.Collections.Generic;

public interface IScriptHash
{
    IJSValue GetProperty(string _propName);
    bool HasProperty(string _propName);
    IJSValue this[string _propName] { get; }
    void SetProperty(string _propName, IJSValue _propValue);
    List<string> GetPropertyNames();
    List<IJSValue> ToList();
}
