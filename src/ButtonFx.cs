/*
 * Gives any Button on the same GameObject a tap sound and, where supported, a light haptic impact
 * on each click.
 */
using UnityEngine;
using UnityEngine.UI;
using MTools;

public class ButtonFx : MonoBehaviour {
	#region Functions
	private void Awake() {
		Button button = GetComponent<Button>();

		if (button != null) {
			button.onClick.AddListener(OnClick);
		}
	}

	void OnClick() {
		SoundManager.Instance.PlaySingleSfx(E_SFX_Single.Tap);

		if ( TapticManager.IsSupported() ) {
			TapticManager.Impact(MTools.ImpactFeedback.Light);
		} 
	}	
	#endregion 
}
