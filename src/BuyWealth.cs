/*
 * Runs one in-app purchase at a time and reports its end through OnFinished. Buy records the type
 * id and treats the attempt as failed until success arrives. It subscribes to the purchase
 * service's succeed and complete events, flags a payment in progress and buys the product found in
 * the products table. Success clears the fail flag, fires OnFinished and frees the slot. The
 * complete event clears the flag and detaches both handlers; it frees the slot and fires
 * OnFinished only if no success came first, so OnFinished fires once per purchase.
 */
using System;
using UnityEngine;


public class BuyWealth : ServiceBase, IBuyWealth
{
	public event Action<IBuyWealth> OnFinished;

	/// <summary>
	/// Empty means idle; any other value is the product being bought, and it blocks further Buy
	/// calls until a success or a failed completion clears it.
	/// </summary>
	private string _lastTypeId = string.Empty;
	private bool _hasFail = false;

	/// <summary>
	/// Made by the boot with the products table, the service executor and the shared controller;
	/// it works in the game's container, where those and the store are registered.
	/// </summary>
	public BuyWealth(ProductsTableDefinition productsTable, IServiceBase executor, ISharedController sharedController)
	{
		SetContainer(Locator.Container);
	}

	public void Buy(string typeId, PricepointVO pricepoint = null)
	{
		if (_lastTypeId != string.Empty)
		{
			DebugLogs.D.LogWarning("Common", string.Format("Busy with buying '{0}'", _lastTypeId));
			return;
		}

		_hasFail = true;
		_lastTypeId = typeId;
		// Removing each handler before adding it keeps a single subscription even if an earlier
		// purchase left handlers attached.
		Container.Use<IInAppPurchase>().mOnOperationComplete -= OnPurchaseFinished;
		Container.Use<IInAppPurchase>().mOnOperationComplete += OnPurchaseFinished;
        Container.Use<IInAppPurchase>().mOnOperationSucceed -= OnPuschaseSuscceed;
        Container.Use<IInAppPurchase>().mOnOperationSucceed += OnPuschaseSuscceed;
        ProductsTableDefinition productsTable = Use<IDataCenter>().Definitions.ProductsTable;
        Container.Use<IConfig>().PaymentInProgress = true;
        Container.Use<IInAppPurchase>().Buy(productsTable[_lastTypeId], pricepoint);

	}
    
    private void OnPuschaseSuscceed(string data, string transactionId, string productId, string additionalData)
    {
		_hasFail = false;
		if (OnFinished != null)
			OnFinished(this);
		_lastTypeId = string.Empty;

        Container.Use<IConfig>().PaymentInProgress = false;
    }

	/// <summary>
	/// Runs after success too; in that case _hasFail is already false and only the cleanup happens.
	/// </summary>
	private void OnPurchaseFinished()
	{
        Container.Use<IConfig>().PaymentInProgress = false;
		Container.Use<IInAppPurchase>().mOnOperationComplete -= OnPurchaseFinished;
        Container.Use<IInAppPurchase>().mOnOperationSucceed -= OnPuschaseSuscceed;
		if (_hasFail)
		{
			_lastTypeId = string.Empty;	
			if (OnFinished != null) OnFinished(this);
		}
	}

}
