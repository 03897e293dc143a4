// Stand-in for the Google Play billing plugin's product details.
public class GoogleSkuInfo {
}
