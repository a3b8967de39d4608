/*
 * Holds the game's tunable values as static fields that other components read directly: ad
 * cadence, review and notification timing, store product ids, leaderboard and AdMob ids, and score
 * thresholds for unlocking characters. Because the fields are static, any change made at runtime
 * is seen by every reader.
 */
using UnityEngine;
using System.Collections.Generic;

public class SandboxLibrarySettings : MonoBehaviour {

	//IAP-------------------------------.
	public static bool IS_PRO = false;

	//GAMEPLAY-------------------------------,

	public static int NUMBER_OF_FREE_RUNS = 5; //to have the player play X freegames until ads show
	/// <summary>
	/// With NUMBER_OF_FREE_RUNS 5, AdManager.ShowAd returns early on calls 1 to 4 and starts
	/// counting on call 5. SHOW_AD_EVERY 3 then moves the local counter to 1, 2 and 3 on calls 5 to
	/// 7, and the eighth call shows the first ad and resets the counter.
	/// </summary>
	public static int SHOW_AD_EVERY = 3;
	public static int ASK_FOR_REVIEW_AFTER_X_RUNS = 7;

	public static double	NOTIFICATION_DELAY 		= 60 * 60 * 24; //1 Day

	public static string	NOTIFICATION_TITLE 		= "UPZ";
	public static string	NOTIFICATION_BODY 		= "Come back and keep it UPZ!";

	public static string	IAP_REMOVE_ADS_ID		= "upz_remove_ads";

	/// <summary>
	/// The remove-ads id appears both here and in IAP_REMOVE_ADS_ID, which AdmobManager compares
	/// purchases against, so the two strings must match.
	/// </summary>
	public  static List<string> NON_CONSUMABLE_IAPS = new List<string>() {
		"upz_remove_ads",
		"score_achievement_03",
		"score_achievement_05",
		"score_achievement_07",
		"score_achievement_09"
	};

	//GOOGLE PLAY-------------------------------.
	public static string PLAYSTORE_LEADERBOARD_ID = "YOUR_PLAYSTORE_LEADERBOARD_ID";

	//IOS-------------------------------
	public static string IOS_LEADERBOARD_ID = "upz_bestPlayers_leaderboard";

	//ADMOB----
	public static bool	ADMOB_TEST_MODE_ENABLED		= false;

	//Google
	public static string ADMOB_PLAYSTORE_APP_ID			= "YOUR_ADMOB_PLAYSTORE_APP_ID";
	/// <summary>
	/// AdmobManager uses this unit id for the banner when ADMOB_TEST_MODE_ENABLED is false and
	/// initializes with the Play Store app id above; it does not read the iOS values below.
	/// </summary>
	public static string ADMOB_PLAYSTORE_UNIT_ID		= "YOUR_ADMOB_PLAYSTORE_UNIT_ID";


	//IOS
	public static string ADMOB_IOS_APP_ID				= "YOUR_ADMOB_IOS_APP_ID";
	public static string ADMOB_IOS_UNIT_ID				= "YOUR_ADMOB_IOS_UNIT_ID";	



	//ACHIVEMENTS-ACHEVED!
	public static List<AchievementData> achievementData = new List<AchievementData>{
		new AchievementData { achievementId = "score_achievement_01", achievementName="Character_01", isUnlocked = false, requiredValue = 600},
		new AchievementData { achievementId = "score_achievement_02", achievementName="Character_02", isUnlocked = false, requiredValue = 900},
		new AchievementData { achievementId = "score_achievement_03", achievementName="Character_03", isUnlocked = false, requiredValue = 1500},
		new AchievementData { achievementId = "score_achievement_04", achievementName="Character_04", isUnlocked = false, requiredValue = 2700},
		new AchievementData { achievementId = "score_achievement_05", achievementName="Character_05", isUnlocked = false, requiredValue = 5000},
		new AchievementData { achievementId = "score_achievement_06", achievementName="Character_06", isUnlocked = false, requiredValue = 10000},
		new AchievementData { achievementId = "score_achievement_07", achievementName="Character_07", isUnlocked = false, requiredValue = 20000},
		new AchievementData { achievementId = "score_achievement_08", achievementName="Character_08", isUnlocked = false, requiredValue = 40000},
		new AchievementData { achievementId = "score_achievement_09", achievementName="Character_09", isUnlocked = false, requiredValue = 75000},
		new AchievementData { achievementId = "score_achievement_10", achievementName="Character_10", isUnlocked = false, requiredValue = 150000},
	};
}
