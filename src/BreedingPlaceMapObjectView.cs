// Breeding cave view on the map: the map object view of a breeding place model.
public class BreedingPlaceMapObjectView : MapObjectView<BreedingPlaceMapObjectModel>
{
    public BreedingPlaceMapObjectView(BreedingPlaceMapObjectModel model, IServiceContainer container) : base(model, container)
    {
    }
}
