// Stands in for the NCMB (mobile backend) SDK's data store: NCMBObject, NCMBQuery and NCMBException, kept in memory.
using System;
using System.Collections.Generic;

namespace NCMB
{
	/// <summary>An error of the backend (never raised by the in-memory stand-in).</summary>
	public class NCMBException : Exception
	{
		public NCMBException() { }

		public NCMBException(string message) : base(message) { }
	}

	public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);

	/// <summary>An object of a class in the data store: named fields; SaveAsync stores it in the process's own store.</summary>
	public class NCMBObject
	{
		internal static readonly Dictionary<string, List<NCMBObject>> store_ = new Dictionary<string, List<NCMBObject>>();

		readonly Dictionary<string, object> fields_ = new Dictionary<string, object>();

		public NCMBObject(string class_name)
		{
			ClassName = class_name;
		}

		public string ClassName { get; private set; }

		public object this[string key]
		{
			get {
				object value;
				return fields_.TryGetValue(key, out value) ? value : null;
			}
			set { fields_[key] = value; }
		}

		internal bool Has(string key, object value)
		{
			object own;
			return fields_.TryGetValue(key, out own) && Equals(own, value);
		}

		/// <summary>Stores the object under its class (once; a second save keeps the same entry).</summary>
		public void SaveAsync()
		{
			lock (store_) {
				List<NCMBObject> list;
				if (!store_.TryGetValue(ClassName, out list)) {
					list = new List<NCMBObject>();
					store_.Add(ClassName, list);
				}
				if (!list.Contains(this)) list.Add(this);
			}
		}
	}

	/// <summary>A search of one class of the store by equal fields; FindAsync answers at once.</summary>
	public class NCMBQuery<T> where T : NCMBObject
	{
		readonly string class_name_;
		readonly List<KeyValuePair<string, object>> equals_ = new List<KeyValuePair<string, object>>();

		public NCMBQuery(string class_name)
		{
			class_name_ = class_name;
		}

		public NCMBQuery<T> WhereEqualTo(string key, object value)
		{
			equals_.Add(new KeyValuePair<string, object>(key, value));
			return this;
		}

		/// <summary>Calls back with every stored object of the class that matches (an empty list when none), and no error.</summary>
		public void FindAsync(NCMBQueryCallback<T> callback)
		{
			var found = new List<T>();
			lock (NCMBObject.store_) {
				List<NCMBObject> list;
				if (NCMBObject.store_.TryGetValue(class_name_, out list)) {
					foreach (var obj in list) {
						T typed = obj as T;
						if (typed == null) continue;
						if (equals_.TrueForAll(pair => obj.Has(pair.Key, pair.Value))) found.Add(typed);
					}
				}
			}
			if (callback != null) callback(found, null);
		}
	}
}
