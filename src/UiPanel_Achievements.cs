/*
 * Fills one progress bar across all achievements and re-initialises every skin button. It listens
 * for skin changes only between Show and OnHided, so selecting a skin reruns Refresh. Each
 * completed achievement adds an equal share of the bar, and the current locked achievement adds
 * part of one share.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
/// <summary>
/// Show achievement progress
/// </summary>

public class UiPanel_Achievements : MUI.MView<UiPanelType>
{
	public override UiPanelType Type
	{
		get
		{
			return UiPanelType.Achievements;
		}
	}

	public UiManager uiManager;
	public Image mainBar;
	public List<UiSkinButton> skinButtons = new List<UiSkinButton>();

	public override void Show()
	{
		SkinManager.Instance.onSkinChanged += Refresh;
		base.Show();
		Refresh();
	}

	public void Refresh()
	{
		//Refresh achievement progress
		float progressValue = 0;

		//Update progress
		int achievementCount = SandboxLibrarySettings.achievementData.Count;
		float stepProgress = 1.0f / achievementCount;

		//Get number of complete achievements
		var completedAchievementList = SandboxAchievements.Instance.GetSortedListOfCompletedAchievements();
		int completedCount = completedAchievementList.Count;

		AchievementData currentAchievement = SandboxAchievements.Instance.GetCurrentAchievement();

		progressValue = completedCount * stepProgress;



		if (currentAchievement != null && !currentAchievement.isUnlocked)
		{
			int completeAchievementValue = 0;
			if (completedCount > 0)
			{
				// The last entry of the sorted completed list sets the threshold that the current
				// goal counts up from.
				completeAchievementValue = completedAchievementList[completedAchievementList.Count - 1].requiredValue;
			}

			int achievementValue = currentAchievement.requiredValue;

			//count progress of current not unlocked achievement
			//take value of collected metrics instead of achievement required value if minimal
			int collectedValue = SandboxAchievements.Instance.GetCollectedValue();

			// Progress is measured from the last completed threshold. With 4 achievements (step
			// 0.25), one done at 10, the current needing 30 and 20 collected, this gives 10/20 =
			// 50% and adds 0.125, for a fill of 0.375.
			int endValue = achievementValue - completeAchievementValue;
			int deltaProgress = collectedValue - completeAchievementValue;
			var deltaProgressPercent = deltaProgress * 100.0f / endValue;

			progressValue += deltaProgressPercent * stepProgress / 100;
		}

		mainBar.fillAmount = progressValue;

		skinButtons.ForEach(o => o.Init());
	}

	public void OnButtonCancel()
	{
		uiManager.SwitchPanel(UiPanelType.Menu);
	}

	public override void OnHided()
	{
		SkinManager.Instance.onSkinChanged -= Refresh;
		base.OnHided();
	}
}
