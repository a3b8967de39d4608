/*
 * Serializable save container that pairs each achievement id with its current progress value, kept
 * in a list that Unity serialization can store.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AchievementSave
{
    [System.Serializable]
    public class AchievementSaveEntry
    {
        public string achievementId;
        public int currentValue;

        public AchievementSaveEntry(string achievementId, int currentValue)
        {
            this.achievementId = achievementId;
            this.currentValue = currentValue;
        }
    }

    public List<AchievementSaveEntry> savedAchievements = new List<AchievementSaveEntry>();

}
