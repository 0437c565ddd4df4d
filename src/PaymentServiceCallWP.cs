/*
 * After the normal payment completion, a response with the query_error code hands the stored
 * transaction id to the purchase service's PurchaseCallback.
 */
using UnityEngine;

public class PaymentServiceCallWP : PaymentServiceCall
{
	public PaymentServiceCallWP(IServiceContainer container) : base(container)
    {
    }

    protected override void OnLoaderComplete(RequestLoader loader)
    {
        base.OnLoaderComplete(loader);

        var data = new ServiceData(_receivedData);

        if (data.ErrorCode == "query_error")
        {
            _container.Use<IInAppPurchase>().PurchaseCallback(transactionId);
        }
    }
}
