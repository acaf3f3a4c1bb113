// Stand-in for the Google Play in-app billing plugin's purchase record.
public class GooglePurchase
{
	public string productId;
}
