// Stand-in for the app store's billing plug-in: nothing is ever paid and no price is known; only a test's own SetPurchase makes the next Buy of that product paid.
using System;
using System.Collections.Generic;

namespace Billing
{
	public static class StoreBilling
	{
		private static readonly Dictionary<string, int> _granted = new Dictionary<string, int>();
		private static int _transactions;

		/// <summary>Called by a test only: the next Buy of this product is paid.</summary>
		public static void SetPurchase(string productId)
		{
			int count;
			_granted.TryGetValue(productId, out count);
			_granted[productId] = count + 1;
		}

		/// <summary>The store's price text for a product; the stand-in knows none.</summary>
		public static string GetPrice(string productId)
		{
			return null;
		}

		/// <summary>
		/// Ends the purchase at once: paid (receipt, transaction id) when a test has set it,
		/// otherwise unpaid.
		/// </summary>
		public static void Buy(string productId, Action<string, string> paid, Action unpaid)
		{
			int count;
			if (productId == null || !_granted.TryGetValue(productId, out count) || count == 0)
			{
				unpaid();
				return;
			}
			_granted[productId] = count - 1;
			_transactions++;
			paid("receipt:" + productId, "transaction-" + _transactions);
		}
	}
}
