/*
 * Keeps a single ad object across scenes and sets up two ad networks at start. ShowAds, called
 * from GameOver, counts plays in PlayerPrefs and tries an interstitial only on some calls.
 */
using UnityEngine;

using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class promoads : MonoBehaviour
{
    public static promoads ad;

    public string UnityAdId = string.Empty;

    public string AdmobInterstitialID;

    AdRequest request;

    InterstitialAd interstitial;

    void Awake()
    {
        // When the "noads" key is stored, this object is destroyed.
        if (PlayerPrefs.HasKey("noads"))
        {
            Destroy(gameObject);
        }

        // The first instance survives scene loads and becomes ad; later copies that come with
        // reloaded scenes destroy themselves.
        if (ad == null)
        {
            DontDestroyOnLoad(gameObject);

            ad = this;
        }
        else if (ad != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        if (Advertisement.isSupported)
        {
            // The second argument is the Unity Ads test-mode flag.
            Advertisement.Initialize(UnityAdId, true);
        }

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(AdmobInterstitialID);

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(AdmobInterstitialID);

        // The request adds extras that ask for non-personalized ads and cap content at rating G.
        request = new AdRequest.Builder()
            .AddExtra("npa", "1")
            .AddExtra("max_ad_content_rating", "G")
            .Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    public void ShowAds()
    {
        // The counter works like this: the first call stores 1, the second raises it to 2, and the
        // third tries an ad and resets it to 1. From then on, every second call tries an ad.
        if (!PlayerPrefs.HasKey("play"))
        {
            PlayerPrefs.SetInt("play", 1);
        }
        else
        {
            int playing = PlayerPrefs.GetInt("play");

            if (playing == 2)
            {
                //show ads
                // With even odds, the code tries one network first and falls back to the other if
                // the first isn't ready.
                if (Random.value > 0.5f)
                {
                    if (interstitial.IsLoaded())
                    {
                        interstitial.Show();
                    }
                    else
                    {
                        Advertisement.Show();
                    }
                }
                else
                {
                    if (Advertisement.isInitialized)
                    {
                        Advertisement.Show();
                    }
                    else if (interstitial.IsLoaded())
                    {
                        interstitial.Show();
                    }
                }

                PlayerPrefs.SetInt("play", 1);
            }
            else
            {
                playing++;
                PlayerPrefs.SetInt("play", playing);
            }
        }

        PlayerPrefs.Save();
    }
}
