/*
 * Event about a map object model that exposes its rotation and position; when the held model is
 * null or not a MapObjectModel, both read as zero.
 */
using UnityEngine;

public class MapObjectModelEvent : ObjectModelEvent
{
    public MapObjectModelEvent(MapObjectModel _model)
        : base(_model)
    {
    }

    public int Rotation
    {
        get
        {
            MapObjectModel model = Model as MapObjectModel;
            return model == null ? 0 : model.Rotation;
        }
    }

    public Vector3 Coords
    {
        get
        {
            MapObjectModel model = Model as MapObjectModel;
            return model == null ? Vector3.zero : model.Position;
        }
    }
}
