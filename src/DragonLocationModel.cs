/*
 * Keeps the list of dragon item ids held by a dragon-holding building in step with the server
 * context. Parse reads the full list. HandleContextEvent then applies changes to either the whole
 * list or a single slot of it. After each change it raises OnNewDragonPlaced for every id missing
 * from the previous list, then OnDragonsIdChange, so listeners always see the list already
 * replaced.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A building that holds dragons (habitat, nursery, temple, storage, dragon obstacle): the ids under
/// map.items.N.dragons.
/// </summary>
public class DragonLocationModel : MapObjectModel
{
    public DragonLocationModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash)
    {
    }

    public event Action OnDragonsIdChange;
    public event Action<DragonLocationModel, int> OnNewDragonPlaced;

    public List<int> DragonsId { get; private set; }

    public override void Parse(AJSValue hash)
    {
        base.Parse(hash);
        DragonsId = ReadIds(hash.HasProperty("dragons") ? hash["dragons"] : null);
    }

    protected static List<int> ReadIds(AJSValue list)
    {
        List<int> ids = new List<int>();
        if (list != null && !list.IsNull)
            foreach (AJSValue id in list.ToList())
                if (!id.IsNull)
                    ids.Add(id.AsInt);
        return ids;
    }

    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        base.HandleContextEvent(splitPropertyName, propertyValue);
        // Only paths of at least four parts whose fourth part is dragons concern this model, as in
        // map.items.N.dragons or map.items.N.dragons.2.
        if (splitPropertyName.Length < 4 || splitPropertyName[3] != "dragons")
            return;
        List<int> old = DragonsId;
        if (splitPropertyName.Length == 4)
        {
            DragonsId = ReadIds(propertyValue);
        }
        else
        {
            // A new list is built so that old stays untouched for the comparison that finds newly
            // placed dragons.
            DragonsId = new List<int>(old);
            int index = int.Parse(splitPropertyName[4]);
            // Pads the list with empty slots so the server's index can be written, e.g. [5, 7]
            // with index 3 set to 9 becomes [5, 7, 0, 9].
            while (DragonsId.Count <= index)
                DragonsId.Add(0);
            DragonsId[index] = propertyValue.IsNull ? 0 : propertyValue.AsInt;
            // Zero marks an empty slot and is dropped, so the example above ends as [5, 7, 9], and
            // a null value empties that slot.
            DragonsId.RemoveAll(x => x == 0);
        }
        if (OnNewDragonPlaced != null)
            foreach (int id in DragonsId)
                if (!old.Contains(id))
                    OnNewDragonPlaced(this, id);
        if (OnDragonsIdChange != null)
            OnDragonsIdChange();
    }
}
