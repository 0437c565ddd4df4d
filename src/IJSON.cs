using UnityEngine;

/// <summary>
/// Interface to provide JSON transformation procedure.
/// </summary>
public interface IJSON
{
    /// <summary>
    /// Gets string representation of the specified Value based on the default(quote = true, space = 2)
    /// JSON convertion settings.
    /// </summary>
    string ToString(AJSValue v);
    /// <summary>
    /// Converts json to Value presentation.
    /// </summary>
    AJSValue ToValue(string json);
}
