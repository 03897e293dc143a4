// Stand-in for the Google Play billing plugin's calls: there is no store here, so a purchase answers unpaid.
using UnityEngine;

public static class GoogleIAB {
	/// <summary>
	/// Set by a test's own call only: purchases then pay.
	/// </summary>
	public static bool testPurchasesPay;

	public static void init(string publicKey) {
		Debug.Log("Billing set up");
		GoogleIABManager.BillingSupported();
	}

	public static void purchaseProduct(string sku) {
		Debug.Log("Billing purchase " + sku);
		GoogleIABManager.AnswerPurchase(sku);
	}

	public static void consumeProduct(string sku) {
		Debug.Log("Billing consumed " + sku);
	}
}
