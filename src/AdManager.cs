/*
 * Counts runs in PlayerPrefs and, once the free runs are used up and the pro flag is off, shows a
 * Unity Ads interstitial on a fixed cadence; it also checks and plays the "rewardedVideo"
 * placement.
 */
using UnityEngine;
using UnityEngine.Events;

using UnityEngine.Advertisements;

public class AdManager : MSingleton<AdManager>
{
	public void ShowAd()
	{
		//Total Runs
		int totalRuns = PlayerPrefs.GetInt("AdManager_totalRuns", 0);
		// The total is saved before the pro and free-run checks, so every call counts.
		totalRuns ++;
		PlayerPrefs.SetInt("AdManager_totalRuns", totalRuns);

		if ( SandboxLibrarySettings.IS_PRO ) 											return;
		if ( totalRuns < SandboxLibrarySettings.NUMBER_OF_FREE_RUNS ) 					return;


		//Local Runs
		int runs = PlayerPrefs.GetInt("AdManager_localRuns", 0);
		// With SHOW_AD_EVERY 3, the counter goes 1, 2, 3 on three calls, and the fourth call
		// resets it to 0 and shows an ad.
		if ( runs < SandboxLibrarySettings.SHOW_AD_EVERY )
		{
			runs ++;
			PlayerPrefs.SetInt("AdManager_localRuns", runs);
		}
		else
		{
			runs = 0;
			PlayerPrefs.SetInt("AdManager_localRuns", runs);
			Advertisement.Show();
		}
	}


	public bool HasRewardedVideo()
	{
		return Advertisement.IsReady("rewardedVideo");
	}

	public void ShowRewardedVdo( System.Action<ShowResult> onRewardedVideoWatched )
	{
		var options = new ShowOptions { resultCallback = onRewardedVideoWatched };
		Advertisement.Show("rewardedVideo", options);
	}




}
