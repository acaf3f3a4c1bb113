// Stand-in for the Google Play in-app billing plugin: billing is supported and the inventory loads, but every purchase is refused (nothing is ever paid).
using UnityEngine;
using System.Collections.Generic;

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		GoogleIABManager.OnBillingSupported();
	}

	// Nothing was ever bought; each asked product is on sale
	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			infos.Add(new GoogleSkuInfo { productId = sku });
		}

		GoogleIABManager.OnQueryInventorySucceeded(new List<GooglePurchase>(), infos);
	}

	public static void purchaseProduct(string productId)
	{
		Debug.Log("[Billing] purchase refused: " + productId);
		GoogleIABManager.OnPurchaseFailed("purchase refused: " + productId);
	}
}
