// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no ad service is reached. LoadAd makes the interstitial loaded;
// Show shows it once (a log line) and it is no longer loaded.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        /// <summary>How many interstitials were shown since the last reset.</summary>
        public static int shown;
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        /// <summary>Releases the ad; it can no longer be shown.</summary>
        public void Destroy() { loaded = false; }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            shown++;
            Debug.Log("interstitial ad shown");
        }
    }
}
