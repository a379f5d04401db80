/*
 * Drives AdMob banner, interstitial and rewarded video ads for the game. Start initializes the
 * SDK, loads a rewarded video and, unless the disableAds preference is 1, requests a bottom banner
 * and an interstitial and starts a 90-second cooldown. ShowInterstitial shows an interstitial only
 * after that cooldown has elapsed and restarts the cooldown after each showing. Closing an
 * interstitial is forwarded to MyEventManager. The other ad callbacks only log.
 */
using UnityEngine;
using System;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour 
{
    /// <summary>
    /// Set in Start only when still null. Unlike the audio singletons, a second instance is not
    /// destroyed.
    /// </summary>
    public static GoogleMobileAdsDemoScript Instance;

    /// <summary>
    /// Write-only: stores into outputMessage.
    /// </summary>
    public static string OutputMessage
    {
        set { outputMessage = value; }
    }
    
    /// <summary>
    /// Replaced by a new BannerView on every RequestBanner call.
    /// </summary>
    public BannerView bannerView;
   
    public InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    private static string outputMessage = string.Empty;
    /// <summary>
    /// RewardBasedVideoAd.Instance is one shared object, so this flag keeps OnAdRewarded subscribed
    /// only once however often RequestRewardBasedVideo runs.
    /// </summary>
    private bool rewardBasedEventHandlersSet = false;

    /// <summary>
    /// Gates interstitials, not banners: false until DelayInterstitial completes, and false again
    /// after every interstitial shown.
    /// </summary>
    public bool canShowBanner;
    /// <summary>
    /// Cooldown in seconds between allowed interstitials, counted by DelayInterstitial.
    /// </summary>
    float timeDelayInterstitial = 90f;
    bool toShow = true;

    /// <summary>
    /// With ads enabled, this closes the interstitial gate, requests a banner and an interstitial,
    /// shows the banner and starts the cooldown. The first interstitial can therefore appear no
    /// sooner than 90 seconds later. With ads disabled it only logs.
    /// </summary>
    public void StartRequest()
    {
       
        if(Prefs.GetIntPrefs(Prefs.disableAds)!=1)
        {
            canShowBanner = false;
            request();
            bannerView.Show();
            StartCoroutine(DelayInterstitial());
        }
        print("initializing banner End");
        
    }


    /// <summary>
    /// Shows the banner after a one-second wait.
    /// </summary>
    IEnumerator ShowBottomBanner()
    {
        yield return new WaitForSeconds(1f);
        bannerView.Show();
        print("show bottom banner ");
    }


	// Use this for initialization
	void Start () 
    {
        // The SDK is initialized before any load request, and the rewarded video is requested
        // before the banner and interstitial.
        print("initializing banner Start");
        if(Instance==null)
        {
            Instance = this;
        }
    
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);
        RequestRewardBasedVideo();

        StartRequest();
    }
    /// <summary>
    /// While ads are enabled, requests and shows a fresh banner, then starts a new copy of itself
    /// 10 seconds later. Setting disableAds to 1 ends the chain at the next check.
    /// </summary>
    IEnumerator IERequestBanner()
    {
        if(Prefs.GetIntPrefs(Prefs.disableAds) != 1 )
        {
            
            request();
            bannerView.Show();
            
        }
        yield return new WaitForSeconds(10f);
        if(Prefs.GetIntPrefs(Prefs.disableAds) != 1)
        {
            StartCoroutine(IERequestBanner());
            print("request");
        }
    }
    /// <summary>
    /// Hides and destroys the banner and destroys the interstitial. Both objects must already
    /// exist, or this throws.
    /// </summary>
    public void DestroyBanners()
    {

        StopCoroutine(IERequestBanner());

        bannerView.Hide();
        bannerView.Destroy();

        interstitial.Destroy();

       
        StopCoroutine(IERequestBanner());
      

    }
	// Update is called once per frame
	void Update () 
    {
		
	}
    /// <summary>
    /// Always creates new banner and interstitial objects, in that order.
    /// </summary>
    public void request()
    {
        RequestBanner();
        RequestInterstitial();
        print ("request banners");
    }

    #region Banner

    private void RequestBanner()
    {
        string mobileBannerId = "YOUR_BANNER_AD_UNIT_ID";

        bannerView = new BannerView(mobileBannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.OnAdLoaded += this.HandleAdLoaded;
        bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        bannerView.OnAdOpening += this.HandleAdOpened;
        bannerView.OnAdClosed += this.HandleAdClosed;
        bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

        // Handlers are attached before LoadAd so the load callbacks are not missed.
        bannerView.LoadAd(this.createAdRequest());
        print ("load bottom banner");
    }

   

    #endregion

    #region Interstitial

    private void RequestInterstitial()
    {
        string interstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        interstitial = new InterstitialAd(interstitialId);
        interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += this.HandleInterstitialOpened;
        interstitial.OnAdClosed += this.HandleInterstitialClosed;
        // Both handlers run on close. Only HandleInterstitialClosing does more than log.
        interstitial.OnAdClosed += this.HandleInterstitialClosing;
        interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        interstitial.LoadAd(this.createAdRequest());

    }
    #endregion

    #region RewardVideo
    private void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // The rewarded request uses a plain AdRequest without the test-device and targeting
        // settings of createAdRequest.
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);

        if (!rewardBasedEventHandlersSet)
        {
            rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        
            rewardBasedEventHandlersSet = true;
        }
    }

    /// <summary>
    /// Only logs the reward type and amount; no reward is granted here.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print(
            "User rewarded with: " + amount.ToString() + " " + type);
        print("add freeze and bomb");
    }
    #endregion
    // Returns an ad request with custom ad targeting.
    private AdRequest createAdRequest()
    {
        // Marks the simulator and one listed device as test devices and adds a keyword and
        // targeting hints.
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }

    /// <summary>
    /// Hide keeps the banner object for a later Show. CloseBanner and CloseInterstitial destroy
    /// theirs, so a new request is needed afterwards.
    /// </summary>
    public void HideBanner()
    {
        print ("banner HideBanner !!!");
       
        bannerView.Hide();
    }

    public void CloseBanner()
    {
        print("banner destroy !!!");
        bannerView.Destroy();
    }

    public void CloseInterstitial()
    {
        interstitial.Destroy();
    }

    /// <summary>
    /// Only logs pause and resume; ads are not touched.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if(!isPause)
        {
            print("not pause");
        }else{
            print("pause");
        }
    }
    

    /// <summary>
    /// With ads enabled, an interstitial that is missing or not yet loaded is replaced by a new
    /// request, which is not ready within this call. It is shown only when the gate is open and it
    /// is loaded. Example: a call 60 seconds after StartRequest shows nothing. A call at 95 seconds
    /// with a loaded ad shows it and closes the gate until about 185 seconds.
    /// </summary>
    public void ShowInterstitial()
    {
        print("show banner");
        if (Prefs.GetIntPrefs(Prefs.disableAds) != 1)
        {
            if (interstitial != null)
            {
                if (!interstitial.IsLoaded())
                {
                    RequestInterstitial();
                }
            }
            else
            {
                RequestInterstitial();
            }

            if (canShowBanner)
            {
                if (interstitial.IsLoaded())
                {
                    interstitial.Show();
                    canShowBanner = false;
                    StartCoroutine(DelayInterstitial());
                }
                else
                {
                    print("Interstitial is not ready yet.");
                }
            }
        }
    }


    /// <summary>
    /// Opens the interstitial gate once timeDelayInterstitial seconds have passed.
    /// </summary>
    IEnumerator DelayInterstitial()
    {
        yield return new WaitForSeconds(timeDelayInterstitial);
        canShowBanner = true;
    }

    /// <summary>
    /// Shows only an already loaded video. Otherwise it logs and shows nothing.
    /// </summary>
    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            MonoBehaviour.print("Reward based video ad is not ready yet");
        }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: "+ args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
       
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
       
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    /// <summary>
    /// Subscribed to OnAdClosed next to HandleInterstitialClosed. It is the only interstitial
    /// handler that does more than log, passing the close on through
    /// MyEventManager.SendCloseInterstitial.
    /// </summary>
    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        
        MyEventManager.SendCloseInterstitial();
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion
}
