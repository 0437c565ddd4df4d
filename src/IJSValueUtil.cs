using Newtonsoft.Json;

/// <summary>
/// Util methods to work with <see cref="Value"/>.
/// </summary>
public interface IJSValueUtil
{
    /// <summary>
    /// Clone the specified value.
    /// </summary>
    AJSValue Clone(AJSValue value);

    /// <summary>
    /// Converts the value to JsValue.
    /// </summary>
    AJSValue ConvertToJsValue(object value);

    /// <summary>
    /// The index and params of an enum value are read separately.
    /// </summary>
    int GetEnumIndex(AJSValue enumValue);
    AJSValue GetEnumParams(AJSValue enumValue);
}
