using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Dropdown menue events listener.
/// </summary>
public interface IDropDownButtonScenarioAcceptor
{
    /// <summary>
    /// Accepts the drop down result.
    /// </summary>
    /// <param name="result">Result.</param>
    void AcceptDropDownResult(DropDownValue result);
}
