/*
 * Base class for animated popups. Show keeps the PopupManager, blocks input and plays the "Show"
 * clip, and OnShowed allows input again. Hide blocks input and plays "Hide", and OnHided hands the
 * popup back to the manager, which destroys it.
 */
using UnityEngine;

public abstract class BasePopup : MonoBehaviour
{
	public PopupType Type;
	Animator _animator;
	CanvasGroup _canvasGroup;
	PopupManager _popupManager;

	public void Awake()
	{
		_animator = GetComponent<Animator>();
		_canvasGroup = GetComponent<CanvasGroup>();
	}

	public virtual void Show<T>(T data, PopupManager popupManager)
	{
		_popupManager = popupManager;
		_canvasGroup.interactable = false;
		_animator.Play("Show", 0, 0);
	}

	public virtual void OnShowed()
	{
		_canvasGroup.interactable = true;
	}

	public virtual void Hide()
	{
		_canvasGroup.interactable = false;
		_animator.Play("Hide", 0, 0);
	}

	public virtual void OnHided()
	{
		_popupManager.OnPopupHided(this);
	}
}
