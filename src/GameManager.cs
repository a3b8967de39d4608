/*
 * Central game-state singleton that loads the saved high score and level, then starts, pauses,
 * resumes, cancels and ends runs. Each change is broadcast through static Action events that other
 * managers subscribe to. StartGame shows the tutorial and resets level-up tracking at once, while
 * the score reset and onGameStarted fire two seconds later. UpdateTopPosition turns the player's
 * height into a level-up every 100 units, and each level reached in a run adds 10 bonus points.
 * GameOver folds that bonus into the total used for the high score, achievement progress and score
 * reporting, then freezes time.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MSingleton<GameManager>
{
    public static Action onGameStarted = null;
    public static Action onGamePaused;
    public static Action onGameResumed;
    public static Action onGameCanceled;
    public static Action onGameOver;
    public static Action<int> onScoreChanged;


    public UiManager ui;
    public Animator tutorialAnim;


    public int score = 0;
    public int completedLevelsInGame = 0;
    int _scoreBonusPerUnlockedLevel = 10;
    /// <summary>
    /// Example: three levels completed in this run give 3 * 10 = 30 bonus points.
    /// </summary>
    public int BonusScore
    {
        get
        {
            return completedLevelsInGame * _scoreBonusPerUnlockedLevel;
        }
    }
    public int TotalScore
    {
        get
        {
            return BonusScore + score;
        }
    }

    public int highScore;

    public int currentLevel = 1;
    /// <summary>
    /// Static so other components, such as PlayerBox when it picks a skin, can check whether a run
    /// is in progress without holding a reference.
    /// </summary>
    public static bool IS_IN_GAME = false;
    int _currentGoalToReach = 100;
    int _levelUpEvery = 100;


    public UiPanel_InGame gameUi;
    public override void Awake()
    {
        if (PlayerPrefs.GetInt("IS_PRO", 0) == 1)
        {
            UnlockProVersion();
        }

        Application.targetFrameRate = 60;
        highScore = PlayerPrefs.GetInt("highScore", 0);
        currentLevel = PlayerPrefs.GetInt("currentLevel", 1);
        base.Awake();
    }
    private void Start()
    {
        IapManager.Instance.onPurchased += OnPurchased;
    }
    public void AddScore(int value)
    {
        score += value;
        onScoreChanged?.Invoke(score);
    }

    public void StartGame()
    {
        // StartGameDelayed runs two seconds later through Invoke, so the score keeps its previous
        // value until then.
        Invoke("StartGameDelayed",2);
        ui.SwitchPanel(UiPanelType.Empty);
        tutorialAnim.Play("Show");


        _currentGoalToReach = _levelUpEvery;
        completedLevelsInGame = 0;
        IS_IN_GAME = true;
        gameUi.ResetLvlUpPanel();

    }
    void StartGameDelayed()
    {
        completedLevelsInGame = 0;
        score = 0;
        onScoreChanged?.Invoke(score);
        onGameStarted?.Invoke();

    }
    public void PauseGame()
    {
        onGamePaused?.Invoke();
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        onGameResumed?.Invoke();
        Time.timeScale = 1;
    }

    public void CancelGame()
    {
        IS_IN_GAME = false;
        score = 0;
        onScoreChanged?.Invoke(score);
        onGameCanceled?.Invoke();
        // Time scale is restored here because GameOver leaves it at 0.
        Time.timeScale = 1;
        AdManager.Instance.ShowAd();
        ThemeManager.Instance.SetNewTheme();

    }

    public void GameOver()
    {
        int totalScore = score + BonusScore;
        if (totalScore > highScore)
        {
            highScore = totalScore;
            PlayerPrefs.SetInt("highScore", highScore);
        }

        if (MTools.TapticManager.IsSupported())
            MTools.TapticManager.Notification(MTools.NotificationFeedback.Error);

        onGameOver?.Invoke();

        SanboxAchievementController.Instance.UpdateScoreAchievement(totalScore);
        SocialManager.Instance.ReportScore(totalScore);
        Time.timeScale = 0;
    }

    public void UpdateTopPosition(float topY)
    {
        // Example with goal 100: topY 60 leaves 40 remaining, so progress is (100 - 40) / 100 =
        // 0.6, while topY 101 levels up and moves the goal to 200.
        if (topY > _currentGoalToReach)
        {
            // currentLevel is saved across sessions, while completedLevelsInGame counts only this
            // run's level-ups for the bonus.
            currentLevel++;
            PlayerPrefs.SetInt("currentLevel", currentLevel);
            gameUi.ResetLvlUpPanel();
            _currentGoalToReach += _levelUpEvery;
            completedLevelsInGame++;
        }
        else
        {
            float remainingDistance = _currentGoalToReach - topY;
            float progressCount = _levelUpEvery - remainingDistance;
            float progress = progressCount / _levelUpEvery;
            gameUi.UpdateLevelUpPanel(progress);
        }
    }


    void OnPurchased(string itemID)
    {
        // Only the remove-ads purchase marks the game as pro, and the saved flag lets Awake
        // restore it on the next launch.
        if (itemID == SandboxLibrarySettings.IAP_REMOVE_ADS_ID)
        {
            PlayerPrefs.SetInt("IS_PRO", 1);
            UnlockProVersion();
        }
    }

    void UnlockProVersion()
    {
        SandboxLibrarySettings.IS_PRO = true;
    }
    private void OnDestroy()
    {
        IapManager.Instance.onPurchased -= OnPurchased;
    }
}
