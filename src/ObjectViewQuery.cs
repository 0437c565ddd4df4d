// Map view query: the views on the boot's map, narrowed step by step
// (GetMapObjects, then WithMapItemType); Result holds what is left.
using System.Collections.Generic;
using System.Linq;

public class ObjectViewQuery
{
    private static MapView sMapView;
    private static Definitions sDefinitions;

    public List<IMapObjectView> Result { get; private set; }

    /// <summary>The boot's map and definitions, the ones every query reads.</summary>
    public static void SetData(GameObjectsModel gameObjects, MapView mapView, Definitions definitions)
    {
        sMapView = mapView;
        sDefinitions = definitions;
    }

    public ObjectViewQuery GetMapObjects()
    {
        Result = sMapView.GetViews<IMapObjectView>().ToList();
        return this;
    }

    /// <summary>Keeps the views whose object is of one of the map item type's type ids.</summary>
    public ObjectViewQuery WithMapItemType(string mapItemType)
    {
        List<string> typeIds;
        if (!sDefinitions.MapItemTypes.TryGetValue(mapItemType, out typeIds))
            typeIds = new List<string>();
        Result = Result.Where(v => typeIds.Contains(v.Model.TypeId)).ToList();
        return this;
    }
}
