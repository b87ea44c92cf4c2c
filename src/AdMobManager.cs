/*
 * Wraps two kinds of mobile ads: a shared rewarded video whose reward is forwarded once to a
 * caller-supplied callback, and a fresh interstitial whose close is reported through a second
 * callback. Awake keeps one persistent instance and preloads both ads. Callers set a callback,
 * then show the ad through the getters. The two watched flags gate reloading, so a new load starts
 * only after the previous ad paid out, closed or failed.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour {
    public static AdMobManager Instance;
    public Action<Reward> onRewarded;
    public Action onStandardVideoAdsClosed;

    /// <summary>
    /// Holds the platform's shared rewarded-video object, so every load and listener targets the
    /// same instance.
    /// </summary>
    private RewardBasedVideoAd rewardInterstitial;
    private InterstitialAd standardInterstitial;
    /// <summary>
    /// Guards the reward handler so it is attached only once; re-adding it to the shared object
    /// would run the callback several times per reward.
    /// </summary>
    private bool rewardVideoListenerAdded;

    private bool standardVideoAdsWatched = true;
    private bool rewardVideoAdsWatched = true;

    void Awake() {
        if (Instance == null) {
            Instance = this;
            Init();
        }
        else if (Instance != this) {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    private void Init() {
		InitRewardVideoAds ();
		InitStandardVideoAds ();
	}
        
    public void InitRewardVideoAds() {
        if (rewardVideoAdsWatched) {
            rewardInterstitial = RewardBasedVideoAd.Instance;
            AdRequest request = new AdRequest.Builder().Build();

            if (!rewardVideoListenerAdded) {
                rewardVideoListenerAdded = true;
                rewardInterstitial.OnAdRewarded += (sender, e) => {
                    if (onRewarded != null && e != null) {
                        onRewarded(e);
                    }

                    // Clears the callback after each reward so one SetOnRewardCallback yields at
                    // most one payout.
                    this.onRewarded = null;
                    this.rewardVideoAdsWatched = true;
                };
            }

            rewardInterstitial.LoadAd(request, GameConfig.ADMOB_REWARD_ID);
        }
    }

    public void SetOnRewardCallback(Action<Reward> callback) {
        this.onRewarded = callback;
    }

    public void SetOnStandardAdsCallback(Action callback) {
        this.onStandardVideoAdsClosed = callback;
    }

    public void InitStandardVideoAds() {
        if (standardVideoAdsWatched) {
            AdRequest request = new AdRequest.Builder().Build();

            // Builds a new interstitial on every reload, since the closed one is destroyed in its
            // close handler.
            standardInterstitial = new InterstitialAd(GameConfig.ADMOB_STANDARD_ID);
            // Stays false while an interstitial is loading or showing, so repeated calls don't
            // start a second load.
            this.standardVideoAdsWatched = false;
            standardInterstitial.OnAdClosed += (sender, e) => {
                if (onStandardVideoAdsClosed != null) {
                    onStandardVideoAdsClosed();
                }
                
                standardInterstitial.Destroy();
                this.standardVideoAdsWatched = true;
            };
            // A failed load resets the flag so the next call can try again.
            standardInterstitial.OnAdFailedToLoad += (sender, e) => {
                this.standardVideoAdsWatched = true;
            };
            standardInterstitial.LoadAd(request);
        }
    }

    public RewardBasedVideoAd GetRewardInterstitial {
        get {
            return rewardInterstitial;
        }
    }

    public InterstitialAd GetStandardInterstitial {
        get {
            return standardInterstitial;
        }
    }
}
