/*
 * Links achievements with purchases and UI. Buying an achievement shows a waiting screen until
 * IapManager reports success or failure, and success also refreshes the achievements panel. Each
 * unlock flags a new skin in PlayerPrefs and spawns a tooltip. UpdateScoreAchievement forwards a
 * finished run's total score as achievement progress.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class SanboxAchievementController : MSingleton<SanboxAchievementController>
{
    public GameObject tooltip;
    public Transform tooltipContainer;
    public GameObject waitingScreen;
    public UiPanel_Achievements achievementsPanel;
    public override void Awake()
    {
        base.Awake();
        IapManager.Instance.onPurchased += OnPurchased;
        IapManager.Instance.onPurchaseFailed += OnPurchaseFailed;
    }
    private void Start()
    {

        SandboxAchievements.Instance.onAchievementUnlocked += OnAchievementDone;

    }

    public void UnlockAchievementViaIAP(string iapID)
    {
        waitingScreen.SetActive(true);
        IapManager.Instance.BuyProductByID(iapID);
    }

    /// <summary>
    /// Any successful purchase, not only an achievement purchase, hides the waiting screen and
    /// refreshes the panel.
    /// </summary>
    void OnPurchased(string itemID)
    {

        waitingScreen.SetActive(false);
        achievementsPanel.Refresh();
    }
    void OnPurchaseFailed(string itemID)
    {
        waitingScreen.SetActive(false);
    }

    private void OnDestroy()
    {
        SandboxAchievements.Instance.onAchievementUnlocked -= OnAchievementDone;
        IapManager.Instance.onPurchased -= OnPurchased;
        IapManager.Instance.onPurchaseFailed -= OnPurchaseFailed;
    }
    void OnAchievementDone(AchievementData achievement)
    {
        PlayerPrefs.SetInt("newSkinAvailable", 1);
        Instantiate(tooltip, tooltipContainer, false);
    }

    public void UpdateScoreAchievement(int scoreToAdd)
    {
        SandboxAchievements.Instance.IncreaseAchievementProgress(scoreToAdd);
    }
}
