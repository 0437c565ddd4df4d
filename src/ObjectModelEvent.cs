/*
 * Base event that carries the object model it concerns, set once at construction.
 */
using UnityEngine;

public class ObjectModelEvent
{
    public ObjectModelEvent(IObjectModel model)
    {
        this.Model = model;
    }

    public IObjectModel Model { get; private set; }
}
