// Stand-in for the Google Play billing plugin's purchase.
public class GooglePurchase {
	public string productId;
}
