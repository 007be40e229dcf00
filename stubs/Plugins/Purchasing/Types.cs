// Stands in for Unity IAP (UnityEngine.Purchasing): the product, event and reason types of the billing stand-in.
namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription,
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending,
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown,
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown,
	}

	/// <summary>What a product is: its id in the game, its id in the store, its type.</summary>
	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, string store_specific_id, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = store_specific_id;
			this.type = type;
		}
	}

	/// <summary>What the store says of a product. The stand-in store knows no prices: zero, no currency.</summary>
	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }
		public string localizedTitle { get; private set; }
		public string localizedDescription { get; private set; }
		public string isoCurrencyCode { get; private set; }
		public decimal localizedPrice { get; private set; }

		public ProductMetadata(string price_string, string title, string description, string currency_code, decimal price)
		{
			localizedPriceString = price_string;
			localizedTitle = title;
			localizedDescription = description;
			isoCurrencyCode = currency_code;
			localizedPrice = price;
		}
	}

	/// <summary>A product of the store; receipt is null unless a purchase of it is pending.</summary>
	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; internal set; }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
		}
	}

	/// <summary>The products of an initialised store, in the order they were added to the builder.</summary>
	public class ProductCollection
	{
		public Product[] all { get; private set; }

		internal ProductCollection(Product[] products)
		{
			all = products;
		}
	}

	/// <summary>A purchase the store reports as paid.</summary>
	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}
	}
}
