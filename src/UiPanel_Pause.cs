/*
 * Pause panel whose buttons resume the round or cancel it through GameManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UiPanel_Pause : MUI.MView<UiPanelType>
{
	public override UiPanelType Type
	{
		get
		{
			return UiPanelType.Pause;
		}
	}

	public void OnButtonResume()
	{
		GameManager.Instance.ResumeGame();
	}

	public void OnButtonCancel()
	{
		GameManager.Instance.CancelGame();
	}
}
