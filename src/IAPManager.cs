/*
 * Wraps Unity IAP for consumable products listed in the inspector. Start initializes the store
 * once, registering each entry's Android identifier as consumable. The store then calls
 * OnInitialized, which keeps the controller and extensions in static fields shared by all
 * instances. Purchases go through BuyConsumable, and the store reports their results to
 * ProcessPurchase or OnPurchaseFailed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;

[System.Serializable]
public class IAPProducts {
	public string AndroidProductIdentifier;
	public string IOSProductIdentifier;
	public int reward;
}

public class IAPManager : MonoBehaviour, IStoreListener {

	[SerializeField]
	public List<IAPProducts> IAPDetails;

	/// <summary>
	/// Static, so a second instance finds the store already initialized and skips setup.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void RestorePurchases()
	{
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Restoring goes through the Apple extension, so only iOS and macOS players try it; every
		// other platform only logs.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions((result) =>{ 
				Debug.Log("RestorePurchases continuing: " + result +". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);	
		}
	}

	private void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);

			// WithID yields null for an identifier not registered in InitializePurchasing, which
			// ends in the failure log.
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase(product);
			}

			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	public void BuyConsumable (string productIdentifier) {
		BuyProductID(productIdentifier);
	}

	public void InitializePurchasing()
	{
		if (IsInitialized())
		{
			return;
		}
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Only the Android identifier is registered, so the product ID passed to BuyConsumable
		// must match it.
		for(int i = 0 ; i < IAPDetails.Count ; i++){
			builder.AddProduct(IAPDetails[i].AndroidProductIdentifier, ProductType.Consumable);
		}	
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// A matching purchase is only logged. The result is Complete whether or not anything
		// matched, so the store treats every purchase as finished.
		for(int i = 0 ; i < IAPDetails.Count ; i++){
			if (string.Equals(args.purchasedProduct.definition.id, IAPDetails[i].AndroidProductIdentifier, System.StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			}
		}

		return PurchaseProcessingResult.Complete;
	}

	// This function is called when we've attempted to buy a Product from the IAP and failed
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",product.definition.storeSpecificId, failureReason));
	}
	void Start(){
		if (m_StoreController == null)
		{
			InitializePurchasing();
		}
	}

}
