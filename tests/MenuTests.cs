/*
 * Drives the menu through scripted launches, clicks and waits, then checks the printed service
 * log, the text screen dump, saved prefs and live objects. Most tests seed state first, either
 * with prefs written before Launch or with achievement progress added after it, and then read the
 * effect on the next screen. Store purchases succeed only for products marked paid, so each buy is
 * tried once declined and once paid. Skin checks span the menu and a later run, since the chosen
 * skin shows on the spare boxes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Jobs 1 and 12 to 19: the launch, the menu's screens and the skins.
/// </summary>
public class MenuTests : GameTest
{
	[Fact]
	public void Job01_TheLaunchShowsTheSavedStateAndStartsTheServices()
	{
		// Opening the same prefs file that Launch uses lets these values be read as saved state at
		// launch.
		PlayerPrefs.Open(prefsFile);
		PlayerPrefs.SetInt("highScore", 42);
		PlayerPrefs.SetInt("currentLevel", 3);
		PlayerPrefs.SetInt("soundPause", 1);
		PlayerPrefs.SetString("CURRENT_SKIN", "score_achievement_02");
		string printed = Launch();

		Assert.Contains("AdMob: banner YOUR_ADMOB_PLAYSTORE_UNIT_ID requested at Bottom", printed);
		Assert.Contains("Sign-in: service started", printed);
		Assert.DoesNotContain("Sign-in: signed in again", printed);
		Assert.StartsWith("== Menu ==", Screen());
		Assert.Contains("  Highscore: HIGHSCORE 42", Screen());
		Assert.Contains("  Level: LEVEL 3", Screen());
		Assert.Contains("Mute [SoundOff]", Screen());
		Assert.Contains("  box at 0.5 skin score_achievement_02\n", Screen().Replace("\r", ""));

		// After three seconds, the camera and gradient colors are expected to equal the current
		// theme's to two decimals.
		Play("wait 3");
		var themes = ThemeManager.Instance;
		Assert.Equal(themes.currenTheme.cameraColor.b, themes.camera.backgroundColor.b, 2);
		Assert.Equal(themes.currenTheme.gradientColor.g, themes.renderer.color.g, 2);

		// The first Leaderboard click signs in, so the relaunch that follows is expected to sign
		// in again by itself.
		Play("click Leaderboard");
		Assert.Contains("Sign-in: signed in again", Launch());
	}

	[Fact]
	public void Job12_TheAchievementsScreenShowsProgressAndSelectsUnlockedSkins()
	{
		Launch();
		// 750 passes the 600 that score_achievement_01 needs but not the 900 of
		// score_achievement_02, so the goal reads 750/900 and only the first skin is unlocked.
		SandboxAchievements.Instance.IncreaseAchievementProgress(750);
		Play("wait 3", "click Achievements", "wait 0.5");

		// Opening the achievements screen is expected to clear the new-skin flag.
		Assert.Equal(0, PlayerPrefs.GetInt("newSkinAvailable"));
		Assert.StartsWith("== Achievements ==", Screen());
		Assert.Contains("  ProgressBar: 15 %", Screen());
		Assert.Contains("  Goal score_achievement_02: 750/900", Screen());
		Assert.Contains("Default [Selected], score_achievement_01 [Unlocked], score_achievement_02 [Locked], score_achievement_03 [Locked], Buy score_achievement_03", Screen());

		// The click on the locked skin changes nothing, so the selection moves only with the
		// second click.
		Play("click score_achievement_02", "click score_achievement_01");
		Assert.Equal("score_achievement_01", PlayerPrefs.GetString("CURRENT_SKIN"));
		Assert.Contains("Default [Unlocked], score_achievement_01 [Selected]", Screen());
		Assert.Contains("  box at 0.5 skin score_achievement_01", Screen());

		Play("click Cancel", "wait 0.5");
		Assert.StartsWith("== Menu ==", Screen());
	}

	[Fact]
	public void Job13_AnUnlockShowsATooltipAndTheNewSkinDotAndDressesLaterBoxes()
	{
		Launch();
		// 599 is one short of score_achievement_01's 600, so the points from this run unlock it
		// and raise the tooltip, which is gone two seconds later.
		SandboxAchievements.Instance.IncreaseAchievementProgress(599);
		StartRun();
		Climb(4);
		Play("wait 4");
		Assert.Contains("overlays: Tooltip(Clone)", Screen());
		Play("wait 2");
		Assert.Contains("overlays: \n", Screen().Replace("\r", ""));

		Play("click Cancel", "wait 1");
		Assert.Contains("overlays: NewSkinDot", Screen());
		StartRun();
		Climb(12);
		// The base box is left out, and each other box is read by its one active skin.
		var skins = Object.FindObjectsOfType<PlayerBox>().Where(o => o != PlayerController.Instance.currentBasePlayer)
			.Select(o => o.skins.Single(s => s.skin.gameObject.activeSelf).skinID).ToList();
		Assert.Contains("score_achievement_01", skins);
		Assert.All(skins, o => Assert.Contains(o, new[] { "Default", "score_achievement_01" }));
	}

	[Fact]
	public void Job14_ABuyButtonUnlocksTheSkinOnlyWhenTheStoreIsPaid()
	{
		Launch();
		Play("click Achievements", "wait 0.5");
		// Without MarkPaid the store declines, and the screen keeps the skin locked with no
		// waiting overlay left behind.
		string printed = Play("click Buy score_achievement_03");
		Assert.Contains("Store: score_achievement_03 declined", printed);
		Assert.DoesNotContain("WaitingScreen", Screen());
		Assert.Contains("score_achievement_03 [Locked], Buy score_achievement_03", Screen());

		UnityPurchasing.MarkPaid("score_achievement_03");
		Play("click Buy score_achievement_03");
		Assert.Equal(1, PlayerPrefs.GetInt("score_achievement_03"));
		Assert.Contains("score_achievement_03 [Unlocked], score_achievement_04", Screen());
		Assert.DoesNotContain("WaitingScreen", Screen());

		Play("click score_achievement_03", "click Cancel", "wait 0.5");
		StartRun();
		Climb(12);
		// With score_achievement_03 selected, the spare boxes of the new run wear it and none
		// wears Default.
		Assert.Contains("skin score_achievement_03 spare", Screen());
		Assert.DoesNotContain("skin Default", Screen());
	}

	[Fact]
	public void Job15_TheShopRemovesAdsOnlyWhenTheStoreIsPaid()
	{
		Launch();
		Play("click Shop");
		Assert.Contains("overlays: ShopPopup", Screen());
		Play("click Close");
		Assert.DoesNotContain("ShopPopup", Screen());

		// A declined purchase leaves the popup open, while Restore closes it without granting the
		// pro state.
		Assert.Contains("Store: upz_remove_ads declined", Play("click Shop", "click Purchase"));
		Assert.Contains("overlays: ShopPopup\n", Screen().Replace("\r", ""));
		Assert.Contains("Store: purchases restored", Play("click Restore"));
		Assert.DoesNotContain("ShopPopup", Screen());
		Assert.False(SandboxLibrarySettings.IS_PRO);

		UnityPurchasing.MarkPaid(SandboxLibrarySettings.IAP_REMOVE_ADS_ID);
		string printed = Play("click Shop", "click Purchase");
		Assert.True(SandboxLibrarySettings.IS_PRO);
		Assert.Equal(1, PlayerPrefs.GetInt("IS_PRO"));
		Assert.Contains("AdMob: banner hidden", printed);
		Assert.DoesNotContain("Shop", Screen());

		// These counts make the next Cancel show an interstitial for a non-pro player, so the
		// absent "Ads:" line shows that pro suppresses it.
		PlayerPrefs.SetInt("AdManager_totalRuns", 7);
		PlayerPrefs.SetInt("AdManager_localRuns", 3);
		StartRun();
		Assert.DoesNotContain("Ads:", Play("click Pause", "wait 0.5", "click Cancel"));
		Assert.DoesNotContain("AdMob: banner", Launch());
	}

	[Fact]
	public void Job16_MuteTogglesTheSoundAndTheIconForTheNextLaunch()
	{
		Launch();
		Play("click Mute");
		Assert.Contains("Mute [SoundOff]", Screen());
		Assert.True(AudioListener.pause);
		// While muted, the tap sound prints nothing.
		Assert.DoesNotContain("Sound:", Play("click Shop"));

		// The relaunch reads the saved mute state, so the icon still shows SoundOff.
		Launch();
		Assert.Contains("Mute [SoundOff]", Screen());
		Play("click Mute");
		Assert.Contains("Mute [SoundOn]", Screen());
		Assert.Contains("Sound: Tap", Play("click Shop"));
	}

	[Fact]
	public void Job17_TheLeaderboardOpensOnlyWhenSignedIn()
	{
		Launch();
		// The first click only signs in, and the leaderboard opens on the next click.
		string printed = Play("click Leaderboard");
		Assert.Contains("Sign-in: signed in", printed);
		Assert.DoesNotContain("Leaderboard:", printed);

		Assert.Contains("Leaderboard: best score", Play("click Leaderboard"));
	}

	[Fact]
	public void Job18_EachButtonPlaysTheTapSoundAndALightHaptic()
	{
		Launch();
		// The tap sound is expected before the haptic, on consecutive lines.
		Assert.Contains("Sound: Tap\nHaptic: impact Light", Play("click Shop").Replace("\r", ""));
	}

	[Fact]
	public void Job19_EachJumpOfABellSkinShowsItsNextMaterial()
	{
		Launch();
		// Exactly 600 is enough to unlock score_achievement_01.
		SandboxAchievements.Instance.IncreaseAchievementProgress(600);
		Play("click Achievements", "wait 0.5", "click score_achievement_01", "click Cancel", "wait 0.5");
		StartRun();
		Assert.Contains("skin score_achievement_01 (Bell0)", Screen());

		// One jump moves the bell to Bell1, and two more bring it back to Bell0.
		Play("tap 300 300");
		Assert.Contains("skin score_achievement_01 (Bell1)", Screen());
		Play("tap 800 300", "tap 300 300");
		Assert.Contains("skin score_achievement_01 (Bell0)", Screen());
	}
}
