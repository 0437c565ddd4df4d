/*
 * Market helper that answers questions about a definition: whether to show it, count limits,
 * required buildings or buildings to move, availability as a DisableCode, and new-item labels and
 * categories. Several checks return a bool and pass details back through out parameters.
 */
using Common.Models;
using System.Collections.Generic;
using UnityEngine;

public interface IMarketHelper : IServiceBase {

    bool CheckForShow(ObjectDefinition definition);

    /// <summary>
    /// Returns a bool and fills both the current count and its maximum.
    /// </summary>
    bool GetMaxCountForElement(ObjectDefinition definition, out int objectCount, out int maxObjectCount);

    bool CheckForNeedBuildings(ObjectDefinition definition, out string description, out string firstElementNeed);

    bool NeedToMoveBuildingsToBuy(ObjectDefinition definitions, out string buildingName);

    IEnumerable<int> GetNeedToMoveBuildings();

    DisableCode CheckForAvailable(ObjectDefinition definition, out string description);

    bool CheckForCountRestrictions(ObjectDefinition definition);

    int GetNewElementsCountForMarket();

    int GetNewElementsCount();

    GameCurrency NewItemsCountByCategory();

    /// <summary>
    /// With a category it returns a single count; the parameterless overload returns a
    /// GameCurrency.
    /// </summary>
    int NewItemsCountByCategory(string category);

    bool IsElementNew(ObjectDefinition definition);

    bool ShouldAddNewLable(BaseDefinition definition);

    string GetCategory(BaseDefinition def);

    IEnumerable<MarketLabelType> GetLabels(string typeId);

    MarketLabelType ConvertToLable(string lableId);

    string GetDefaultCategory();

    void SetLastCategory(string category);
}
