/// <summary>
/// Selects which prefab PopupManager.CreatePopup spawns, matched against BasePopup.Type.
/// </summary>
public enum PopupType
{
	GameOver,
	Pause
}
