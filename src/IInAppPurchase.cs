/*
 * In-app purchase service: Init takes a products table, Buy takes a product id and an optional
 * price point, and prices are asked for per product with discounts applied by default. Outcomes
 * come through events and through PurchaseCallback's data string.
 */
using System;

/// <summary>
/// general InApp purchase service
/// </summary>
public interface IInAppPurchase : IServiceBase
{
    event Action mOnOperationComplete;
    event Action<string, string, string, string> mOnOperationSucceed;

    event Action OnIapInfoLoaded;

    void UnsubscribeCallbacks();
    void Init(ProductsTableDefinition products);
    void Buy(string productId, PricepointVO pricepoint = null);
    bool HasPrice(string productId);
    string GetIAPPrice(string productId, bool calcDiscounts = true);
    void PurchaseCallback(string data);
}
