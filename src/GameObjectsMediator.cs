/*
 * Keeps the map view in step with GameObjectsModel. The constructor subscribes to the model's
 * create and remove events and registers the instance in the locator container, so it must be
 * built once the model, the map view and the container exist. A create event builds a view through
 * the container's IMapFactory unless the map view already holds one for that id. A remove event
 * detaches the view from the map view and destroys it. The recreate methods run that remove path
 * before building, so a model never ends up with two views.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>Builds and removes the views of the game objects (dragons, crops, islands) as GameObjectsModel reports them.</summary>
public class GameObjectsMediator : ServiceBase, IGameObjectsMediator
{
    private readonly GameObjectsModel mModel;
    private readonly MapView mMapView;

    public GameObjectsMediator(GameObjectsModel model, MapView mapView)
    {
        mModel = model;
        mMapView = mapView;
        mModel.OnObjectCreated += OnObjectCreated;
        mModel.OnObjectRemoved += OnObjectRemoved;
        Locator.Container.RegisterInstance<IGameObjectsMediator>(this);
    }

    private IMapFactory Factory
    {
        get { return Container.Use<IMapFactory>(); }
    }

    private void OnObjectCreated(GameModelEvent e)
    {
        IObjectModel model = mModel.GetObjectModel(e.Id);
        if (model != null && !mMapView.HasView(e.Id))
            CreateView(model, null);
    }

    private void OnObjectRemoved(GameModelEvent e)
    {
        IObjectView view = mMapView.GetView(e.Id);
        if (view == null)
            return;
        mMapView.RemoveObjectView(view);
        view.Destroy();
    }

    /// <summary>
    /// Eggs in transfer never get a view. The view joins the map view before Init runs.
    /// </summary>
    private IObjectView CreateView(IObjectModel model, Action<IObjectView> done)
    {
        if (model is EggInTransferObjectModel)
            return null;
        IObjectView view = Factory.CreateView(model);
        mMapView.AddObjectView(view);
        view.Init(done);
        return view;
    }

    /// <summary>Destroys the model's view, if any, and creates a new one.</summary>
    public IObjectView RecreateView(IObjectModel model, bool ignoreVisibility = false)
    {
        // The old view is removed even when the model is a hidden island, which then gets no new
        // view unless ignoreVisibility is set.
        OnObjectRemoved(new GameModelEvent(model.ItemId));
        IslandObjectModel island = model as IslandObjectModel;
        if (island != null && !island.IsVisible && !ignoreVisibility)
            return null;
        return CreateView(model, null);
    }

    /// <summary>Recreates every game object's view, locations first; callBack runs when all are initialised.</summary>
    public void RecreateAll(Action callBack)
    {
        List<IObjectModel> models = mModel.GetObjects<IObjectModel>()
            .Where(m => !(m is EggInTransferObjectModel) && !(m is IslandObjectModel && !((IslandObjectModel)m).IsVisible))
            .OrderBy(m => Factory.GetViewCreationOrder(m)).ToList();
        foreach (IObjectModel model in models)
            OnObjectRemoved(new GameModelEvent(model.ItemId));
        // Counts down the done callbacks. The filter above must skip the same models that
        // CreateView skips, or the count would never reach zero. Example: with three models,
        // callBack runs after the third Init reports done.
        int left = models.Count;
        if (left == 0)
        {
            // No view will report done, so the callback runs at once.
            if (callBack != null) callBack();
            return;
        }
        foreach (IObjectModel model in models)
        {
            CreateView(model, v =>
            {
                left--;
                if (left == 0 && callBack != null)
                    callBack();
            });
        }
    }
}
