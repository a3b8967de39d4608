/*
 * Plays whole runs through scripted taps and waits, then reads the screen dump, the physics state
 * of the boxes and the prefs. Climb alternates left and right taps so the stack rises straight.
 * Loops capped at 40 taps or 300 short waits climb or idle just until the state under test
 * appears, which keeps each test bounded. Later steps depend on earlier ones in the same run, so
 * the order of calls inside each test matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 2 to 11: a run from Start to the menu again.
/// </summary>
public class RunTests : GameTest
{
	[Fact]
	public void Job02_StartShowsTheTutorialThenTheRunWithTheFirstJump()
	{
		Launch();
		// One second after Start the tutorial shows an empty screen, and the first jump comes
		// between 1.9 and 2.1 seconds.
		Play("click Start", "wait 1");
		Assert.StartsWith("== Empty ==", Screen());
		Assert.DoesNotContain("Sound: Jump", Play("wait 0.9"));

		string printed = Play("wait 0.2");
		Assert.Contains("Sound: Jump", printed);
		Play("wait 0.3");
		Assert.StartsWith("== InGame ==", Screen());
		Assert.Contains("  Score: 0", Screen());
		Assert.True(PlayerController.Instance.playerBoxes.Single().transform.position.y > 1);
	}

	[Fact]
	public void Job03_OnlyTouchesInTheLowerTwoThirdsOfARunJump()
	{
		Launch();
		// Before Start, a tap does nothing.
		Assert.DoesNotContain("Sound: Jump", Play("tap 300 300"));
		StartRun();
		var box = PlayerController.Instance.playerBoxes.Single();

		// A tap at height 1500 is outside the lower area that jumps.
		Assert.DoesNotContain("Sound: Jump", Play("tap 300 1500"));
		string printed = Play("tap 300 300");
		Assert.Contains("Sound: Tap\nSound: Jump\nHaptic: selection", printed.Replace("\r", ""));
		// A left tap pushes the box left and a right tap pushes it right.
		Assert.True(box.rigid.velocity.x < 0);
		Play("tap 800 300");
		Assert.True(box.rigid.velocity.x > 0);

		Play("click Pause", "wait 0.5");
		// While paused, taps do not jump.
		Assert.DoesNotContain("Sound: Jump", Play("tap 300 300"));
	}

	[Fact]
	public void Job04_PassingTheGoalRaisesTheLevelAndTheBonus()
	{
		Launch();
		StartRun();
		Climb(6);
		Assert.Contains("  LevelCurrent: 1", Screen());
		// The bar fill tracks the top height as a share of the goal of 100, allowing 0.05 of lag.
		Assert.InRange(GameManager.Instance.gameUi.lvlBar.fillAmount, PlayerController.maxY / 100 - 0.05f, PlayerController.maxY / 100);

		// Single taps, up to 40, until the top passes 101 and crosses the first goal.
		for (int i = 0; i < 40 && PlayerController.maxY < 101; i++)
			Climb(1);
		Assert.Contains("  LevelCurrent: 2", Screen());
		Assert.Contains("  LevelNext: 3", Screen());
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal(10, GameManager.Instance.BonusScore);
	}

	[Fact]
	public void Job05_ObstaclesDecoAndTheKillZoneFollowTheClimb()
	{
		Launch();
		StartRun();
		Assert.False(Object.FindObjectOfType<Platform>().killzone.activeSelf);
		// Two taps are enough to turn the kill zone on and raise the platform above 5.
		Climb(2);

		// Obstacles above ground sit 15 apart starting at 15, each with exactly one active skin.
		var obstacles = Object.FindObjectsOfType<ObstacleObject>().Select(o => o.transform.position.y).Where(o => o > 0).OrderBy(o => o);
		Assert.Equal(Enumerable.Range(1, obstacles.Count()).Select(o => o * 15f), obstacles);
		Assert.All(Object.FindObjectsOfType<ObstacleObject>().Where(o => o.transform.position.y > 0),
			o => Assert.Single(o.obstacles, p => p.skin.activeSelf));
		Assert.Contains(Object.FindObjectsOfType<DecoObject>(), o => o.transform.position.y == 10 && o.back.Any(b => b.activeSelf));
		Assert.True(Object.FindObjectOfType<Platform>().killzone.activeSelf);
		Assert.True(Object.FindObjectOfType<Platform>().transform.position.y > 5);
	}

	[Fact]
	public void Job06_SpareBoxesJoinWhenTheTopPassesThem()
	{
		Launch();
		StartRun();
		PlayerBox spare = null;
		for (int i = 0; i < 40 && spare == null; i++)
		{
			Climb(1);
			// A spare box is one not yet activated, and it sits above the current top until
			// reached.
			spare = Object.FindObjectsOfType<PlayerBox>().FirstOrDefault(o => !o.isActivated);
		}
		float height = spare.transform.position.y;
		Assert.True(height > PlayerController.maxY);
		Assert.DoesNotContain(spare, PlayerController.Instance.playerBoxes);

		// Climb until the top is 7 past the spare's height, by which time it has joined and been
		// carried upward.
		for (int i = 0; i < 40 && PlayerController.maxY < height + 7; i++)
			Climb(1);
		Assert.True(spare.isActivated);
		Assert.Contains(spare, PlayerController.Instance.playerBoxes);
		Assert.True(spare.transform.position.y > height);
	}

	[Fact]
	public void Job07_EachBoxThroughAnObstacleScoresAPoint()
	{
		Launch();
		StartRun();
		// The first tap reaches no obstacle, so the score stays 0 until the second.
		Climb(1);
		Assert.Equal(0, GameManager.Instance.score);
		Climb(1);

		Assert.True(GameManager.Instance.score > 0);
		Assert.Contains("  Score: " + GameManager.Instance.score + "\n", Screen().Replace("\r", ""));
	}

	[Fact]
	public void Job08_ABoxInTheKillZoneIsLostWithItsAnimationAndEffect()
	{
		Launch();
		StartRun();
		// Climb until the stack has three boxes, so one can be lost without ending the run.
		for (int i = 0; i < 40 && PlayerController.Instance.playerBoxes.Count < 3; i++)
			Climb(1);
		Assert.Equal(3, PlayerController.Instance.playerBoxes.Count);
		var boxes = PlayerController.Instance.playerBoxes.ToList();

		string printed = "";
		// Idle in 16 ms steps, at most 300 of them, until a box falls into the kill zone.
		for (int i = 0; i < 300 && PlayerController.Instance.playerBoxes.Count == boxes.Count; i++)
			printed += Play("wait 0.016");
		Assert.NotEmpty(PlayerController.Instance.playerBoxes);
		var lost = boxes.First(o => !PlayerController.Instance.playerBoxes.Contains(o));
		Assert.Contains("Sound: Hit", printed);
		Assert.False(lost.collider.enabled);

		// After the next jump the lost box is destroyed and its effect is left in the scene, while
		// time still runs.
		Play("tap 300 300", "wait 0.6");
		Assert.True(lost == null);
		Assert.Contains(Object.FindObjectsOfType<Transform>(), o => o.name == "DestroyFx(Clone)");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job09_LosingTheLastBoxEndsTheRunAndRecordsTheTotal()
	{
		Launch();
		// Signing in first lets the end of the run submit the total to the leaderboard.
		Play("click Leaderboard");
		StartRun();
		Climb(8);

		// With no taps for four seconds, every box is lost and time stops.
		string printed = Play("wait 4");
		Assert.Empty(PlayerController.Instance.playerBoxes);
		Assert.Equal(0, Time.timeScale);
		// The total is the score plus the level bonus, and it is saved as the high score and added
		// to achievement progress.
		int total = GameManager.Instance.score + GameManager.Instance.BonusScore;
		Assert.True(total > 0);
		Assert.StartsWith("== GameOver ==", Screen());
		Assert.Contains("  Score: " + GameManager.Instance.score, Screen());
		Assert.Contains("  Total: " + total, Screen());
		Assert.Equal(total, PlayerPrefs.GetInt("highScore"));
		Assert.Equal(total, SandboxAchievements.Instance.GetCollectedValue());
		Assert.Contains("Leaderboard: score " + total + " submitted", printed);
	}

	[Fact]
	public void Job10_PauseStopsTimeAndResumeOrRGoesBack()
	{
		Launch();
		StartRun();
		Play("click Pause", "wait 0.5");
		Assert.StartsWith("== Pause ==", Screen());
		Assert.Equal(0, Time.timeScale);

		Play("click Resume", "wait 0.5");
		Assert.StartsWith("== InGame ==", Screen());
		Assert.Equal(1, Time.timeScale);

		// The R key resumes the run as Resume does.
		Play("click Pause", "wait 0.5", "key R", "wait 0.5");
		Assert.StartsWith("== InGame ==", Screen());
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job11_CancelClearsTheRunAndBringsBackTheMenu()
	{
		PlayerPrefs.Open(prefsFile);
		// Seven past runs make this Cancel the eighth counted run, which is when an interstitial
		// first shows under the ad spacing rule.
		PlayerPrefs.SetInt("AdManager_totalRuns", 7);
		PlayerPrefs.SetInt("AdManager_localRuns", 3);
		Launch();
		var theme = ThemeManager.Instance.currenTheme;
		StartRun();
		Climb(10);

		string printed = Play("click Pause", "wait 0.5", "click Cancel");
		Assert.Contains("Ads: interstitial shown", printed);
		Assert.Equal(8, PlayerPrefs.GetInt("AdManager_totalRuns"));
		// Cancel picks a new theme and resets the top height.
		Assert.NotSame(theme, ThemeManager.Instance.currenTheme);
		Assert.Equal(0, PlayerController.maxY);
		// A tenth of a second later the run is cleared: the boxes are gone, the obstacles are
		// parked at -200, the backgrounds are hidden and the kill zone is off.
		Play("wait 0.1");
		Assert.Empty(Object.FindObjectsOfType<PlayerBox>());
		Assert.All(Object.FindObjectsOfType<ObstacleObject>(), o => Assert.Equal(-200, o.transform.position.y));
		Assert.DoesNotContain(Object.FindObjectsOfType<DecoObject>(), o => o.back.Any(b => b.activeSelf));
		Assert.False(Object.FindObjectOfType<Platform>().killzone.activeSelf);

		// Half a second more brings back the menu with a Default box.
		Play("wait 0.5");
		Assert.StartsWith("== Menu ==", Screen());
		Assert.Contains("  box at 0.5 skin Default\n", Screen().Replace("\r", ""));
	}
}
