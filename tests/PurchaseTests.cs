using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PurchaseTests
{
    [Fact]
    public void BuyNoAdsSavesTheKeyOnlyWhenPaid()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Store.listing["noads"] = "$0.99";
        Store.paid = false;
        Engine.Register("shop", () =>
        {
            new GameObject("sound").AddComponent<AudioSource>().gameObject.AddComponent<sound>();
            new GameObject("Purchaser").AddComponent<Purchaser>();
        });
        Engine.Load("shop");
        Engine.Frame();
        Purchaser purchase = GameObject.Find("Purchaser").GetComponent<Purchaser>();
        purchase.GetPrices();
        Assert.Equal("$0.99", purchase.price);
        purchase.BuyNoAds();
        Assert.False(PlayerPrefs.HasKey("noads"));
        Store.paid = true;
        purchase.BuyNoAds();
        Assert.True(PlayerPrefs.HasKey("noads"));
    }
}
