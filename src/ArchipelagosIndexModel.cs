// Archipelago index: mirrors the storage's map.archipelagos.<archipelago>.<item id>
// (which map items stand on which archipelago).
using System.Collections.Generic;

public class ArchipelagosIndexModel : AContextEventHandler, IDataCenterModel
{
    /// <summary>
    /// Maps each archipelago name to the item ids standing on it.
    /// </summary>
    private readonly Dictionary<string, HashSet<int>> _items = new Dictionary<string, HashSet<int>>();

    public ArchipelagosIndexModel(IServiceContainer container) : base(container)
    {
        // Subscribes at the map root, so it receives events for the whole map subtree and filters
        // the paths itself.
        container.Use<IContextEventDispatcher>().AddHandler("map", this);
    }

    public bool HasItem(string archipelago, int itemId)
    {
        HashSet<int> items;
        // A null archipelago, or one never seen, gives false.
        return archipelago != null && _items.TryGetValue(archipelago, out items) && items.Contains(itemId);
    }

    /// <summary>Takes "map" whole, "map.archipelagos", one archipelago or one item's entry.</summary>
    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        bool empty = propertyValue == null || propertyValue.IsNull;
        if (splitPropertyName.Length == 1)
        {
            // A whole-map update replaces the index only when it carries an archipelagos entry;
            // otherwise the index is kept as it is.
            if (!empty && propertyValue.HasProperty("archipelagos"))
                SetAll(propertyValue["archipelagos"]);
            return;
        }
        if (splitPropertyName[1] != "archipelagos")
            return;
        if (splitPropertyName.Length == 2)
            SetAll(propertyValue);
        else if (splitPropertyName.Length == 3)
            SetArchipelago(splitPropertyName[2], propertyValue);
        else
        {
            int id;
            // Item keys that are not numeric are ignored.
            if (!int.TryParse(splitPropertyName[3], out id))
                return;
            // A null value under one item id removes that id, and any other value adds it. For
            // example, map.archipelagos.north.12 set to null removes 12 from north.
            if (empty)
                Items(splitPropertyName[2]).Remove(id);
            else
                Items(splitPropertyName[2]).Add(id);
        }
    }

    private void SetAll(AJSValue value)
    {
        // Clears the index first, so a null or non-object value empties the whole index.
        _items.Clear();
        if (value == null || !value.IsObject)
            return;
        foreach (string archipelago in value.GetPropertyNames())
            SetArchipelago(archipelago, value[archipelago]);
    }

    private void SetArchipelago(string archipelago, AJSValue value)
    {
        HashSet<int> items = Items(archipelago);
        // Replaces the archipelago's set; an archipelago emptied this way stays as an empty set.
        items.Clear();
        if (value == null || !value.IsObject)
            return;
        foreach (string key in value.GetPropertyNames())
        {
            int id;
            // Only numeric keys with a non-null value count as items.
            if (int.TryParse(key, out id) && !value[key].IsNull)
                items.Add(id);
        }
    }

    private HashSet<int> Items(string archipelago)
    {
        HashSet<int> items;
        // Creates the set on first use, so adding or removing an item on an unknown archipelago
        // works.
        if (!_items.TryGetValue(archipelago, out items))
            _items[archipelago] = items = new HashSet<int>();
        return items;
    }
}
