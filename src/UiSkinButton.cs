using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One skin's button on the achievements panel: locked, unlocked or selected, with a buy button
/// for a skin that can be purchased.
/// </summary>
public class UiSkinButton : MonoBehaviour
{
	public bool canBePurchased;
	public GameObject iapButton;

	public string achievementID;

	Image _image;
	public Sprite spriteLocked;
	public Sprite spriteUnlocked;
	public Sprite spriteSelected;

	public Image lockIndicator;
	public Sprite spriteIndicatorLocked;
	public Sprite spriteIndicatorUnlocked;

	public Text goalLabel;

	bool _isUnlocked;

	void Awake()
	{
		_image = GetComponent<Image>();
		GetComponent<Button>().onClick.AddListener(OnButtonPressed);
		
	}

	/// <summary>
	/// Locked buttons do nothing, and choosing the skin already in use is skipped.
	/// </summary>
	void OnButtonPressed()
	{
		if (!_isUnlocked)
		{
			Debug.LogError("Locked!");
			return;
		}

		if (SkinManager.CURRENT_SKIN != achievementID)
			SkinManager.Instance.SelectNewSkin(achievementID);
	}

	public void Init()
	{
		//Get bool from achievement
		var achievement = SandboxAchievements.Instance.GetAchievement(achievementID);

		// The id is checked first, so achievement is never read for "Default".
		if (achievementID == "Default" || achievement.isUnlocked)
		{
			UnlockButton();
			goalLabel.enabled = false;
		}
		else
		{
			//Manage buy button
			if (canBePurchased)
			{
				//Show and hide buy button
				if (PlayerPrefs.GetInt(achievementID, 0) == 1)
				{
					// A stored 1 under the achievement id marks a bought skin; returning here
					// skips the locked setup below.
					UnlockButton();
					return;
				}

				var product = IapManager.Instance.GetProduct(achievementID);
				// The buy button shows only for a known product that can be purchased now.
				if (product != null && product.availableToPurchase)
				{
					//can buy
					iapButton.SetActive(true);
				}
				else
				{
					iapButton.SetActive(false);
				}
			}

			goalLabel.enabled = true;
			// Reads as collected/required, for example 150/200.
			goalLabel.text = SandboxAchievements.Instance.GetCollectedValue() + "/" + achievement.requiredValue;
			lockIndicator.sprite = spriteIndicatorLocked;
			_image.sprite = spriteLocked;
			_isUnlocked = false;
		}
	}

	void UnlockButton()
	{
		if (canBePurchased)
		{
			iapButton.SetActive(false);
		}

		goalLabel.enabled = false;
		// An unlocked button shows the selected sprite when it belongs to the current skin.
		_image.sprite = SkinManager.CURRENT_SKIN == achievementID ? spriteSelected : spriteUnlocked;
		lockIndicator.sprite = spriteIndicatorUnlocked;
		_isUnlocked = true;
	}

	///<summary>
	///Buy button pressed
	/// </summary>
	public void OnButtonPurchase()
	{
		SanboxAchievementController.Instance.UnlockAchievementViaIAP(achievementID);
	}
}
