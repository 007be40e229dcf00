// Stands in for Unity IAP (UnityEngine.Purchasing): the billing stand-in, which answers UNPAID: every purchase fails unless a test's own hook approves it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Starts the store. Initialisation succeeds with the builder's products (none: NoProductsAvailable); then
	/// every purchase ends in OnPurchaseFailed(PaymentDeclined) and no receipt is ever granted, unless a test
	/// sets PurchasingTestHooks.
	/// </summary>
	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (listener == null || builder == null) return;
			if (PurchasingTestHooks.TestOnlyInitializationFailure.HasValue) {
				listener.OnInitializeFailed(PurchasingTestHooks.TestOnlyInitializationFailure.Value);
				return;
			}
			if (builder.Products.Count == 0) {
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			var store = new StandInStore(listener, builder.Products);
			listener.OnInitialized(store, store);
		}
	}

	/// <summary>
	/// For tests only: the stand-in store grants nothing unless a test sets these. Game code never touches them.
	/// </summary>
	public static class PurchasingTestHooks
	{
		/// <summary>
		/// Null (always, outside a test): every purchase fails with PaymentDeclined. Set by a test: a purchase
		/// succeeds with the receipt this returns for the product (null still declines), and stays pending
		/// until the game confirms it.
		/// </summary>
		public static Func<Product, string> TestOnlyReceiptForPurchase;

		/// <summary>Set by a test: initialisation fails with this reason.</summary>
		public static InitializationFailureReason? TestOnlyInitializationFailure;

		/// <summary>Back to the unpaid store: no approvals, no forced failure, no pending receipts.</summary>
		public static void Reset()
		{
			TestOnlyReceiptForPurchase = null;
			TestOnlyInitializationFailure = null;
			StandInStore.ClearPending();
		}
	}

	/// <summary>The initialised stand-in store: controller and extensions in one.</summary>
	internal sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		/// <summary>Receipts of approved purchases not yet confirmed, by store id; they come back on the next initialisation.</summary>
		static readonly Dictionary<string, string[]> pending_ = new Dictionary<string, string[]>();
		static int transaction_count_ = 0;

		readonly IStoreListener listener_;
		readonly ProductCollection products_;

		internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
		{
			listener_ = listener;
			var products = new Product[definitions.Count];
			for (int i = 0; i < definitions.Count; i++) {
				var definition = definitions[i];
				var product = new Product(definition, new ProductMetadata(string.Empty, definition.id, string.Empty, string.Empty, 0m));
				product.availableToPurchase = true;
				lock (pending_) {
					string[] pending;
					if (pending_.TryGetValue(definition.storeSpecificId, out pending)) {
						product.receipt = pending[0];
						product.transactionID = pending[1];
					}
				}
				products[i] = product;
			}
			products_ = new ProductCollection(products);
		}

		internal static void ClearPending()
		{
			lock (pending_) {
				pending_.Clear();
			}
		}

		public ProductCollection products { get { return products_; } }

		public void InitiatePurchase(Product product)
		{
			if (product == null || Array.IndexOf(products_.all, product) < 0) {
				listener_.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				return;
			}
			if (product.hasReceipt) {
				listener_.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
				return;
			}
			Func<Product, string> approve = PurchasingTestHooks.TestOnlyReceiptForPurchase;
			string receipt = approve != null ? approve(product) : null;
			if (string.IsNullOrEmpty(receipt)) {
				listener_.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			product.receipt = receipt;
			product.transactionID = "stand-in-" + (++transaction_count_);
			lock (pending_) {
				pending_[product.definition.storeSpecificId] = new[] { product.receipt, product.transactionID };
			}
			if (listener_.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete) {
				ConfirmPendingPurchase(product);
			}
		}

		public void ConfirmPendingPurchase(Product product)
		{
			if (product == null) return;
			lock (pending_) {
				pending_.Remove(product.definition.storeSpecificId);
			}
			product.receipt = null;
			product.transactionID = null;
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return this is T extension ? extension : default(T);
		}

		/// <summary>There is never anything to restore: reports success at once.</summary>
		public void RestoreTransactions(Action<bool> callback)
		{
			if (callback != null) {
				callback(true);
			}
		}
	}
}
