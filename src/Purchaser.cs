/*
 * Sells six consumable diamond packs through Unity IAP and credits them to the saved TotalDiamonds
 * count. The first Purchaser to wake becomes the single instance, survives scene loads and
 * registers the products, and the Instance getter creates one on demand. The Buy methods go
 * through BuyProductID, which needs OnInitialized to have stored the controller first. The store
 * then answers with ProcessPurchase or OnPurchaseFailed. Each outcome is passed to the
 * PurchaseManagerShop in the scene, and a credited purchase also refreshes the MainUi diamond
 * display.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store listener for the six diamond packs, all consumable. A paid pack adds its diamonds and
/// tells the shop; a failed one tells the shop too.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set by the first Awake. The Instance getter's AddComponent runs that Awake at once, so the
    /// getter's own assignment stores the same component.
    /// </summary>
    private static Purchaser instance;

    private IStoreController m_StoreController;
    private IExtensionProvider m_StoreExtensionProvider;

    public static string kProductID20D = "diamonds20";
    public static string kProductID50D = "diamonds50";
    public static string kProductID200D = "diamonds200";
    public static string kProductID500D = "diamonds500";
    public static string kProductID1000D = "diamonds1000";
    public static string kProductID5000D = "diamonds5000";

    public static Purchaser Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("Purchaser")
                    .AddComponent<Purchaser>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // A later Purchaser, such as one in a reloaded scene, is destroyed at once, so only the
        // first one initializes purchasing.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // The controller arrives only in OnInitialized, so a call made while initialization is
        // still pending starts another one.
        if (IsInitialized())
        {
            return;
        }
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(kProductID20D, ProductType.Consumable);
        builder.AddProduct(kProductID50D, ProductType.Consumable);
        builder.AddProduct(kProductID200D, ProductType.Consumable);
        builder.AddProduct(kProductID500D, ProductType.Consumable);
        builder.AddProduct(kProductID1000D, ProductType.Consumable);
        builder.AddProduct(kProductID5000D, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both fields are set together in OnInitialized, so either one being null means the store
        // hasn't answered yet.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy20D() { BuyProductID(kProductID20D); }
    public void Buy50D() { BuyProductID(kProductID50D); }
    public void Buy200D() { BuyProductID(kProductID200D); }
    public void Buy500D() { BuyProductID(kProductID500D); }
    public void Buy1000D() { BuyProductID(kProductID1000D); }
    public void Buy5000D() { BuyProductID(kProductID5000D); }

    void BuyProductID(string productId)
    {
        // Without a controller, or for an id the store doesn't know or won't sell now, the product
        // is null or unavailable, and the shop is told the purchase failed.
        Product product = IsInitialized() ? m_StoreController.products.WithID(productId) : null;
        if (product != null && product.availableToPurchase)
        {
            m_StoreController.InitiatePurchase(product);
        }
        else
        {
            Shop().purchaseFailed();
        }
    }

    PurchaseManagerShop Shop()
    {
        return (PurchaseManagerShop)FindObjectOfType(typeof(PurchaseManagerShop));
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        int diamonds = 0;
        // Maps the id to its pack size. For example, diamonds200 with 35 diamonds saved leaves
        // TotalDiamonds at 235, and an id matching none of the six adds 0.
        if (id == kProductID20D) diamonds = 20;
        else if (id == kProductID50D) diamonds = 50;
        else if (id == kProductID200D) diamonds = 200;
        else if (id == kProductID500D) diamonds = 500;
        else if (id == kProductID1000D) diamonds = 1000;
        else if (id == kProductID5000D) diamonds = 5000;

        PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") + diamonds);
        ((MainUi)FindObjectOfType(typeof(MainUi))).diamondsUpdate();
        Shop().PurchaseComplete();
        // Complete tells the store the consumable was delivered, so it is not handed to
        // ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed: " + product.definition.id + ", " + failureReason);
        Shop().purchaseFailed();
    }
}
