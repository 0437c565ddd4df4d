
/// <summary>
/// Holds one storage level: a required capacity and an upgrade cost that stays null when
/// "upgrade_cost" is absent.
/// </summary>
public class ResourceStorageLevel : BaseDefinition
{
    public ResourceStorageLevel(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {   
        Capacity = hash["capacity"].AsInt;
        if (hash.HasProperty("upgrade_cost"))
        {
            UpgradeCost = new Common.Models.GameCurrency(hash["upgrade_cost"], true);
        }
    }

    public int Capacity { get; private set; }

    public Common.Models.GameCurrency UpgradeCost { get; private set; }
}
