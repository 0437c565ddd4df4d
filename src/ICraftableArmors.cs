using Newtonsoft.Json;

/// <summary>
/// Interface that provides methods to check if armor can be crafted by player.
/// </summary>
public interface ICraftableArmors : IDataCenterModel, IClearable
{
    /// <summary>
    /// Answers per armor definition; as IClearable the model can also be cleared.
    /// </summary>
    bool IsArmorCraftable(ArmorDefinition def);
}
