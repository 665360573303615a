// Stand-in for the store's billing service (UnityEngine.Purchasing): no store is reached. Every purchase
// answers unpaid unless a test's own call sets UnityPurchasing.paid; Apple's restore finds nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public enum ProductType { Consumable }
	public enum InitializationFailureReason { PurchasingUnavailable }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public class ProductDefinition {
		public string id, storeSpecificId;
	}

	public class Product {
		public ProductDefinition definition;
		public bool availableToPurchase;
	}

	public class ProductCollection : List<Product> {
		public Product WithID (string id) { return Find (p => p.definition.id == id); }
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct;
	}

	public interface IStoreListener {
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args);
		void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IExtensionProvider {
		T GetExtension<T> ();
	}

	public interface IAppleExtensions {
		void RestoreTransactions (Action<bool> callback);
	}

	public class StandardPurchasingModule {
		public static StandardPurchasingModule Instance () { return new StandardPurchasingModule (); }
	}

	public class ConfigurationBuilder {
		public ProductCollection products = new ProductCollection ();

		public static ConfigurationBuilder Instance (StandardPurchasingModule module) { return new ConfigurationBuilder (); }

		public ConfigurationBuilder AddProduct (string id, ProductType type) {
			products.Add (new Product { definition = new ProductDefinition { id = id, storeSpecificId = id }, availableToPurchase = true });
			return this;
		}
	}

	public class UnityPurchasing : IStoreController, IExtensionProvider, IAppleExtensions {
		public static bool paid;
		IStoreListener listener;
		public ProductCollection products { get; private set; }

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder) {
			UnityPurchasing store = new UnityPurchasing { listener = listener, products = builder.products };
			// Initialize calls OnInitialized at once, within the same call, unlike Unity IAP,
			// which reports initialization later.
			listener.OnInitialized (store, store);
		}

		public void InitiatePurchase (Product product) {
			// Here a purchase never reaches a store and fails with PaymentDeclined unless paid is
			// set, unlike Unity IAP, where the store decides.
			if (!paid) {
				listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			Debug.Log ("Store: purchase of " + product.definition.id + " " + listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product }));
		}

		public T GetExtension<T> () { return (T)(object)this; }

		public void RestoreTransactions (Action<bool> callback) { callback (true); }
	}
}
