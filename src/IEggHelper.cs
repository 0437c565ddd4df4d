using UnityEngine;
using System;


/// <summary>
/// General service for egg placing and mop up
/// </summary>
public interface IEggHelper : IServiceBase
{
    bool CanUpgrade { get; }
    bool CanPlace { get; }
    bool CanPlaceEggAnywhere { get; }

    bool CanUpgradeIncubatorSomewhere { get; }
    bool CanCleanRuinNursery { get; }

    /// <summary>
    /// Places the egg.
    /// </summary>
    /// <param name="complete">Complete.</param>
    /// <param name="cancel">Cancel.</param>
    /// <param name="fromMarket">If set to <c>true</c> when use egg from market.</param>

    void PlaceEgg(Action<int> complete, Action cancel = null, bool fromMarket = false);

    /// <summary>
    /// Moves to nursery.
    /// </summary>
    void MoveToNursery();

    /// <summary>
    /// breedingCaveId picks the cave; completeHandler is optional and may be null.
    /// </summary>
    void TryUpgrade(int breedingCaveId, Action completeHandler = null);

    /// <summary>
    /// moveCamera and closeAllDialogs both default to true.
    /// </summary>
    void GoToBuilding(IMapObjectView view, bool moveCamera = true, bool closeAllDialogs = true);
}
