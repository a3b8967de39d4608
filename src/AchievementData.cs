/*
 * Serializable achievement record holding its id, name, unlocked flag and required value.
 */
using UnityEngine;

[System.Serializable]
public class AchievementData
{
    public string achievementId;
    public string achievementName;
    public bool isUnlocked;
    public int requiredValue;
}
