using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


/// <summary>
/// common interface for definitions
/// </summary>
public interface IDefinition
{
    /// <summary>
    /// Common key shared by all definitions, used to tell types apart.
    /// </summary>
    string TypeId { get; }
}
