/*
 * Main menu showing high score, level, a new-skin badge, a mute toggle and a remove-ads shop.
 * Starting a purchase or restore shows a waiting screen, which IapManager's purchase, failure or
 * restore callbacks hide again. Pro builds hide the shop button, and on Android the
 * restore-purchases button is hidden. Opening achievements clears the saved new-skin flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.SimpleAndroidNotifications;

public class UiPanel_Menu : MUI.MView<UiPanelType>
{
	public override UiPanelType Type
	{
		get
		{
			return UiPanelType.Menu;
		}
	}

	public GameObject newSkinIndicator;

	public UiManager uiManager;
	public Image muteImage;
	public Sprite[] soundStatusSprites;

	public Text higscoreLabel;
	public Text currentLevelLabel;

	public GameObject shopPopup;
	public GameObject waitingScreen;
	public GameObject removeAdsBtn;
	public GameObject shopButton;

	public GameObject restorePurchasesButton;

	public override void Awake()
	{
		// soundStatusSprites needs at least two entries: index 1 shows when sound is on, index 0
		// when it is off.
		if (SoundManager.IsSoundOn())
			muteImage.sprite = soundStatusSprites[1];
		else
			muteImage.sprite = soundStatusSprites[0];

		base.Awake();
	}

	// Use this for initialization
	void Start()
	{
		// Subscribed once in Start and removed only in OnDestroy, not on each Show.
		IapManager.Instance.onPurchased += OnPurchased;
		IapManager.Instance.onPurchaseFailed += OnPurchaseFailed;

		if (SandboxLibrarySettings.IS_PRO)
		{
			shopButton.SetActive(false);
		}
		else
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				restorePurchasesButton.SetActive(false);
			}
		}
	}

	public override void Show()
	{
		RefreshSkinIndicator();
		SandboxVideoAds.SandboxVideoAdManager.Instance.ShowNextVideo();
		base.Show();

		higscoreLabel.text = "HIGHSCORE " + GameManager.Instance.highScore;
		currentLevelLabel.text = "LEVEL " + GameManager.Instance.currentLevel;
	}

	public void RefreshSkinIndicator()
	{
		// The flag is stored as an int in PlayerPrefs. Only 1 shows the badge, and a missing key
		// reads as 0.
		if (PlayerPrefs.GetInt("newSkinAvailable", 0) == 1)
		{
			newSkinIndicator.SetActive(true);
		}
		else
		{
			newSkinIndicator.SetActive(false);
		}
	}

	public void OnButtonStart()
	{
		GameManager.Instance.StartGame();
	}

	public void OnButtonLeaderboard()
	{
		SocialManager.Instance.ShowLeaderboard();
	}

	public void OnButtonAchievements()
	{
		PlayerPrefs.SetInt("newSkinAvailable", 0);
		newSkinIndicator.SetActive(false);

		uiManager.SwitchPanel(UiPanelType.Achievements);
	}

	public void OnButtonMute()
	{
		// A true result from OnOffSounds shows sprite 0, the same sprite Awake uses when sound is
		// off.
		if (SoundManager.OnOffSounds())
		{
			muteImage.sprite = soundStatusSprites[0];
		}
		else
		{
			muteImage.sprite = soundStatusSprites[1];
		}
	}

	#region SHOP_POPUP
	public void OnButtonShop()
	{
		shopPopup.SetActive(true);
	}

	public void OnButtonCloseShop()
	{
		shopPopup.SetActive(false);
	}

	public void OnButtonPurchase()
	{
		Debug.LogError("waitingScreen ON");
		waitingScreen.SetActive(true);
		IapManager.Instance.BuyProductByID(SandboxLibrarySettings.IAP_REMOVE_ADS_ID);
	}

	public void OnPurchaseFailed(string reason)
	{
		Debug.LogError("waitingScreen OFF");
		this.waitingScreen.SetActive(false);
	}

	public void OnButtonRestorePurchases()
	{
		Debug.LogError("waitingScreen ON");
		waitingScreen.SetActive(true);
		IapManager.Instance.RestorePurchases(OnPurchasesRestored);
	}

	void OnPurchasesRestored(bool success)
	{
		Debug.LogError("waitingScreen OFF");
		waitingScreen.SetActive(false);

		// A failed restore leaves the shop open and only removes the waiting screen.
		if (success)
		{
			OnButtonCloseShop();
		}
	}

	//Listener
	void OnPurchased(string itemID)
	{
		Debug.LogError("waitingScreen OFF");

		OnButtonCloseShop();

		// Only the remove-ads product hides the shop button. Any purchase closes the shop and the
		// waiting screen.
		if(itemID == SandboxLibrarySettings.IAP_REMOVE_ADS_ID)
		{
			shopButton.SetActive(false);
		}

		waitingScreen.SetActive(false);
	}

	#endregion

	void OnDestroy()
	{
		IapManager.Instance.onPurchased -= this.OnPurchased;
		IapManager.Instance.onPurchaseFailed -= this.OnPurchaseFailed;
	}
}
