/*
 * Builds and holds market category data, re-sorts items, reports per-item availability for a
 * category and filter, and is initialized from a data center and cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IMarketInitializer : IViewService, IServiceBase {

    MarketCategoryData[] Data {
        get;
    }

    void Resort(BaseDefinition[] items);
    Dictionary<ObjectDefinition, DisableCode> GetItemsAvailabilityFrom(string categoryId, string filterId);

    void UpdateMapOverrideItems();

    void Init(IDataCenter dataCenter);

    void Clear();
}
