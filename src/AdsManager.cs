/*
 * Loads and shows AdMob banner and interstitial ads and a Unity Ads placement from one scene
 * object that other scripts reach through a static instance. Awake fills the test ID strings,
 * picks the device ID and derives isTestMode. Start then initializes AdMob and requests a banner,
 * an interstitial and Unity Ads initialization, so those values are in place before the first
 * request. Each request builds its ad object anew and wires it to handlers that only log. ShowAd
 * alternates between the two full-screen sources through a counter.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class AdsManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so other scripts can read it from their Start onward; a second AdsManager
	/// overwrites it.
	/// </summary>
	public static AdsManager instance;
	private BannerView bannerView;
	private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Position in the ShowAd rotation, always 0, 1 or 2, starting at 0.
    /// </summary>
    int counter;

	public enum Mode {Live, Test}
	public enum TestingDevice {galaxyE7, J7, galaxyTabA, AMJ7}

	/// <summary>
	/// Read once in Awake to set isTestMode; as a private, unserialized enum it starts at
	/// Mode.Live.
	/// </summary>
	Mode gameMode;
	public TestingDevice device;

	bool isTestMode;

	[Header ("Admob")]
	[Space (1)]
	[Header ("--------------------------------------------------------------------")]
	[Header ("Android")]
	public string androidAdmobAppId;
	public string androidAdmobBanner;
	public string androidAdmobInterstitial;

	string androidAdmobTestAppId;
	string androidAdmobTestBanner;
	string androidAdmobTestInterstitial;

	[Header ("iOS")]
	public string iosAdmobAppId;
	public string iosAdmobBanner;
	public string iosAdmobInterstitial;

	string iosAdmobTestAppId;
	string iosAdmobTestBanner;
	string iosAdmobTestInterstitial;
	[Header ("--------------------------------------------------------------------")]
	[Space (5)]
	[Header ("Unity3D")]
	[Space (1)]
	[Header ("Android")]
	public string androidUnityId;

	[Header ("iOS")]
	public string iosUnityId;
	[Header ("--------------------------------------------------------------------")]
	[Space (5)]

	string appId;
	string adUnitIdBanner;
	string adUnitIdInterstitial;

    string deviceID;


	// Use this for initialization
	void Awake () {

		instance = this;

		// Runs in Awake so that Start can choose between these strings and the Inspector values.
		SetUpTestIds ();

		// deviceID goes into every AdRequest built by CreateAdRequest, so it is set before Start
		// issues the first requests.
		SetTestDeviceID ();

		if (gameMode == Mode.Test) {
			isTestMode = true;
		} else {
			isTestMode = false;
		}

	}

	void Start () {

		if (isTestMode == true) {
			appId = androidAdmobTestAppId;
		} else {
			appId = androidAdmobAppId;
		}
		// MobileAds is initialized with appId before any banner or interstitial is requested.
		MobileAds.Initialize (appId);

		RequestBanner ();
		RequestInterstitial ();
		RequestUnityAd ();
	}

	void SetUpTestIds () {
		//Android Test ID`s
		androidAdmobTestAppId = "ca-app-pub-3940256099942544~3347511713";
		androidAdmobTestBanner = "ca-app-pub-3940256099942544/6300978111";
		androidAdmobTestInterstitial = "ca-app-pub-3940256099942544/1033173712";

		//IOS Test ID`s
		iosAdmobTestAppId = "ca-app-pub-3940256099942544~1458002511";
		iosAdmobTestBanner = "ca-app-pub-3940256099942544/2934735716";
		iosAdmobTestInterstitial = "ca-app-pub-3940256099942544/4411468910";
	}

	/// <summary>
	/// Maps the device chosen in the Inspector to the ID passed to AddTestDevice; the else branch
	/// is reached only for a value outside the four listed.
	/// </summary>
	void SetTestDeviceID() {
		if (device == TestingDevice.galaxyE7) {
			deviceID = "TEST_DEVICE_ID_1";
		} else if (device == TestingDevice.J7) {
			deviceID = "TEST_DEVICE_ID_2";
		} else if (device == TestingDevice.galaxyTabA) {
			deviceID = "TEST_DEVICE_ID_3";
		} else if (device == TestingDevice.AMJ7) {
			deviceID = "TEST_DEVICE_ID_4";
		} else {
			deviceID = "0123456789ABCDEF0123456789ABCDEF";
		}
	}

	/// <summary>
	/// Each banner and interstitial load gets a fresh request carrying the simulator and the
	/// selected device as test devices, plus fixed keyword, targeting and extra values.
	/// </summary>
	private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice(deviceID)
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }

    public void RequestBanner()
    {
        if (isTestMode)
        {
            adUnitIdBanner = androidAdmobTestBanner;
        }
        else
        {
            adUnitIdBanner = androidAdmobBanner;
        }

        // Destroying the old view before replacing it keeps repeated calls from leaving earlier
        // banners alive.
        if (this.bannerView != null)
        {
            bannerView.Destroy();
        }
        // SmartBanner sizes to the screen width; the view is anchored to the top edge.
        this.bannerView = new BannerView(adUnitIdBanner, AdSize.SmartBanner, AdPosition.Top);
        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
        bannerView.LoadAd(this.CreateAdRequest());
    }

    public void RequestInterstitial()
    {
        if (isTestMode)
        {
            adUnitIdInterstitial = androidAdmobTestInterstitial;
        }
        else
        {
            adUnitIdInterstitial = androidAdmobInterstitial;
        }

        // As with the banner, the previous interstitial is destroyed, so only the newest one is
        // kept and loaded.
        if (this.interstitial != null)
        {
            interstitial.Destroy();
        }
        this.interstitial = new InterstitialAd(adUnitIdInterstitial);
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        this.interstitial.LoadAd(this.CreateAdRequest());
    }

    public void RequestUnityAd()
    {
        Advertisement.Initialize(androidUnityId, false);
    }

    public void ShowInterstitial()
    {
        // If nothing has loaded yet, this call shows nothing and starts a new load instead, so a
        // later call can succeed.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            this.RequestInterstitial();
        }
    }

    public void ShowUnityAd()
    {
        Advertisement.Show();
    }

    public void ShowBanner()
    {
        // bannerView is first created in Start; after DesroyBanner, RequestBanner builds a new
        // view.
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }

    public void DesroyBanner()
    {
        bannerView.Destroy();
    }
		
	public void ShowChartboost () {
	}

    /// <summary>
    /// The counter moves on before the show, even when ShowInterstitial only reloads. Trace from 0:
    /// interstitial (counter 1), Unity ad (counter 2), interstitial through default (counter 0), so
    /// the pattern interstitial, Unity, interstitial repeats.
    /// </summary>
    public void ShowAd()
    {
        switch (counter)
        {
            case 0:
                counter = 1;
                ShowInterstitial();
                break;
            case 1:
                counter = 2;
                ShowUnityAd();
                break;
            default:
                counter = 0;
                ShowInterstitial();
                break;
        }
    }

    #region Banner callback handlers

    /// <summary>
    /// Banner handlers only log to the console and change no state.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    #endregion
}
