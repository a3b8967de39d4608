/*
 * Destroys its own GameObject when OnAnimationDone is called, removing the tooltip.
 */
using UnityEngine;

public class Tooltip : MonoBehaviour {
	public void OnAnimationDone() {
		Destroy(gameObject);
	}
}
