// Stand-in for the Google Mobile Ads plug-in, an ad service: it shows no ad. LoadAd raises OnAdLoaded
// and makes IsLoaded() true, Show raises OnAdOpening, Hide and Destroy end it; each call prints one
// line, so a run shows what the ads did.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { Debug.Log("[ads] initialized " + appId); }
    }

    public enum AdPosition { Top, Bottom }
    public enum Gender { Unknown, Male, Female }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool tag) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class Ad
    {
        readonly string m_Kind, m_Id;
        bool m_Loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected Ad(string kind, string id)
        {
            m_Kind = kind;
            m_Id = id;
        }

        void Say(string what) => Debug.Log("[ads] " + m_Kind + " " + m_Id + " " + what);

        /// <summary>
        /// Loads at once with no request and never raises OnAdFailedToLoad; the real plug-in loads
        /// asynchronously over the network and can fail.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            m_Loaded = true;
            Say("loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => m_Loaded;

        /// <summary>
        /// Raises only OnAdOpening; the real plug-in also raises OnAdClosed, and OnAdRewarded for a
        /// rewarded video, when the user closes or completes the ad.
        /// </summary>
        public void Show()
        {
            Say("shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }

        public void Hide() { Say("hidden"); }

        public void Destroy()
        {
            m_Loaded = false;
            Say("destroyed");
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId) { }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base("interstitial", adUnitId) { }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() : base("rewarded video", "") { }

        public void LoadAd(AdRequest request, string adUnitId) => LoadAd(request);
    }
}
