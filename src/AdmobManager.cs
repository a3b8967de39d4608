/*
 * Keeps a single AdMob banner manager alive across scene loads and destroys any extra copy. Unless
 * the pro flag is set, Start initializes the SDK with the Play Store app id, loads a smart banner
 * at the bottom of the screen, and hides that banner when the remove-ads purchase arrives.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour {
	private BannerView bannerView;

	public static AdmobManager Instance { get; private set; }

	private void Awake() {
		if ( Instance == null ) {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Debug.LogError("There are more than one AdmobManager instances!");
			Destroy(gameObject);
		}
	}

	void Start () {
		if ( SandboxLibrarySettings.IS_PRO ) 
			return;

		Init();
	}

	private void Init() {
		// The purchase handler is attached only here, so in pro mode purchases are not observed;
		// IapManager.Instance must already exist when Start runs.
		IapManager.Instance.onPurchased += OnPurchased;

		string appId = SandboxLibrarySettings.ADMOB_PLAYSTORE_APP_ID;
		MobileAds.Initialize(appId);
		RequestBanner();
	}

	private void RequestBanner() {
		// The test flag selects the fixed id from GetTestAdUnitId instead of the configured unit
		// id.
		string adUnitId = SandboxLibrarySettings.ADMOB_TEST_MODE_ENABLED ? GetTestAdUnitId() : GetRealAdUnitId();
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

		bannerView.OnAdLoaded += HandleOnAdLoaded;
		bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;

		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}

	private void OnPurchased ( string id ) {
		// Purchases of any other product id are ignored.
		if ( id == SandboxLibrarySettings.IAP_REMOVE_ADS_ID && bannerView != null )
			bannerView.Hide();
	}

	private string GetRealAdUnitId() {
		return SandboxLibrarySettings.ADMOB_PLAYSTORE_UNIT_ID;
	}

	private string GetTestAdUnitId() {
		return "ca-app-pub-3940256099942544/6300978111";
	}

	public void HandleOnAdLoaded(object sender, System.EventArgs args) {
		print("HandleAdLoaded event received");
	}

	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		print ("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	private void OnDestroy() {
	}
}
