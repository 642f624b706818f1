// Stand-in for the ad services: Heyzap (rewarded and interstitial ads) and Google Mobile Ads
// (the banner). An ad can be had while the phone is online: Fetch makes one available, Show prints
// it and the SDK fetches the next; a rewarded ad that is shown reports that it was watched to the
// display listener. The banner's load raises OnAdLoaded online and OnAdFailedToLoad offline.
using System;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options) { StandIn.Log.Add("ad", "Heyzap started"); }
    }

    static class Inventory
    {
        public static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

        /// <summary>Prints the ad if one is there; the SDK then fetches the next.</summary>
        public static bool Show(ref bool available, string kind)
        {
            if (!available)
                return false;
            StandIn.Log.Add("ad", kind + " shown");
            available = Online;
            return true;
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static bool available;
        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
        public static void Fetch() { available = Inventory.Online; }
        public static bool IsAvailable() { return available; }

        public static void Show()
        {
            if (Inventory.Show(ref available, "rewarded ad") && listener != null)
                listener("incentivized_result_complete", "default");
        }
    }

    public static class HZInterstitialAd
    {
        static bool available;

        public static void Fetch() { available = Inventory.Online; }
        public static bool IsAvailable() { return available; }
        public static void Show() { Inventory.Show(ref available, "interstitial"); }
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public readonly int Width, Height;
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
        readonly string unit;
        readonly AdSize size;
        readonly AdPosition position;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition adPosition)
        {
            unit = adUnitId;
            size = adSize;
            position = adPosition;
        }

        public void LoadAd(AdRequest request)
        {
            StandIn.Log.Add("ad", "banner " + unit + " requested, " + size.Width + "x" + size.Height + " dp at the " + position.ToString().ToLower());
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                if (OnAdFailedToLoad != null)
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No network connection" });
            }
            else if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show() { StandIn.Log.Add("ad", "banner shown"); }

        public void Hide() { StandIn.Log.Add("ad", "banner hidden"); }
    }
}
