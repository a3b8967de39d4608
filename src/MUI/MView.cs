/*
 * Fades a CanvasGroup panel in and out on real time and chains extra MTransition animations and an
 * optional nested controller. Show activates the object, fades it in, then runs each extra
 * transition in list order, then calls OnShowed and, if configured, opens the sub-controller's
 * default panel. Hide works the other way round: it first hides the sub-controller's current
 * panel, then runs the extra transitions, then fades out, and finally OnHided deactivates the
 * object and clears isInTransition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MUI
{
	[RequireComponent(typeof(CanvasGroup))]
	public abstract class MView<T> : MBaseView
	{
		public MBaseController subController;
		public abstract T Type { get; }
		
		CanvasGroup _canvasGroup;
		
		/// <summary>
		/// Durations are in seconds of Time.realtimeSinceStartup, so fades still run when
		/// Time.timeScale is zero.
		/// </summary>
		public float fadeinTime = 0.15f;
		public float fadeOutTime = 0.05f;
		
		public List<MTransition> additionalTransitions = new List<MTransition>();

		public virtual void Awake()
		{
			_canvasGroup = GetComponent<CanvasGroup>();
		}
		
		public override void Show()
		{
			// Activation has to come first, because a coroutine cannot start on an inactive
			// GameObject.
			gameObject.SetActive(true);
			isInTransition = true;
			StartCoroutine("ShowOverTime");
		}
		
		public IEnumerator ShowOverTime()
		{
			yield return StartCoroutine("ShowAnimation");

			OnShowed();
			// The flag clears before the sub-panel opens, so a parent controller waiting on this
			// view continues while the nested panel is still fading in.
			isInTransition = false;

			if ( subController != null && subController.showDefaultPanel ) {
				MBaseView subPanel = subController.ShowDefaultPanel();

				while( subPanel.isInTransition )
				{
					yield return null;
				}
			}
		}
		
		private IEnumerator ShowAnimation()
		{
			float startTime = Time.realtimeSinceStartup;
			float startAlpha = _canvasGroup.alpha;
			float targetAlpha = 1.0f;
			// The fade starts from the current alpha rather than 0. For example, with start alpha
			// 0.4 and fadeinTime 0.15, after 0.075 s alpha is Lerp(0.4, 1, 0.5) = 0.7.
			while (Time.realtimeSinceStartup < startTime + fadeinTime)
			{
				_canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, (Time.realtimeSinceStartup - startTime) / fadeinTime);
				yield return null;
			}
			// Alpha is set to the target exactly here, because the last frame inside the loop uses
			// a lerp factor below 1.
			_canvasGroup.alpha = targetAlpha;
			_canvasGroup.interactable = true;
			
			// Transitions run one at a time, and each waits for its OnTransitionDone before the
			// next one starts.
			foreach( MTransition animatedObject in additionalTransitions )
			{
				animatedObject.Show();
				while( animatedObject.isInTransition )
				{
					yield return null;
				}
			}
		}
		
		public override void OnShowed()
		{

		}
		
		public override void Hide()
		{
			isInTransition = true;
			StartCoroutine("HideOverTime");
		}
		
		public IEnumerator HideOverTime()
		{
			if ( subController != null ) {
				MBaseView subView = subController.HideCurrentPanel();

				if ( subView != null ) {

					while( subView.isInTransition )
					{
						yield return null;
					}

					// The current view is cleared only after the sub-panel has finished hiding, so
					// the next show of the sub-controller has nothing left to hide.
					subController.CurrentView = null;
				}
			}
			
			yield return StartCoroutine("HideAnimation");
			
			OnHided();
		}
		
		private IEnumerator HideAnimation()
		{
			// Input is turned off before the extra transitions and the fade, so the panel cannot
			// be clicked while it is hiding.
			_canvasGroup.interactable = false;
			
			foreach( MTransition animatedObject in additionalTransitions )
			{
				animatedObject.Hide();
				while( animatedObject.isInTransition )
				{
					yield return null;
				}
			}
			
			float startTime = Time.realtimeSinceStartup;
			float startAlpha = _canvasGroup.alpha;
			float targetAlpha = 0.0f;
			while (Time.realtimeSinceStartup < startTime + fadeOutTime)
			{
				_canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, (Time.realtimeSinceStartup - startTime) / fadeOutTime);
				yield return null;
			}
			_canvasGroup.alpha = targetAlpha;
			_canvasGroup.interactable = false;
		}
		
		public override void OnHided()
		{
			gameObject.SetActive(false);
			// Clearing the flag here is what lets MController.SwitchPanelOverTime continue to the
			// next panel.
			isInTransition = false;
		}

		public override void HideImmediately()
		{
			// The CanvasGroup is fetched here because this can be called before this view's Awake
			// has run.
			if (_canvasGroup == null)
			{
				_canvasGroup = GetComponent<CanvasGroup>();
			}
			_canvasGroup.alpha = 0;
			_canvasGroup.interactable = false;
			isInTransition = false;
			// Stops any running show or hide so it cannot later reactivate or re-fade the panel.
			StopAllCoroutines();
			gameObject.SetActive(false);
		}
	}
}
