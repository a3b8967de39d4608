// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), an ad service that is not
// rebuilt: a banner's load prints a line and reports it loaded. AdPosition is declared in
// src/Com/Google/Android/Gms/Common/Api/GooglePlayServices.cs.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			Console.WriteLine("AdMob: initialized " + appId);
		}
	}

	public class BannerView
	{
		readonly string _adUnitId;
		readonly AdPosition _position;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			_adUnitId = adUnitId;
			_position = position;
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("AdMob: banner " + _adUnitId + " requested at " + _position);
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Hide()
		{
			Console.WriteLine("AdMob: banner hidden");
		}
	}
}
