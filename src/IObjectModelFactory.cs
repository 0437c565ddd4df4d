/*
 * Factory that builds an object model from a definition and its AJSValue data.
 */
using UnityEngine;

public interface IObjectModelFactory : IModelService, IServiceBase {
    IObjectModel Create(ObjectDefinition def, AJSValue value);
}
