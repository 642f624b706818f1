using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases through Unity IAP: ad removal and the three special balls. It sits on the
/// Global object, and Global.Awake keeps it in Global.pUnityIAP. A confirmed purchase is saved under
/// the same keys Global.LoadData reads.
/// </summary>
public class UnityIAP : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Indexed as Buy_Item takes it: 0 is ad removal, 1-3 are balls 7-9 (see UIManager.Buy_IAP_Ball).
    /// </summary>
    private static string[] products = { "removead", "ball_1", "ball_2", "ball_3" };

    private IStoreController controller;
    private IExtensionProvider extensions;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < products.Length; i++)
            builder.AddProduct(products[i], ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public string GetPriceTag(string productId)
    {
        return controller.products.WithID(productId).metadata.localizedPriceString;
    }

    /// <summary>
    /// Any index outside the product list, such as the -1 Buy_IAP_Ball passes for a coin ball, is
    /// ignored.
    /// </summary>
    public void Buy_Item(int index)
    {
        if (index < 0 || index >= products.Length)
            return;
        controller.InitiatePurchase(products[index]);
    }

    /// <summary>
    /// The store delivers again every purchase it confirmed before, each through ProcessPurchase.
    /// </summary>
    public void RestorePurchase()
    {
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions((bool success) =>
        {
            Debug.Log("restore purchases " + (success ? "finished" : "failed"));
        });
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("in-app purchase init failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        switch (e.purchasedProduct.definition.id)
        {
            case "removead":
                // The banner is hidden only once; after removal it is never requested again.
                if (!PlayerData.RemoveAds)
                {
                    PlayerData.RemoveAds = true;
                    PlayerPrefs.SetString("RemoveAds", "true");
                    Global.heyzap.HideBanner();
                }
                break;
            case "ball_1":
                PlayerData.TrinityBall = true;
                PlayerPrefs.SetString("TrinityBall", "true");
                OwnBall(7);
                break;
            case "ball_2":
                PlayerData.FeverBonusBall = true;
                PlayerPrefs.SetString("FeverBonusBall", "true");
                OwnBall(8);
                break;
            case "ball_3":
                PlayerData.CoinPartyBall = true;
                PlayerPrefs.SetString("CoinPartyBall", "true");
                OwnBall(9);
                break;
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("purchase failed: " + product.definition.id + " (" + reason + ")");
    }

    /// <summary>
    /// Saved as "true" under "OwnedBalls" plus the index, as UIManager.BallBuy does, and the open
    /// shop is refreshed.
    /// </summary>
    private void OwnBall(int num)
    {
        PlayerData.OwnedBalls[num] = true;
        PlayerPrefs.SetString("OwnedBalls" + num, "true");

        UIManager uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        if (uiManager.BuyBall.activeInHierarchy)
            uiManager.CheckAvailableBall(uiManager.currentBallNum);
    }
}
