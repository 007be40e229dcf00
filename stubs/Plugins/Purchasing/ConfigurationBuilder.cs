// Stands in for Unity IAP (UnityEngine.Purchasing): the purchasing module, the product ids and the configuration builder.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>The standard store module; the stand-in has a single store, itself.</summary>
	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance_ = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return instance_;
		}
	}

	/// <summary>A product's id in each store: Add(id, store names...).</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly List<KeyValuePair<string, string>> ids_ = new List<KeyValuePair<string, string>>();

		public void Add(string id, params string[] stores)
		{
			if (stores == null || stores.Length == 0) {
				ids_.Add(new KeyValuePair<string, string>(string.Empty, id));
				return;
			}
			foreach (var store in stores) {
				ids_.Add(new KeyValuePair<string, string>(store ?? string.Empty, id));
			}
		}

		/// <summary>The id the stand-in store sells the product under: the first one given, else null.</summary>
		internal string FirstId { get { return ids_.Count > 0 ? ids_[0].Value : null; } }

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return ids_.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>The products to ask the store for, and the store settings.</summary>
	public class ConfigurationBuilder
	{
		readonly List<ProductDefinition> products_ = new List<ProductDefinition>();
		readonly StoreConfiguration configuration_ = new StoreConfiguration();

		ConfigurationBuilder()
		{
		}

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		internal List<ProductDefinition> Products { get { return products_; } }

		/// <summary>Adds a product; a product id already added is left as it was.</summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs store_ids)
		{
			foreach (var known in products_) {
				if (known.id == id) return this;
			}
			string store_id = store_ids != null ? store_ids.FirstId : null;
			products_.Add(new ProductDefinition(id, store_id ?? id, type));
			return this;
		}

		/// <summary>The settings of one store.</summary>
		public T Configure<T>() where T : IStoreConfiguration
		{
			return (T)(object)configuration_;
		}

		/// <summary>Every store's settings in one object.</summary>
		class StoreConfiguration : IGooglePlayConfiguration
		{
			public string public_key_;

			public void SetPublicKey(string key)
			{
				public_key_ = key;
			}
		}
	}
}
