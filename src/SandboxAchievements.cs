using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the progress of SandboxLibrarySettings.achievementData in PlayerPrefs and unlocks each
/// achievement when its progress reaches the required value.
/// </summary>
public class SandboxAchievements : MSingleton<SandboxAchievements>
{
	const string SAVE_KEY = "SandboxAchievements";

	public Action<AchievementData> onAchievementUnlocked;

	AchievementSave _save = new AchievementSave();

	public override void Awake()
	{
		base.Awake();
		_save = JsonUtility.FromJson<AchievementSave>(PlayerPrefs.GetString(SAVE_KEY, JsonUtility.ToJson(_save)));

		foreach (var achievement in SandboxLibrarySettings.achievementData)
		{
			achievement.isUnlocked = GetEntry(achievement).currentValue >= achievement.requiredValue;
		}
	}

	AchievementSave.AchievementSaveEntry GetEntry(AchievementData achievement)
	{
		var entry = _save.savedAchievements.SingleOrDefault(o => o.achievementId == achievement.achievementId);
		if (entry == null)
		{
			entry = new AchievementSave.AchievementSaveEntry(achievement.achievementId, 0);
			_save.savedAchievements.Add(entry);
		}
		return entry;
	}

	/// <summary>
	/// Adds the value to every achievement; each one that reaches its required value unlocks and
	/// is announced once.
	/// </summary>
	public void IncreaseAchievementProgress(int value)
	{
		foreach (var achievement in SandboxLibrarySettings.achievementData)
		{
			var entry = GetEntry(achievement);
			entry.currentValue += value;

			if (!achievement.isUnlocked && entry.currentValue >= achievement.requiredValue)
			{
				achievement.isUnlocked = true;
				onAchievementUnlocked?.Invoke(achievement);
			}
		}

		PlayerPrefs.SetString(SAVE_KEY, JsonUtility.ToJson(_save));
	}

	public List<AchievementData> GetSortedListOfCompletedAchievements()
	{
		return SandboxLibrarySettings.achievementData.Where(o => o.isUnlocked).OrderBy(o => o.requiredValue).ToList();
	}

	/// <summary>
	/// The first locked achievement by required value, or null when all are unlocked.
	/// </summary>
	public AchievementData GetCurrentAchievement()
	{
		return SandboxLibrarySettings.achievementData.OrderBy(o => o.requiredValue).FirstOrDefault(o => !o.isUnlocked);
	}

	/// <summary>
	/// The current achievement's progress, or the last one's when all are unlocked.
	/// </summary>
	public int GetCollectedValue()
	{
		var achievement = GetCurrentAchievement() ?? SandboxLibrarySettings.achievementData.OrderBy(o => o.requiredValue).Last();
		return GetEntry(achievement).currentValue;
	}

	/// <summary>
	/// Null for an id with no achievement, such as "Default".
	/// </summary>
	public AchievementData GetAchievement(string id)
	{
		return SandboxLibrarySettings.achievementData.SingleOrDefault(o => o.achievementId == id);
	}
}
