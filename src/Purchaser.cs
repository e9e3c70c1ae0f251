using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The no-ads purchase through Unity IAP. A completed purchase saves the "noads" key, which
/// promoads and GameManager read.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    const string noads = "noads";
    /// <summary>
    /// The no-ads product's localized price, filled by GetPrices for the settings panel.
    /// </summary>
    public string price;
    IStoreController controller;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(noads, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void GetPrices()
    {
        // Stays as it was while the store has not answered.
        if (controller != null)
        {
            price = controller.products.WithID(noads).metadata.localizedPriceString;
        }
    }

    public void BuyNoAds()
    {
        sound.sd.PlayClick();

        if (controller != null)
        {
            controller.InitiatePurchase(noads);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Without the store there is no price to show and nothing to buy.
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (e.purchasedProduct.definition.id == noads)
        {
            PlayerPrefs.SetInt(noads, 1);
            PlayerPrefs.Save();
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        // A declined purchase changes nothing.
    }
}
