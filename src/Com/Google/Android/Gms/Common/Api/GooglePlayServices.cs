namespace Com.Google.Android.Gms.Common.Api
{
	// Summary:
	//     Representation of the results of a synchronous call.
	// 
	// Remarks:
	//     Representation of the results of a synchronous call.
	public interface Result
	{
		// Summary:
		//     Gets the Status from the entire call.
		//
		// Remarks:
		//     Gets the Status from the entire call.
		//
		// Returns:
		//     The Status of the call.
		Status getStatus();
	}
}
namespace Com.Google.Android.Gms.Common.Api
{
	// Summary:
	//     Used to return the result of an async call.
	//
	// Remarks:
	//     Used to return the result of an async call.
	public interface ResultCallback<R> where R: Result
	{
		// Summary:
		//     Called when the async operation completes.
		//
		// Parameters:
		//   result:
		//     The result of the async call.
		//
		// Remarks:
		//     Called when the async operation completes.
		void onResult(R result);
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	// Summary:
	//     Interface representing a collection of player stats routines for managing data
	//     access.
	//
	// Remarks:
	//     Interface representing a collection of player stats routines for managing data
	//     access.
	public interface PlayerStats
	{
		// Summary:
		//     Get an estimate of the user's average session length, measured in minutes. This
		//     statistic is a floating point number and should preferably be accessed as such.
		//
		// Remarks:
		//     Get an estimate of the user's average session length, measured in minutes. This
		//     statistic is a floating point number and should preferably be accessed as such.
		//
		// Returns:
		//     the estimated average session length (in minutes).
		float getAverageSessionLength();

		// Summary:
		//     Get the likelihood that this player will churn within the next 28 days. The
		//     range of return values is [0, 1]; closer to 1 indicates increased likelihood
		//     of churn within the next 28 days.
		//
		// Remarks:
		//     Get the likelihood that this player will churn within the next 28 days. The
		//     range of return values is [0, 1]; closer to 1 indicates increased likelihood
		//     of churn within the next 28 days.
		//
		// Returns:
		//     The churn probability prediction (in the range [0,1] with 1 = most likely).
		float getChurnProbability();

		// Summary:
		//     Get the number of days since the player last played.
		//
		// Remarks:
		//     Get the number of days since the player last played.
		//
		// Returns:
		//     the number of days since the player last played.
		int getDaysSinceLastPlayed();

		// Summary:
		//     Get the number of in-app purchases the user has made.
		//
		// Remarks:
		//     Get the number of in-app purchases the user has made.
		//
		// Returns:
		//     The number of in-app purchases the user has made.
		int getNumberOfPurchases();

		// Summary:
		//     Get the total number of user's sessions.
		//
		// Remarks:
		//     Get the total number of user's sessions.
		//
		// Returns:
		//     the total number of user sessions.
		int getNumberOfSessions();

		// Summary:
		//     Get the user's playing session percentile.  It indicated where a session for
		//     this user would rank among all game sessions. For example, a value of 0.3 means
		//     the user is at the 30th percentile, and one can infer that about 70% of other
		//     game sessions are longer than a typical session for this user.
		//
		// Remarks:
		//     Get the user's playing session percentile.  It indicated where a session for
		//     this user would rank among all game sessions. For example, a value of 0.3 means
		//     the user is at the 30th percentile, and one can infer that about 70% of other
		//     game sessions are longer than a typical session for this user.
		//
		// Returns:
		//     the user's relative session percentile. Ranges from [0, 1], with 1 = most frequent.
		float getSessionPercentile();

		// Summary:
		//     Get the user's predicted spending percentile relative to all game spenders. For
		//     example, a value of 0.3 means the player is at the 30th percentile and is expected
		//     to spend more than 30% of other players.
		//
		// Remarks:
		//     Get the user's predicted spending percentile relative to all game spenders. For
		//     example, a value of 0.3 means the player is at the 30th percentile and is expected
		//     to spend more than 30% of other players.
		//
		// Returns:
		//     the user's spend percentile prediction. Ranges from [0, 1], with 1 = typically
		//     spends the most.
		float getSpendPercentile();

		// Summary:
		//     Get the probability that this player will make any purchase within the next
		//     28 days.
		//
		// Remarks:
		//     Get the probability that this player will make any purchase within the next
		//     28 days.
		//
		// Returns:
		//     the probability that the user will make a purchase.  Ranges from [0, 1], with
		//     1 = most probable to spend.
		float getSpendProbability();

		// Summary:
		//     Get the likelihood that this player will be a high spender within the next 28
		//     days. The range of return values is [0, 1], where closer to 1 indicates higher
		//     likelihood that this player will be a high spender.
		//
		// Remarks:
		//     Get the likelihood that this player will be a high spender within the next 28
		//     days. The range of return values is [0, 1], where closer to 1 indicates higher
		//     likelihood that this player will be a high spender.
		//
		// Returns:
		//     The high spender probability prediction (in the range [0,1] with 1 = most likely).
		float getHighSpenderProbability();

		// Summary:
		//     Get the predicted user spend amount over the next 28 days in USD (approximated
		//     to the nearest dollar).
		//
		// Remarks:
		//     Get the predicted user spend amount over the next 28 days in USD (approximated
		//     to the nearest dollar).
		//
		// Returns:
		//     the predicted amount the user could spend in USD (approximated to the nearest
		//     dollar).
		float getTotalSpendNext28Days();
	}
}
namespace Com.Google.Android.Gms.Games.Stats
{
	// Summary:
	//     Interface to events related to player behavior.
	//
	// Remarks:
	//     Interface to events related to player behavior.
	public interface Stats
	{
		// Summary:
		//     Asynchronously load a the player stats for the current player. This routine
		//     will return a cached player stats. Non-zero playerStats
		//
		// Parameters:
		//   forceReload:
		//     If true, this force a new load of player stats from the server. If false, results
		//     from a previous load may be returned from the cache.
		// Remarks:
		//     Asynchronously load a the player stats for the current player. This routine
		//     will return a cached player stats. Non-zero playerStats
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient apiClient
			, bool forceReload);
	}
}
namespace Com.Google.Android.Gms.Games.Stats
{
	// Summary:
	//     A playerStats result object.
	//
	// Remarks:
	//     A playerStats result object.
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		// Summary:
		//     Get the player stats associated with the result. If getStatus() does not return
		//     SUCCESS, this will return a null stats.
		//
		// Remarks:
		//     Get the player stats associated with the result. If getStatus() does not return
		//     SUCCESS, this will return a null stats.
		//
		// Returns:
		//     The player stats, or null if getStatus() is not SUCCESS.
		PlayerStats getPlayerStats();
	}
}

namespace GoogleMobileAds.Api
{
	//
	// Summary:
	//     Represents an ad position.
	public enum AdPosition
	{
		//
		// Summary:
		//     Top of the view.
		Top = 0,
		//
		// Summary:
		//     Bottom of the view.
		Bottom = 1,
		//
		// Summary:
		//     Top left of the view.
		TopLeft = 2,
		//
		// Summary:
		//     Top right of the view.
		TopRight = 3,
		//
		// Summary:
		//     Bottom left of the view.
		BottomLeft = 4,
		//
		// Summary:
		//     Bottom right of the view.
		BottomRight = 5,
		//
		// Summary:
		//     Center of the view.
		Center = 6,
	}
}
namespace GoogleMobileAds.Api
{
	//
	// Summary:
	//     An enum used to represent the gender of a user specified during ad request.
	public enum Gender
	{
		//
		// Summary:
		//     User's gender is unknown.
		Unknown = 0,
		//
		// Summary:
		//     User is a male.
		Male = 1,
		//
		// Summary:
		//     User is a female.
		Female = 2,
	}
}
namespace GoogleMobileAds.Api
{
	//
	// Summary:
	//     Represents the types of native ad formats.
	public enum NativeAdType
	{
		//
		// Summary:
		//     A native custom template ad.
		CustomTemplate = 0,
	}
}

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// Platform-side ad loader; after LoadAd, a failure or a loaded custom native template ad
	/// arrives through these events.
	/// </summary>
	public interface IAdLoaderClient
	{
		event System.EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
		event System.EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
		void LoadAd(GoogleMobileAds.Api.AdRequest request);
	}
}
namespace GoogleMobileAds.Common
{
	/// <summary>
	/// One loaded custom native template ad, whose assets are read by key.
	/// </summary>
	public interface ICustomNativeTemplateClient
	{
		string GetTemplateId();

		/// <summary>
		/// Raw image bytes for the given asset key.
		/// </summary>
		byte[] GetImageByteArray(string key);

		/// <summary>
		/// Names that can be passed as keys to GetText, GetImageByteArray and PerformClick.
		/// </summary>
		System.Collections.Generic.List<string> GetAvailableAssetNames();

		string GetText(string key);

		void PerformClick(string assetName);

		/// <summary>
		/// Reports that the ad was displayed.
		/// </summary>
		void RecordImpression();
	}
}
namespace GoogleMobileAds.Common
{
	/// <summary>
	/// Platform-side setup of the Mobile Ads SDK.
	/// </summary>
	public interface IMobileAdsClient
	{
		/// <summary>
		/// Called once with the app id, before any ad is loaded.
		/// </summary>
		void Initialize(string appId);

		/// <summary>
		/// Volume runs from 0, silent, to 1, full.
		/// </summary>
		void SetApplicationVolume(float volume);

		void SetApplicationMuted(bool muted);

		void SetiOSAppPauseOnBackground(bool pause);
	}
}
