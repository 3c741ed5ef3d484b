/*
 * Sets up Unity IAP for one non-consumable remove-ads product and three consumable diamond packs,
 * keeping the store controller in static fields so later instances reuse it. The Buy methods start
 * purchases only once initialization has finished. ProcessPurchase then grants 10, 50 or 100
 * diamonds, or disables ads and writes a RemoveAds PlayerPrefs key. On start, CheckProduct enables
 * ads unless that key exists, and once the store is ready it disables them again if the remove-ads
 * product has a receipt.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Static, so a Purchaser created after a scene load skips InitializePurchasing once the first
    /// one has succeeded.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Store product identifiers; they must match the ids registered with each store.
    /// </summary>
    public static string PRODUCT_REMOVE_ADS = "com.zenrarel.amazingdots.removeads";
	public static string PRODUCT_DIAMOND_1 = "com.zenrarel.amazingdots1";
	public static string PRODUCT_DIAMOND_2 = "com.zenrarel.amazingdots2";
	public static string PRODUCT_DIAMOND_3 = "com.zenrarel.amazingdots3";

	public Ads ads;

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }

        StartCoroutine(CheckProduct());
    }

    public void InitializePurchasing()
    {
        // Guards against building a second configuration once both controller and extensions are
        // stored.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(PRODUCT_REMOVE_ADS, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_DIAMOND_1, ProductType.Consumable);
        builder.AddProduct(PRODUCT_DIAMOND_2, ProductType.Consumable);
        builder.AddProduct(PRODUCT_DIAMOND_3, ProductType.Consumable);

        // Initialization is asynchronous: the library later calls OnInitialized or
        // OnInitializeFailed on this object.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyRemoveAds()
    {
        BuyProductID(PRODUCT_REMOVE_ADS);
    }

	public void BuyDiamond1()
	{
		BuyProductID(PRODUCT_DIAMOND_1);
	}

	public void BuyDiamond2()
	{
		BuyProductID(PRODUCT_DIAMOND_2);
	}

	public void BuyDiamond3()
	{
		BuyProductID(PRODUCT_DIAMOND_3);
	}

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // WithID returns null for an unknown id, and availableToPurchase is false for products
            // the store did not confirm.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives later through ProcessPurchase or OnPurchaseFailed, not from
                // this call.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP.
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Only Apple players run an explicit restore; other platforms only log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback only logs; restored transactions are delivered through ProcessPurchase.
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result +
                    ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }



    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Only logged; the static fields stay null, so IsInitialized stays false and BuyProductID only
    /// logs.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
        // An ordinal comparison of the product id picks the reward.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_REMOVE_ADS, StringComparison.Ordinal)) 
        {
			ads.DisableAds ();
			// Only the key's presence is checked, by CheckProduct.
			PlayerPrefs.SetString ("RemoveAds", string.Empty);
            
			Controller.main.SoundPrizeReceive ();
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_DIAMOND_1, StringComparison.Ordinal))
		{
			DataController.main.UpdateDiamond (10);
			Analitics.SendEvent ("Buy_x10_gems");

			Controller.main.SoundPrizeReceive ();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_DIAMOND_2, StringComparison.Ordinal))
		{
			DataController.main.UpdateDiamond (50);
			Analitics.SendEvent ("Buy_x50_gems");

			Controller.main.SoundPrizeReceive ();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_DIAMOND_3, StringComparison.Ordinal))
		{
			DataController.main.UpdateDiamond (100);
			Analitics.SendEvent ("Buy_x100_gems");

			Controller.main.SoundPrizeReceive ();
		}
        else
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));


        // Complete is returned for every product, recognised or not, so the store finishes each
        // transaction after the reward is applied here.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", 
            product.definition.storeSpecificId, failureReason));
    }

	IEnumerator CheckProduct()
	{
		if (!PlayerPrefs.HasKey ("RemoveAds"))
		{
			ads.EnableAds ();
		}

		// Polls once per second until OnInitialized has stored a controller.
		while (m_StoreController == null) 
			yield return new WaitForSeconds (1f);
		
		Product removeAds = m_StoreController.products.WithID (PRODUCT_REMOVE_ADS);

		// A receipt on the non-consumable means it was bought, so the key is rewritten and ads are
		// turned off, even when PlayerPrefs lacked the key and EnableAds has just run.
		if (removeAds.hasReceipt) 
		{
			PlayerPrefs.SetString ("RemoveAds", string.Empty);
			ads.DisableAds ();
		}
	}
}
