/*
 * Each time it is shown, copies GameManager's score, bonus score and total score into labels. Its
 * cancel button calls CancelGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiPanel_GameOver : MUI.MView<UiPanelType>
{
	public override UiPanelType Type
	{
		get
		{
			return UiPanelType.GameOver;
		}
	}

	public Text scoreLabel;
	public Text bonsScoreLabel;
	public Text totalScoreLabel;

	public override void Show()
	{
		base.Show();
		scoreLabel.text = GameManager.Instance.score.ToString();
		bonsScoreLabel.text = GameManager.Instance.BonusScore.ToString();
		totalScoreLabel.text = GameManager.Instance.TotalScore.ToString();
	}

	public void OnButtonCancel()
	{
		GameManager.Instance.CancelGame();
	}
}
