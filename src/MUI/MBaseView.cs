/*
 * Non-generic contract for panels; controllers poll isInTransition each frame to wait until a show
 * or hide finishes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MUI
{
	public abstract class MBaseView : MonoBehaviour
	{
		[HideInInspector] public bool isInTransition = false;

		public abstract void Show();
		public abstract void OnShowed();
		public abstract void Hide();
		public abstract void OnHided();
		public abstract void HideImmediately();
	}
}
