// InAppPurchase: the store purchase service on a scene object; it buys through the billing stand-in (unpaid unless a test sets a purchase) and prices products from the products table.
using System;
using System.Globalization;
using Billing;
using UnityEngine;

public class InAppPurchase : MonoBehaviour, IInAppPurchase
{
	private ProductsTableDefinition _products;
	private PackSaleDefinition _packs;

	public static InAppPurchase Instance { get; private set; }

	public event Action mOnOperationComplete;

	/// <summary>Receipt, transaction id, product id and additional data of a paid purchase.</summary>
	public event Action<string, string, string, string> mOnOperationSucceed;

	public event Action OnIapInfoLoaded;

	public bool IsDisposed { get; private set; }

	/// <summary>The purchase service of the game's container (BuyWealth buys through it).</summary>
	public virtual void Awake()
	{
		Instance = this;
#pragma warning disable 618
		Locator.Container.RegisterInstance<IInAppPurchase>(this);
#pragma warning restore 618
	}

	public virtual void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
		IsDisposed = true;
	}

	public void SetContainer(IServiceContainer container)
	{
	}

	public void OnContainerSet()
	{
	}

	public void UnsubscribeCallbacks()
	{
		mOnOperationComplete = null;
		mOnOperationSucceed = null;
		OnIapInfoLoaded = null;
	}

	public void Init(ProductsTableDefinition products)
	{
		Init(products, null);
	}

	/// <summary>Keeps the products and packs on sale; the product information is then loaded.</summary>
	public virtual void Init(ProductsTableDefinition products, PackSaleDefinition packs)
	{
		_products = products;
		_packs = packs;
		if (OnIapInfoLoaded != null)
		{
			OnIapInfoLoaded();
		}
	}

	/// <summary>A paid purchase raises mOnOperationSucceed, then mOnOperationComplete; an unpaid one only mOnOperationComplete.</summary>
	public virtual void Buy(string productId, PricepointVO pricepoint = null)
	{
		StoreBilling.Buy(productId, delegate(string receipt, string transactionId)
		{
			if (mOnOperationSucceed != null)
			{
				mOnOperationSucceed(receipt, transactionId, productId, string.Empty);
			}
			OnComplete();
		}, OnComplete);
	}

	public bool HasPrice(string productId)
	{
		return StoreBilling.GetPrice(productId) != null;
	}

	/// <summary>The store's price text, or the products table's price when the store knows none (empty for an unknown product).</summary>
	public string GetIAPPrice(string productId, bool calcDiscounts = true)
	{
		string price = StoreBilling.GetPrice(productId);
		if (price != null)
		{
			return price;
		}
		float? tablePrice = _products != null ? _products.GetItemCostByProductId(productId) : null;
		return tablePrice.HasValue ? tablePrice.Value.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
	}

	/// <summary>The price of a product in real money, from the products table (0 for an unknown product).</summary>
	public double GetIAPPricepointAmount(string productId, PricepointVO pricepoint)
	{
		float? price = _products != null && productId != null ? _products.GetItemCostByProductId(productId) : null;
		return price.HasValue ? (double)(decimal)price.Value : 0.0;
	}

	/// <summary>The server's answer for a store transaction ends the operation.</summary>
	public void PurchaseCallback(string data)
	{
		Debug.Log("IAP: purchase callback " + data);
		OnComplete();
	}

	private void OnComplete()
	{
		if (mOnOperationComplete != null)
		{
			mOnOperationComplete();
		}
	}
}
