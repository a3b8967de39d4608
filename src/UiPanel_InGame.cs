/*
 * In-game HUD that shows the score pushed through GameManager's static onScoreChanged event and
 * offers a pause button. It also holds a level bar whose fill and current and next level labels
 * are set by callers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiPanel_InGame : MUI.MView<UiPanelType>
{
	public override UiPanelType Type
	{
		get
		{
			return UiPanelType.InGame;
		}
	}

	public Text scoreLabel;

	public Image lvlBar;
	public Text lvlCurrent;
	public Text lvlNext;

	public override void Awake()
	{
		base.Awake();
		GameManager.onScoreChanged += OnScoreUpdated;
	}

	void OnScoreUpdated(int value)
	{
		scoreLabel.text = value.ToString();
	}

	public void OnButtonPause()
	{
		GameManager.Instance.PauseGame();
	}

	public void UpdateLevelUpPanel(float progress)
	{
		lvlBar.fillAmount = progress;
	}

	public void ResetLvlUpPanel()
	{
		UpdateLevelUpPanel(0);
		lvlCurrent.text = GameManager.Instance.currentLevel.ToString();
		lvlNext.text = (GameManager.Instance.currentLevel + 1).ToString();
	}

	void OnDestroy()
	{
		// onScoreChanged is static, so the handler is removed when the panel is destroyed.
		GameManager.onScoreChanged -= OnScoreUpdated;
	}
}
