/// <summary>
/// Script hash that also exposes its raw object, method calls and conversion.
/// </summary>
public interface IScriptObject : IScriptHash
{
    object ScriptObject { get; }
    IJSValue Invoke(string _method, IJSValue[] _params);
    IJSValue ToValue();
}
