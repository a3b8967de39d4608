using UnityEngine;

/// <summary>
/// Skins override OnTap to react to taps; the base version does nothing.
/// </summary>
public class BaseSkin : MonoBehaviour
{
	/// <summary>
	/// Call when player tap to this box
	/// </summary>
	public virtual void OnTap()
	{

	}
}
