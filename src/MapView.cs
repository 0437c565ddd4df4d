/*
 * Keeps one view per view id in a dictionary and answers lookups by id, by map item type, by type
 * id and by view class. Adding under an existing id overwrites the old entry. Removal checks
 * instance identity, so a replaced view cannot evict its successor.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>The views of the map's objects, by view id (the model's item id).</summary>
public class MapView : ServiceBase, IMapView
{
    private readonly Dictionary<int, IObjectView> mViews = new Dictionary<int, IObjectView>();
    private readonly InputFilter<int> mFilter = new InputFilter<int>();

    public InputFilter<int> Filter { get { return mFilter; } }

    public int[] Items { get { return mViews.Keys.ToArray(); } }

    public void AddObjectView(IObjectView view)
    {
        mViews[view.ViewId] = view;
    }

    public void RemoveObjectView(IObjectView view)
    {
        IObjectView current;
        // Removes the entry only when it is this very instance, so a stale view whose id has been
        // reused leaves the newer view in place.
        if (view != null && mViews.TryGetValue(view.ViewId, out current) && current == view)
            mViews.Remove(view.ViewId);
    }

    public void DestroyViews()
    {
        // The dictionary is emptied before any Destroy runs. A Destroy that calls back into
        // RemoveObjectView then finds nothing, and the loop never walks a dictionary being
        // changed.
        List<IObjectView> views = mViews.Values.ToList();
        mViews.Clear();
        foreach (IObjectView view in views)
            view.Destroy();
    }

    public IObjectView GetView(int viewId)
    {
        IObjectView view;
        return mViews.TryGetValue(viewId, out view) ? view : null;
    }

    /// <summary>The first view of a map object of that map item type (MapObjectTypes).</summary>
    public IObjectView GetView(string mapItemType)
    {
        // When several views match, which one comes back follows the dictionary's enumeration
        // order.
        return mViews.Values.FirstOrDefault(v => v.Model is IMapObjectModel && ((IMapObjectModel)v.Model).Definition.MapItemType == mapItemType);
    }

    public IObjectView FindByTypeId(string name)
    {
        return mViews.Values.FirstOrDefault(v => v.Model != null && v.Model.TypeId == name);
    }

    public T[] GetViews<T>() where T : IObjectView
    {
        return mViews.Values.OfType<T>().ToArray();
    }

    public bool HasView(int itemId)
    {
        return mViews.ContainsKey(itemId);
    }
}
