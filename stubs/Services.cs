// Stand-in for the online services: Unity Ads (Advertisement), the Google Mobile Ads plugin
// (GoogleMobileAd, GoogleMobileAdBanner, GADBannerSize) and Google Analytics. Nothing leaves the
// machine: no ad is ready unless a test's own ReadyForTest call makes it so, banners only record
// Show and Hide, interstitials load but are never ready, and analytics hits are only recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static ShowResult? nextResult;

        static Advertisement()
        {
            Engine.resetHooks.Add(() => nextResult = null);
        }

        /// <summary>For tests only: an ad becomes ready, and the next Show reports result.</summary>
        public static void ReadyForTest(ShowResult result) => nextResult = result;

        public static bool IsReady(string zoneId) => nextResult.HasValue;

        /// <summary>Reports the ready ad's result (Failed when none is ready) once, and uses up the readiness.</summary>
        public static void Show(string zoneId, ShowOptions options)
        {
            ShowResult result = nextResult ?? ShowResult.Failed;
            nextResult = null;
            options?.resultCallback?.Invoke(result);
        }
    }
}

public enum GADBannerSize { SMART_BANNER }

public static class GoogleMobileAd
{
    static readonly Dictionary<int, GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAdBanner>();
    static int nextId = 1;

    /// <summary>Raised when a shown interstitial closes; as none is ever ready, never here.</summary>
    public static event Action OnInterstitialClosed { add { } remove { } }

    static GoogleMobileAd()
    {
        Engine.resetHooks.Add(() => { banners.Clear(); nextId = 1; });
    }

    /// <summary>A new banner, numbered from 1; it never loads, so it shows only when told to.</summary>
    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        var banner = new GoogleMobileAdBanner();
        banners[nextId++] = banner;
        return banner;
    }

    public static GoogleMobileAdBanner GetBanner(int id) => banners.TryGetValue(id, out GoogleMobileAdBanner b) ? b : null;

    public static void StartInterstitialAd() { }
    public static void LoadInterstitialAd() { }
    public static bool IsInterstitialReady => false;
    public static void ShowInterstitialAd() { }
}

public class GoogleMobileAdBanner
{
    public bool ShowOnLoad = true;
    /// <summary>Raised when the banner loads; as none ever loads, never here.</summary>
    public event Action<GoogleMobileAdBanner> OnLoadedAction { add { } remove { } }

    /// <summary>True after Show until Hide.</summary>
    public bool IsOnScreen { get; private set; }

    internal GoogleMobileAdBanner() { }

    public void Show() => IsOnScreen = true;
    public void Hide() => IsOnScreen = false;
}

public class GoogleAnalytics
{
    public static GoogleAnalytics Client = new GoogleAnalytics();

    static GoogleAnalytics()
    {
        Engine.resetHooks.Add(() => Client.hits.Clear());
    }

    /// <summary>Every hit sent, as "category/action/label".</summary>
    public readonly List<string> hits = new List<string>();

    public void SendEventHit(string category, string action, string label = null, long value = 0, bool nonInteraction = false) =>
        hits.Add(category + "/" + action + "/" + label);
}
