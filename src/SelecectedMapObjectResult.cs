/// <summary>
/// Choices for a selected map object, such as clone, info, move, upgrade or sell, plus None and
/// Close.
/// </summary>
public enum SelecectedMapObjectResult
{
    None,
    Clone,
    Info,
    Move,
    Upgrade,
    Sell,
    Close
}
