using System.Collections.Generic;

/// <summary>
/// A dictionary that callers can read but not change: lookups, TryGetValue, ContainsKey, Count and
/// enumeration go to the wrapped dictionary, which is not copied.
/// </summary>
public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
{
	public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
	{
	}
}
