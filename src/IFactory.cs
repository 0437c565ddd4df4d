using System;

using System;

/// <summary>
/// Provides object transformation procedures.
/// </summary>
public interface IFactory
{
    /// <summary>
    /// Creates the value based on the specified object.
    /// </summary>
    /// <returns>The value.</returns>
    AJSValue CreateValue(object obj);
    /// <summary>
    /// Calls the specified function in the specified script add arguments <see cref="Value"/> to it and
    /// create new value based on the methos result.
    /// </summary>
    AJSValue CreateValue(string script, string funcName, AJSValue[] args);
    /// <summary>
    /// Releases the value based on the specified object.
    /// </summary>
    /// <param name="obj">Object.</param>
    void ReleaseObject(AJSValue obj);
    /// <summary>
    /// Protects the value based on the specified object.
    /// </summary>
    /// <param name="obj">Object.</param>
    void ProtectObject(AJSValue obj);
}
