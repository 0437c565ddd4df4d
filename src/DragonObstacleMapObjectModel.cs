using System.Collections.Generic;

/// <summary>Map object model of the DragonObstacle kind; its state is the base model's. The slots
/// filled with bought dragons are the server's bought_dragon list ({index}).</summary>
public class DragonObstacleMapObjectModel : DragonLocationModel
{
    private List<AJSValue> mBought = new List<AJSValue>();

    public DragonObstacleMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash) { }

    /// <summary>The substitute prefab ids of the slots filled with bought dragons.</summary>
    public List<string> BoughtDragons
    {
        get
        {
            var definition = (DragonObstacleDefinition)Definition;
            var result = new List<string>();
            foreach (AJSValue bought in mBought)
                if (bought != null && !bought.IsNull)
                    result.Add(definition[bought["index"].AsInt].SubstitutionPrefab);
            return result;
        }
    }

    /// <summary>The slot is filled with a bought dragon: the shared logic takes none of the player's there.</summary>
    public bool IsSlotBought(int index)
    {
        foreach (AJSValue bought in mBought)
            if (bought != null && !bought.IsNull && bought["index"].AsInt == index)
                return true;
        return false;
    }

    public override void Parse(AJSValue hash)
    {
        base.Parse(hash);
        mBought = hash.HasProperty("bought_dragon") && !hash["bought_dragon"].IsNull ? hash["bought_dragon"].ToList() : new List<AJSValue>();
    }

    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        base.HandleContextEvent(splitPropertyName, propertyValue);
        if (splitPropertyName.Length < 4 || splitPropertyName[3] != "bought_dragon" || propertyValue == null)
            return;
        if (splitPropertyName.Length == 4)
        {
            mBought = propertyValue.IsNull ? new List<AJSValue>() : propertyValue.ToList();
        }
        else if (splitPropertyName.Length == 5)
        {
            int index = int.Parse(splitPropertyName[4]);
            while (mBought.Count <= index)
                mBought.Add(null);
            mBought[index] = propertyValue;
        }
    }
}
