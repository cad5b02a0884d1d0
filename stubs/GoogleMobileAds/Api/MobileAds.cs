// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api). No network: a load with an ad unit
// id completes at once with a blank ad; one with an empty id fails. AdFailedToLoadEventArgs is the
// class in src/GoogleMobileAds/Api.
using System;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		/// <summary>Nothing to set up without a network; the app id is taken as given.</summary>
		public static void Initialize(string appId)
		{
		}
	}

	public enum Gender
	{
		Unknown,
		Male,
		Female
	}

	public enum AdPosition
	{
		Top
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class RewardBasedVideoAd
	{
	}

	/// <summary>What an ad is asked for with. The blank ads of this stand-in target no one, so the
	/// builder keeps none of what it is given.</summary>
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

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	/// <summary>What the banner and the interstitial share: the ad unit id, the load and its events.</summary>
	public abstract class Ad
	{
		protected readonly string adUnitId;
		protected bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		protected Ad(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			if (string.IsNullOrEmpty(adUnitId))
			{
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id: nothing to load" });
				return;
			}
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		protected void OpenAndClose()
		{
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : Ad
	{
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId)
		{
			this.position = position;
		}

		public void Show()
		{
			Console.WriteLine("ad: banner " + adUnitId + " shown at the " + position);
		}

		public void Hide()
		{
			Console.WriteLine("ad: banner " + adUnitId + " hidden");
		}

		public void Destroy()
		{
			Console.WriteLine("ad: banner " + adUnitId + " destroyed");
		}
	}

	/// <summary>A loaded interstitial shows once: it opens, is closed, and is no longer loaded.</summary>
	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) : base(adUnitId)
		{
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			Console.WriteLine("ad: interstitial " + adUnitId + " shown");
			OpenAndClose();
		}

		public void Destroy()
		{
			loaded = false;
		}
	}
}
