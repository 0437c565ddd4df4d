using Newtonsoft.Json;
using Common.Models;
/// <summary>
/// Data interface for more than one type of crops
/// </summary>
public interface ICropElementData
{
    string Name { get; }
    GameCurrency Price { get; }
    /// <summary>
    /// GrowTime and FoodAmount are plain ints; this contract fixes no unit.
    /// </summary>
    int GrowTime { get; }
    int FoodAmount { get; }
    string Icon { get; }
    string TypeId { get; }
}
