// Stand-in for the Google Play billing plugin's events.
using System;
using System.Collections.Generic;

public static class GoogleIABManager {
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported() {
		if (billingSupportedEvent != null) billingSupportedEvent();
	}

	/// <summary>
	/// A purchase of the sku fails unless a test made purchases pay.
	/// </summary>
	internal static void AnswerPurchase(string sku) {
		if (GoogleIAB.testPurchasesPay) {
			GooglePurchase purchase = new GooglePurchase();
			purchase.productId = sku;
			if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
		}
		else if (purchaseFailedEvent != null) purchaseFailedEvent("unpaid");
	}
}
