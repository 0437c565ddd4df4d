/*
 * Builds the view for an object model by testing the model's runtime type against a fixed chain,
 * and wires each new view's click and release to the tool manager. The factory registers itself as
 * IMapFactory when it is constructed. GetViewCreationOrder gives callers a sort key, so dragons
 * and crops are created after the map objects that hold them.
 */
using System;

/// <summary>Creates the view for each kind of map and game object and hands its clicks and releases to the tool manager.</summary>
public class MapObjectViewFactory : ServiceBase, IMapFactory, IMapObjectViewFactory
{
    private readonly int mCellSize;

    public MapObjectViewFactory(int cellSize)
    {
        mCellSize = cellSize;
        // Registers with Locator's shared container rather than with this service's own Container.
        Locator.Container.RegisterInstance<IMapFactory>(this);
    }

    public int CellSize
    {
        get { return mCellSize; }
    }

    public IObjectView CreateView(IObjectModel model)
    {
        IServiceContainer container = Container;
        ObjectView view;
        // The first match wins, so a model type must sit above each of its base types here or it
        // gets the base's view. MapObjectModel is last as the catch-all, and anything else throws
        // ArgumentException.
        if (model is DragonObjectModel) view = new DragonObjectView((DragonObjectModel)model, container);
        else if (model is CropObjectModel) view = new CropObjectView((CropObjectModel)model, container);
        else if (model is HabitatMapObjectModel) view = new HabitatMapObjectView((HabitatMapObjectModel)model, container);
        else if (model is NurseryMapObjectModel) view = new NurseryMapObjectView((NurseryMapObjectModel)model, container);
        else if (model is EvolutionTempleMapObjectModel) view = new EvolutionTempleMapObjectView((EvolutionTempleMapObjectModel)model, container);
        else if (model is DragonQuestObstacleMapObjectModel) view = new DragonQuestObstacleMapObjectView((DragonQuestObstacleMapObjectModel)model, container);
        else if (model is DragonObstacleMapObjectModel) view = new DragonObstacleMapObjectView((DragonObstacleMapObjectModel)model, container);
        else if (model is FarmMapObjectModel) view = new FarmMapObjectView((FarmMapObjectModel)model, container);
        else if (model is ForgeMapObjectModel) view = new ForgeMapObjectView((ForgeMapObjectModel)model, container);
        else if (model is GameData.Models.Map.GuildHouseMapObjectModel) view = new GuildHouseMapObjectView((GameData.Models.Map.GuildHouseMapObjectModel)model, container);
        else if (model is BreedingPlaceMapObjectModel) view = new BreedingPlaceMapObjectView((BreedingPlaceMapObjectModel)model, container);
        else if (model is ObstacleMapObjectModel) view = new ObstacleMapObjectView((ObstacleMapObjectModel)model, container);
        else if (model is MapObjectModel) view = new MapObjectView((MapObjectModel)model, container);
        else throw new ArgumentException("No view for the model " + model.GetType().Name);

        // The tool manager is looked up on every event, not captured now. OnClick is assigned,
        // replacing any earlier handler, while OnRelease is appended.
        view.OnClick = e => Use<IToolManager>().OnClick(e);
        view.OnRelease += e => Use<IToolManager>().OnRelease(e);
        return view;
    }

    IMapObjectView IMapObjectViewFactory.CreateView(IMapObjectModel model)
    {
        // Both casts throw InvalidCastException if the model is not an IObjectModel or the built
        // view is not an IMapObjectView.
        return (IMapObjectView)CreateView((IObjectModel)model);
    }

    /// <summary>Locations come before what stands in them: map objects, then crops, then dragons.</summary>
    public int GetViewCreationOrder(IObjectModel model)
    {
        // Any model that is neither a dragon nor a crop, including unknown kinds, sorts with the
        // map objects at 0.
        if (model is DragonObjectModel) return 2;
        if (model is CropObjectModel) return 1;
        return 0;
    }
}
