/*
 * A popup with a title, body and up to two buttons, filled from a SimplePopupData. Show copies the
 * four labels and displays each button only when its callback is set. Pressing a button runs its
 * callback, if any, and then hides the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SimplePopup : BasePopup
{
	SimplePopupData _data;

	public Text titleLabel;
	public Text bodyLabel;
	public Text positiveBtnLabel;
	public Text negativeBtnLabel;

	public GameObject btnPositive;
	public GameObject btnNegative;

	public override void Show<T>(T data, PopupManager popupManager)
	{
		base.Show(data, popupManager);

		// The data must be a SimplePopupData. Any other type casts to null, and the label
		// assignments below then throw.
		_data = data as SimplePopupData;

		titleLabel.text = _data.titleLabel;
		bodyLabel.text = _data.bodyLabel;
		positiveBtnLabel.text = _data.positiveBtnLabel;
		negativeBtnLabel.text = _data.negativeBtnLabel;

		btnPositive.SetActive(_data.onPositive != null);
		btnNegative.SetActive(_data.onNegative != null);
	}

	public void OnBtnNegative()
	{
		if (_data.onNegative != null)
		{
			_data.onNegative();
		}
		Hide();
	}

	public void OnBtnPositive()
	{
		if (_data.onPositive != null)
		{
			_data.onPositive();
		}
		Hide();
	}
}

/// <summary>
/// Both callbacks default to null, and a null callback hides its button in Show.
/// </summary>
[Serializable]
public class SimplePopupData
{
	public string titleLabel;
	public string bodyLabel;
	public string positiveBtnLabel;
	public string negativeBtnLabel;
	public Action onPositive;
	public Action onNegative;

	public SimplePopupData(string titleLabel, string bodyLabel, string positiveBtnLabel, string negativeBtnLabel, Action onPositive = null, Action onNegative = null)
	{
		this.titleLabel = titleLabel;
		this.bodyLabel = bodyLabel;
		this.positiveBtnLabel = positiveBtnLabel;
		this.negativeBtnLabel = negativeBtnLabel;
		this.onPositive = onPositive;
		this.onNegative = onNegative;
	}
}
