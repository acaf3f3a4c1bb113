// Test-only host: runs the example with the billing stand-in made to answer paid, which only a
// test may do. A refused purchase is answered by raising the purchase-succeeded event instead.
using System;
using System.Reflection;

public static class PaidStore
{
	public static int Main(string[] args)
	{
		GoogleIABManager.purchaseFailedEvent += reason => Paid();
		return Program.Main(args);
	}

	static void Paid()
	{
		var flags = BindingFlags.NonPublic | BindingFlags.Static;
		var ids = (string[])typeof(StoreManager).GetField("ids", flags).GetValue(null);
		var succeeded = (Action<GooglePurchase>)typeof(GoogleIABManager).GetField("purchaseSucceededEvent", flags).GetValue(null);
		succeeded(new GooglePurchase { productId = ids[0] });
	}
}
