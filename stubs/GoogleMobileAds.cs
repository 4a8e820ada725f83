// Stand-in for Google Mobile Ads: ads load at once; showing and hiding print. A shown
// interstitial is spent and raises OnAdClosed; a rewarded video's Show raises OnAdRewarded, then
// OnAdClosed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom,
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
        public void LoadAd(AdRequest request) { }
        public void Show() { Debug.Log("Ad: banner shown"); }
        public void Hide() { Debug.Log("Ad: banner hidden"); }
    }

    public class InterstitialAd
    {
        private bool mLoaded;
        public event EventHandler<EventArgs> OnAdClosed;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { mLoaded = true; }
        public bool IsLoaded() { return mLoaded; }
        public void Show()
        {
            mLoaded = false;
            Debug.Log("Ad: interstitial shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
        public void Destroy() { mLoaded = false; }
    }

    public class RewardBasedVideoAd
    {
        private bool mLoaded;
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public void LoadAd(AdRequest request, string adUnitId) { mLoaded = true; }
        public bool IsLoaded() { return mLoaded; }
        public void Show()
        {
            mLoaded = false;
            Debug.Log("Ad: rewarded video shown");
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
