/*
 * Calls the achievements, store, score trigger and singleton classes directly after a launch,
 * subscribing to their events where they report a result that way. Each test checks counts, prefs
 * and events across repeated, paid and unpaid calls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MissingClassesTests : GameTest
{
	[Fact]
	public void AchievementsUnlockOnceAndTheirProgressSurvivesARelaunch()
	{
		Launch();
		var unlocked = new List<string>();
		SandboxAchievements.Instance.onAchievementUnlocked += o => unlocked.Add(o.achievementId);

		// 500 is short of the first goal of 600, so nothing unlocks yet.
		SandboxAchievements.Instance.IncreaseAchievementProgress(500);
		Assert.Empty(unlocked);
		Assert.Equal("score_achievement_01", SandboxAchievements.Instance.GetCurrentAchievement().achievementId);
		Assert.Equal(500, SandboxAchievements.Instance.GetCollectedValue());

		SandboxAchievements.Instance.IncreaseAchievementProgress(500);
		// The total of 1100 crosses both 600 and 900, so both unlock in order and each is reported
		// once.
		SandboxAchievements.Instance.IncreaseAchievementProgress(100);
		Assert.Equal(new[] { "score_achievement_01", "score_achievement_02" }, unlocked);
		Assert.Equal(1100, SandboxAchievements.Instance.GetCollectedValue());

		// After the relaunch, the completed goals come back sorted by required value, and Default
		// is no achievement at all.
		Launch();
		Assert.Equal(new[] { 600, 900 }, SandboxAchievements.Instance.GetSortedListOfCompletedAchievements().Select(o => o.requiredValue));
		Assert.Equal("score_achievement_03", SandboxAchievements.Instance.GetCurrentAchievement().achievementId);
		Assert.Null(SandboxAchievements.Instance.GetAchievement("Default"));

		// Past every goal there is no current achievement, while the collected value keeps
		// counting.
		SandboxAchievements.Instance.IncreaseAchievementProgress(200000);
		Assert.Null(SandboxAchievements.Instance.GetCurrentAchievement());
		Assert.Equal(201100, SandboxAchievements.Instance.GetCollectedValue());
	}

	[Fact]
	public void TheStoreRefusesUnpaidPurchasesAndRecordsPaidOnes()
	{
		Launch();
		var purchased = new List<string>();
		var failed = new List<string>();
		IapManager.Instance.onPurchased += purchased.Add;
		IapManager.Instance.onPurchaseFailed += failed.Add;

		IapManager.Instance.BuyProductByID("score_achievement_03");
		// An unknown ID fails the same way as an unpaid one.
		IapManager.Instance.BuyProductByID("no_such_product");
		Assert.Equal(new[] { "score_achievement_03", "no_such_product" }, failed);
		Assert.Equal(0, PlayerPrefs.GetInt("score_achievement_03"));

		UnityPurchasing.MarkPaid("score_achievement_03");
		IapManager.Instance.BuyProductByID("score_achievement_03");
		Assert.Equal(new[] { "score_achievement_03" }, purchased);
		Assert.Equal(1, PlayerPrefs.GetInt("score_achievement_03"));

		bool? restored = null;
		// Restoring reports success through the callback and raises onPurchased again for the paid
		// product.
		IapManager.Instance.RestorePurchases(o => restored = o);
		Assert.True(restored);
		Assert.Equal(new[] { "score_achievement_03", "score_achievement_03" }, purchased);
	}

	[Fact]
	public void AScoreTriggerCountsEachBoxOnceUntilReset()
	{
		Launch();
		var trigger = Object.FindObjectOfType<ScoreTrigger>();
		var box = Object.FindObjectOfType<PlayerBox>();

		trigger.OnBoxTriggered(box);
		// A second trigger by the same box adds no point until Reset.
		trigger.OnBoxTriggered(box);
		Assert.Equal(1, GameManager.Instance.score);

		trigger.Reset();
		trigger.OnBoxTriggered(box);
		Assert.Equal(2, GameManager.Instance.score);
	}

	[Fact]
	public void ASingletonKeepsItsFirstInstance()
	{
		Launch();
		var first = GameManager.Instance;
		var duplicate = new GameObject("Duplicate").AddComponent<GameManager>();
		// One tick is enough for the duplicate to be removed, and Unity's == makes a destroyed
		// object compare equal to null, hence the check against null.
		Host.Tick();

		Assert.True(duplicate == null);
		Assert.Same(first, GameManager.Instance);
		Assert.Same(Object.FindObjectOfType<IapManager>(), IapManager.Instance);
	}
}
