// Dragon placing helper: the habitats on the map a dragon can move into (its element, a free place).
using System.Collections.Generic;
using System.Linq;

public static class DragonPlacingToolHelper
{
    public static List<HabitatMapObjectView> FindEffectItems(DataCenter dataCenter, MapView mapView, DragonObjectModel dragon)
    {
        int elements = dragon.Definition.ElementTypes;
        return mapView.GetViews<HabitatMapObjectView>().Where(view =>
        {
            var habitat = (HabitatMapObjectModel)view.Model;
            var definition = (HabitatDefinition)habitat.Definition;
            return habitat.ItemId != dragon.LocationId
                && (definition.ElementType & elements) != 0
                && habitat.DragonsId.Count < definition.DragonCapacity.GetValueOrDefault();
        }).ToList();
    }
}
