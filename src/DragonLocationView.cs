/// <summary>A map object view where dragons stay (habitats, temples, obstacles holding dragons).</summary>
public abstract class DragonLocationView<T> : MapObjectView<T>, IDragonLocationView where T : MapObjectModel
{
    protected DragonLocationView(T model, IServiceContainer container) : base(model, container)
    {
    }

    public abstract void SetDragon(DragonObjectView dragon);

    /// <summary>Seats again every dragon whose view is ready and whose location this is.</summary>
    public virtual void RestoreDragons()
    {
        IMapView mapView = Use<IMapView>();
        foreach (DragonObjectView dragon in mapView.GetViews<DragonObjectView>())
        {
            if (dragon.Initialized && dragon.Model != null && (dragon.Model.LocationId == Model.ItemId || dragon.Model.ActivityLocationId == Model.ItemId))
                SetDragon(dragon);
        }
    }
}
