/*
 * Plays the "Show" or "Hide" state of the attached Animator from its first frame; isInTransition
 * stays true until something calls OnTransitionDone, and MView waits on that flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MUI
{
	public class MTransition : MonoBehaviour
	{
		[HideInInspector] public bool isInTransition = false;
		
		Animator _animator;
		
		public virtual void Awake()
		{
			_animator = GetComponent<Animator>();
		}
		
		public virtual void Show()
		{
			isInTransition = true;
			_animator.Play("Show", 0, 0);
		}
		
		public virtual void Hide()
		{
			isInTransition = true;
			_animator.Play("Hide", 0, 0);
		}

		public void OnTransitionDone()
		{
			isInTransition = false;
		}
	}
}
