using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store listener: sells the non-consumable products of SandboxLibrarySettings and reports
/// each purchase by product id.
/// </summary>
public class IapManager : MSingleton<IapManager>, IStoreListener
{
	public Action<string> onPurchased;
	public Action<string> onPurchaseFailed;

	IStoreController _storeController;
	IExtensionProvider _storeExtensions;

	public override void Awake()
	{
		base.Awake();

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (var id in SandboxLibrarySettings.NON_CONSUMABLE_IAPS)
		{
			builder.AddProduct(id, ProductType.NonConsumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		_storeController = controller;
		_storeExtensions = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.LogError("Store initialization failed: " + error);
	}

	/// <summary>
	/// Fails at once when the store isn't ready or the product is unknown.
	/// </summary>
	public void BuyProductByID(string productId)
	{
		var product = GetProduct(productId);
		if (product != null && product.availableToPurchase)
		{
			_storeController.InitiatePurchase(product);
		}
		else
		{
			onPurchaseFailed?.Invoke(productId);
		}
	}

	/// <summary>
	/// A bought product is stored as PlayerPrefs id -> 1, where UiSkinButton reads a bought skin.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		string id = e.purchasedProduct.definition.id;
		PlayerPrefs.SetInt(id, 1);
		onPurchased?.Invoke(id);
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
		onPurchaseFailed?.Invoke(product.definition.id);
	}

	/// <summary>
	/// Owned products come back through ProcessPurchase; the callback gets the store's result.
	/// </summary>
	public void RestorePurchases(Action<bool> onRestored)
	{
		if (_storeExtensions == null)
		{
			onRestored(false);
			return;
		}
		_storeExtensions.GetExtension<IAppleExtensions>().RestoreTransactions(onRestored);
	}

	public Product GetProduct(string productId)
	{
		return _storeController?.products.WithID(productId);
	}
}
