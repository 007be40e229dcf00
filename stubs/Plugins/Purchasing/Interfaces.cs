// Stands in for Unity IAP (UnityEngine.Purchasing): the interfaces between the game and the store.
using System;

namespace UnityEngine.Purchasing
{
	/// <summary>What the game implements to hear from the store.</summary>
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	/// <summary>The initialised store: its products, buying and confirming.</summary>
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	/// <summary>The App Store's own calls.</summary>
	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IStoreConfiguration
	{
	}

	/// <summary>Google Play's own settings.</summary>
	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}

	public interface IPurchasingModule
	{
	}
}
