// InAppPurchaseAndroid: the Google Play flavour of InAppPurchase that Core puts on its purchase object; the billing stand-in serves it like any store.
public class InAppPurchaseAndroid : InAppPurchase
{
}
