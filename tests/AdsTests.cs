using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class AdsTests : GameTest
{
	[Fact]
	public void WakesOnceInitialisesAndRequestsTheAds()
	{
		Assert.NotNull(AdsManager.instance);
		Assert.Equal(1, Count("HandleAdLoaded event received"));
		Assert.Equal(1, Count("HandleInterstitialLoaded event received"));
		AdsManager.instance.ShowUnityAd();
		Assert.Contains("ad: video of game unity-game-id shown", Lines);

		// A blank unit id makes the request fail instead of load.
		AdsManager.instance.androidAdmobBanner = "";
		AdsManager.instance.RequestBanner();
		Assert.Equal(1, Count("HandleFailedToReceiveAd event received with message: No ad unit id"));
	}

	[Fact]
	public void EachAdCallReachesTheService()
	{
		AdsManager ads = AdsManager.instance;
		int before = Lines.Length;
		ads.RequestBanner();
		ads.ShowBanner();
		ads.HideBanner();
		ads.DesroyBanner();
		ads.RequestInterstitial();
		ads.ShowInterstitial();
		ads.ShowUnityAd();
		// RequestBanner destroys the banner it holds before loading, hence the leading "destroyed"
		// line.
		Assert.Equal(new[]
		{
			"ad: banner admob-banner-id destroyed",
			"HandleAdLoaded event received",
			"ad: banner admob-banner-id shown at the Top",
			"ad: banner admob-banner-id hidden",
			"ad: banner admob-banner-id destroyed",
			"HandleInterstitialLoaded event received",
			"ad: interstitial admob-interstitial-id shown",
			"HandleInterstitialOpened event received",
			"HandleInterstitialClosed event received",
			"ad: video of game unity-game-id shown",
		}, Lines.Skip(before).Take(10));
	}

	[Fact]
	public void ShowAdCyclesInterstitialVideoInterstitialAndRequestsAnInterstitialThatIsNotLoaded()
	{
		int before = Lines.Length;
		// The first call uses the interstitial loaded at start. The third finds none loaded, so it
		// requests one instead of showing anything.
		for (int i = 0; i < 5; i++)
			AdsManager.instance.ShowAd();
		Assert.Equal(new[]
		{
			"ad: interstitial admob-interstitial-id shown",
			"ad: video of game unity-game-id shown",
			"HandleInterstitialLoaded event received",
			"ad: interstitial admob-interstitial-id shown",
			"ad: video of game unity-game-id shown",
		}, Lines.Skip(before).Where(l => l.StartsWith("ad: ") || l.StartsWith("HandleInterstitialLoaded")));
	}

	[Fact]
	public void ShowInterstitialRequestsAgainWhenNothingLoaded()
	{
		AdsManager.instance.androidAdmobInterstitial = "";
		AdsManager.instance.RequestInterstitial();
		AdsManager.instance.ShowInterstitial();
		// One failure comes from the request and one from the show asking again.
		Assert.Equal(2, Count("HandleInterstitialFailedToLoad event received with message: No ad unit id"));
		Assert.Equal(0, Count("ad: interstitial"));
	}

	[Fact]
	public void BackToTheMenuShowsAnAdAndLoadsMainMenu()
	{
		Do("play", "menu");
		Assert.Equal(1, Count("ad: interstitial admob-interstitial-id shown"));
		// Leaving a book for the menu shows an interstitial and loads build index 1.
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Object.FindObjectOfType<MainMenu>());
	}
}
