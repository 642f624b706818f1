/*
 * Starts the Heyzap ad network and, unless ads were removed, shows an AdMob banner and fetches an
 * interstitial. A listener and a fetch for rewarded ads are set up in every case. InterstitialShow
 * paces interstitials with the static counters. RewardShow sets GameEngine.bShowRewardAD, which
 * makes the next InterstitialShow call skip its ad and clear the flag.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class ThirdParty_AD : MonoBehaviour
{
    private BannerView bannerView;

    private string android_banner_id = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    private string ios_banner_id = "YOUR_IOS_BANNER_AD_UNIT_ID";

    /// <summary>
    /// Number of qualifying InterstitialShow calls to let pass before one is shown: 3 after Init,
    /// then redrawn as 3, 4 or 5.
    /// </summary>
    public static int ShowAD = 0;
    public static int ShowADCount = 0;
    public static long nLastShowAD = 0;

    void Start ()
    {
        Init();
	}

    private void Init()
    {
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        if (!PlayerData.RemoveAds)
        {
            RequestBannerAd();
            Heyzap.HZInterstitialAd.Fetch();
            ShowAD = 3;
        }

        Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag) {
            if (adState.Equals("incentivized_result_complete"))
            {
                // A completed rewarded view grants the reward type held in Global.ADType, through
                // the UIManager object.
                GameObject.Find("UIManager").GetComponent<UIManager>().RewardType(Global.ADType);
            }

            if (adState.Equals("incentivized_result_incomplete"))
            {
                
            }
        };

        Heyzap.HZIncentivizedAd.SetDisplayListener(listener);

        Heyzap.HZIncentivizedAd.Fetch();
    }
    
    public void RequestBannerAd()
    {
        string adUnitId = android_banner_id;

        // Scales a 100-pixel height at a 1280-pixel reference to this screen, then converts pixels
        // to density-independent units. Example: 1920 px tall at 480 dpi gives size 1.5 and a
        // height of 100 × 1.5 × 160 / 480 = 50.
        float size = Screen.height / 1280f;
        float height = 100 * size * 160f / Screen.dpi;

        float wSize = Screen.width / 720f;
        // Reduces to Screen.width × 160 / dpi, the full screen width in density-independent units;
        // 1080 px at 480 dpi gives 360.
        float width = 720f * wSize * 160f / Screen.dpi;

        bannerView = new BannerView(adUnitId, new AdSize((int)width, (int)height), AdPosition.Bottom);
        // Register for ad events.
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        // Load a banner ad.
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        ShowBanner();
    }

    public void InterstitialShow()
    {
        if (!PlayerData.RemoveAds && !GameEngine.bShowRewardAD && Heyzap.HZInterstitialAd.IsAvailable())
        {
            // Example: with ShowAD at 3, the first three qualifying calls raise ShowADCount to 3.
            // The fourth shows the ad, resets the count and picks a new target.
            if (ShowAD == ShowADCount)
            {
                Heyzap.HZInterstitialAd.Show();
                ShowADCount = 0;
                ShowAD = UnityEngine.Random.Range(3, 6);
            }
            else
                ShowADCount++;
        }
        // Cleared on every call, so a reward ad suppresses at most one interstitial.
        GameEngine.bShowRewardAD = false;
    }


    public void RewardShow()
    {
        Heyzap.HZIncentivizedAd.Show();
        GameEngine.bShowRewardAD = true;
    }

    public void ShowBanner()
    {
        // bannerView exists only after RequestBannerAd, which Init skips when ads are removed.
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }
    
    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }
}
