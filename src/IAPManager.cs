using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Unity IAP listener for the single non-consumable "remove_ads" product. Ownership is kept in
/// PlayerPrefs "rmvd", where 1 means bought and a missing key reads as 0.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    // Object to display debugging messages in the UI.
    public Text resultText;
    public GameObject RemoveAdsButton;

    //Product IDs
    public static string removeAds = "remove_ads";

    // Unity IAP objects 
    private IStoreController m_StoreController;          // The Unity Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    private int ra;

    // Use this for initialization
    private void Start()
    {
        AdsCheck();
    }

    /// <summary>
    /// Once bought, the button is hidden and the store is never initialized. Otherwise
    /// initialization starts only if no controller exists yet.
    /// </summary>
    private void AdsCheck()
    {
        ra = PlayerPrefs.GetInt("rmvd");
        if (ra == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        else if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // Guards against a second Initialize. The result arrives later through OnInitialized or
        // OnInitializeFailed.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(removeAds, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both are assigned together in OnInitialized, so either being null means initialization
        // failed or has not finished.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyRAds()
    {
        if (!IsInitialized())
        {
            resultText.text = "connection failed";
            Invoke("ClearResTxt", 1.8f);
            // Retries initialization so a later tap can succeed; this tap still ends without a
            // purchase.
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
            return;
        }
        else
        {
            BuyProductID(removeAds);
        }
    }
    void ClearResTxt()
    {
        resultText.text = string.Empty;
        // After a purchase, the message is replaced by a thank-you instead of being left empty.
        if (ra == 1)
        {
            resultText.text = "thank you for your purchase";
        }
    }
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                resultText.text = "purchase failed";
                Invoke("ClearResTxt", 1.8f);
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
            resultText.text = "connection failed";
            Invoke("ClearResTxt", 1.8f);
        }
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        // The store stays uninitialized, and the next BuyRAds call retries.
        resultText.text = "connection failed";
        Invoke("ClearResTxt", 1.8f);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A non-consumable product has been purchased by this user.
        if (string.Equals(args.purchasedProduct.definition.id, removeAds, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The flag must be saved before Complete is returned, because the store treats a
            // completed purchase as delivered and does not send it again.
            PlayerPrefs.SetInt("rmvd", 1);
            ra = 1;
            // With ra now 1, this hides the remove-ads button.
            AdsCheck();
            Debug.Log("You bought pack3!!");
            resultText.text = "purchasing completed";
            Invoke("ClearResTxt", 1.8f);
        }
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        resultText.text = "purchase failed";
        Invoke("ClearResTxt", 1.8f);
        // Re-reads the saved flag so the button stays hidden if the product was already owned.
        AdsCheck();
    }
}
