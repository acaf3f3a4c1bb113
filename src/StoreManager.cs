/*
 * Handles the single in-app purchase through Google Play billing. Create spawns one persistent
 * instance. Its Start subscribes to the GoogleIABManager events and calls InitIAP, which starts
 * billing; BillingSupported then queries inventory, and QueryInventorySucceeded marks the products
 * loaded. Purchases the player already owns come back from that query and pass through
 * TransactionSuccessful like new ones, which grants the premium version.
 */
using UnityEngine;
using System.Collections.Generic;


public class StoreManager : MonoBehaviour
{
    static bool initialized = false;

    #region Public API

    public static void Create()
    {
        if (!initialized)
        {
            CreationHelper.SpawnScriptInstance<StoreManager>(PersistentAnchor.Get());
                
            initialized = true;
        }
    }

    #endregion

    void Start()
    {
        // Forces InitIAP down its billing-setup branch; canMakePurchases becomes true only when
        // BillingSupported fires.
        canMakePurchases = false;
        ListenForEvents();

        InitIAP(); //actually checks if purchases are available, just some naming mismath
    }


    #region adapter impl

    static string[] ids = new string[] { "com.zensazo_entertainment.fastracer.disableads" };
    static bool productsLoaded = false;
    static bool canMakePurchases = true;


    //ids[0] = .disableads

    public static void InitIAP()
    {
        if (canMakePurchases == false)
        {
            //init iab; to set up billing supported event
            GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
        }
        else if (productsLoaded == false)
        {
            GoogleIAB.queryInventory(ids);
        }
    }

    static void GetIAP(int itemNum)
    {
        {
            GoogleIAB.purchaseProduct(ids[itemNum]);
        }
    }

    #endregion

    public static void GetItem(int itemNum)
    {
        // Until billing is supported and inventory is loaded, a request only retries setup and
        // buys nothing, so the user must ask again afterwards. Only item 0 exists, so other
        // numbers are ignored.
        if (!canMakePurchases || !productsLoaded)
        {
            InitIAP();
        }
        else if (itemNum == 0)
        {
            GetIAP(0);
        }
    }

    public static bool CanRestore()
    {
        return false;
    }

    public static void Restore()
    {
    }

    void TransactionSuccessful(string id)
    {
        // Only the first product grants premium, and the PlayerData check keeps PremiumBought from
        // running again when the inventory query replays an owned purchase.
        if (id == ids[0])
        {
            if (!PlayerData.premiumVersion)
            {
                PlayerData.PremiumBought();         

            }
        }
    }


    void LoadingProducts()
    {
    }

    void LoadedProducts()
    {
        productsLoaded = true;
    }

    void UserCantMakePayments()
    {
    }
    void TransactionCancelled(string id)
    {
    }

    void RequestedItemNotFound(string id)
    {
    }
    void ListenForEvents()
    {
        GoogleIABManager.billingSupportedEvent += BillingSupported;
        GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceeded;
        GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailed;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
    }

    void BillingSupported()
    {
        canMakePurchases = true;
        GoogleIAB.queryInventory(ids);
    }

    void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> infos)
    {
        LoadedProducts();

        // Replaying owned purchases here restores premium after a reinstall with no separate
        // restore step.
        foreach (GooglePurchase purchase in purchases)
            TransactionSuccessful(purchase.productId);

    }

    void QueryInventoryFailed(string reason)
    {
    }

    void PurchaseSucceeded(GooglePurchase purchase)
    {
        TransactionSuccessful(purchase.productId);
    }
    void PurchaseFailed(string reason)
    {
    }
}
