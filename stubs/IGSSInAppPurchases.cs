// Stand-in for the billing SDK's callback interface (not the SDK): nothing here buys anything. The store
// would call these on the listening script; only a test does so here.
public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string id);
	void PurchaseFailed(string id);
}
