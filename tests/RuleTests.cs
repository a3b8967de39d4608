/*
 * Calls game rules directly after a launch and checks bar fills, ad spacing, skin unlocks, sound
 * sequences and a popup guard by their values and printed lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on and no job test takes.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void TheLevelBarFillsTowardTheGoalAndEachLevelRaisesItBy100()
	{
		Launch();
		var game = GameManager.Instance;
		// The first goal is 100, so a top of 75 fills 0.75 of the bar.
		game.UpdateTopPosition(75);
		Assert.Equal(0.75f, game.gameUi.lvlBar.fillAmount, 3);

		// Passing 100 moves to level 2, empties the bar and adds a bonus of 10.
		game.UpdateTopPosition(101);
		Assert.Equal(2, game.currentLevel);
		Assert.Equal(0, game.gameUi.lvlBar.fillAmount);
		Assert.Equal(10, game.BonusScore);

		// Level 2 spans 100 to 200, so a top of 150 fills half the bar.
		game.UpdateTopPosition(150);
		Assert.Equal(0.5f, game.gameUi.lvlBar.fillAmount, 3);
	}

	[Fact]
	public void InterstitialsComeEveryFourthRunAfterTheFreeRunsAndProRunsStillCount()
	{
		Launch();
		// Of twelve calls from a fresh launch, only the 8th and 12th show an interstitial.
		var ads = Enumerable.Range(1, 12).Where(o => Call(AdManager.Instance.ShowAd).Contains("Ads: interstitial shown"));
		Assert.Equal(new[] { 8, 12 }, ads);

		SandboxLibrarySettings.IS_PRO = true;
		AdManager.Instance.ShowAd();
		// A pro call shows nothing but still counts the run, so the total reaches 13.
		Assert.Equal(13, PlayerPrefs.GetInt("AdManager_totalRuns"));
	}

	[Fact]
	public void TheAchievementsBarAddsTheShareOfTheCurrentAchievement()
	{
		Launch();
		var panel = SanboxAchievementController.Instance.achievementsPanel;
		SandboxAchievements.Instance.IncreaseAchievementProgress(300);
		panel.Refresh();
		// 300 points give a 5 percent bar, and once every goal is done the bar is full.
		Assert.Equal(0.05f, panel.mainBar.fillAmount, 3);

		SandboxAchievements.Instance.IncreaseAchievementProgress(200000);
		panel.Refresh();
		Assert.Equal(1, panel.mainBar.fillAmount, 3);
	}

	[Fact]
	public void ASkinButtonIsUnlockedByItsAchievementOrASavedPurchaseAndALockedOneSelectsNothing()
	{
		PlayerPrefs.Open(prefsFile);
		// A saved purchase flag unlocks score_achievement_05 without its goal being shown.
		PlayerPrefs.SetInt("score_achievement_05", 1);
		Launch();
		Play("click Achievements", "wait 0.5");
		Assert.Contains("score_achievement_05 [Unlocked], score_achievement_06 [Locked], score_achievement_07 [Locked], Buy score_achievement_07", Screen());
		Assert.DoesNotContain("Goal score_achievement_05", Screen());

		Assert.Contains("Error: Locked!", Play("click score_achievement_06"));
		Play("click score_achievement_05");
		Assert.Equal("score_achievement_05", SkinManager.CURRENT_SKIN);
	}

	[Fact]
	public void ASequenceWrapsToItsFirstClip()
	{
		Launch();
		string printed = "";
		for (int i = 0; i < 4; i++)
		{
			SoundManager.Instance.PlaySfxSeqence(E_SFX_Seqence.Run);
			// Each wait gives the clip time to print before the next call.
			printed += Play("wait 0.1");
		}
		Assert.Equal("Sound: Run1\nSound: Run2\nSound: Run3\nSound: Run1\n", printed.Replace("\r", ""));
	}

	[Fact]
	public void APopupWithoutAContainerIsNotCreated()
	{
		Launch();
		PopupManager.Instance.popupContainer = null;
		string printed = Call(() => PopupManager.Instance.CreatePopup(PopupType.GameOver, new SimplePopupData("A", "B", "C", "D")));
		Assert.Contains("Error: Can't find popup container!", printed);
		Play("wait 0.5");
		Assert.Null(Object.FindObjectOfType<SimplePopup>());
	}
}
