/*
 * A panel with no content that reports the Empty type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UiPanel_Empty : MUI.MView<UiPanelType>
{
	public override UiPanelType Type
	{
		get
		{
			return UiPanelType.Empty;
		}
	}
}
