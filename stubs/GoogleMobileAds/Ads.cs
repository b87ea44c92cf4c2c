// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no ad is shown; a loaded ad "plays" at once, is logged and closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;
        // Loading never fails here, so this is never raised.
        public event EventHandler<EventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log("[ads] interstitial " + adUnitId + " loaded");
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Debug.Log("[ads] interstitial " + adUnitId + " shown and closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() => loaded = false;
    }

    public class RewardBasedVideoAd
    {
        string adUnitId;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        /// <summary>
        /// Only the reward event exists here; the SDK's class also raises events when an ad loads,
        /// fails, opens and closes.
        /// </summary>
        public event EventHandler<Reward> OnAdRewarded;

        /// <summary>
        /// Loading is instant and never fails, so IsLoaded is true at once; the SDK loads over the
        /// network.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Debug.Log("[ads] rewarded video " + adUnitId + " loaded");
        }

        public bool IsLoaded() => adUnitId != null;

        public void Show()
        {
            if (adUnitId == null)
            {
                return;
            }
            var reward = new Reward { Type = MobileAdsHost.RewardType, Amount = MobileAdsHost.RewardAmount };
            Debug.Log("[ads] rewarded video " + adUnitId + " shown: " + reward.Amount + " " + reward.Type);
            adUnitId = null;
            OnAdRewarded?.Invoke(this, reward);
        }
    }

    // Set by the host from its settings: the reward the rewarded video's ad unit gives.
    public static class MobileAdsHost
    {
        public static string RewardType = "coins";
        public static double RewardAmount;
    }
}
