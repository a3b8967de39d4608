// Stand-in for the Unity IAP plug-in (UnityEngine.Purchasing), a billing service that is not
// rebuilt. It answers unpaid: every purchase fails with PaymentDeclined and a restore brings
// back nothing, unless a test's own call (UnityPurchasing.MarkPaid, visible to tests/ only)
// marks a product paid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		NonConsumable = 1
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined = 5
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			return all.FirstOrDefault(o => o.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			// Every product added in this stub is marked available to purchase. In Unity IAP,
			// availability comes from the store's product data after initialization.
			products.Add(new Product { definition = new ProductDefinition { id = id }, availableToPurchase = true });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		internal static readonly HashSet<string> paid = new HashSet<string>();
		internal static readonly HashSet<string> owned = new HashSet<string>();

		/// <summary>
		/// For tests only: the store takes payments for this product.
		/// </summary>
		internal static void MarkPaid(string productId)
		{
			paid.Add(productId);
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener };
			store.products.all.AddRange(builder.products);
			// This stub calls OnInitialized at once, inside Initialize. In Unity IAP,
			// initialization completes later and the listener is called back asynchronously.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			public IStoreListener listener;
			public ProductCollection products { get; } = new ProductCollection();

			public void InitiatePurchase(Product product)
			{
				if (paid.Contains(product.definition.id))
				{
					Console.WriteLine("Store: " + product.definition.id + " paid");
					owned.Add(product.definition.id);
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				}
				else
				{
					Console.WriteLine("Store: " + product.definition.id + " declined");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return (T)(object)this;
			}

			/// <summary>
			/// Owned products come back through the purchase path.
			/// </summary>
			public void RestoreTransactions(Action<bool> callback)
			{
				foreach (var product in products.all.Where(o => owned.Contains(o.definition.id)))
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				Console.WriteLine("Store: purchases restored");
				callback(true);
			}
		}
	}
}
