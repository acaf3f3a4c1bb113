// Stand-in for the Google Play in-app billing plugin's product details.
public class GoogleSkuInfo
{
	public string productId;
}
