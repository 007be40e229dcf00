using System.Collections.Generic;
using System.Linq;

public static class GenericUtility {

	// リストをシャッフルする
	public static void RandomizeSelf<T>(this List<T> list) {
		for (var i = 0; i < list.Count; i++) {
			// Swaps each slot with any index, not just later ones, so the orderings are not
			// equally likely.
			int rand		= UnityEngine.Random.Range(0, list.Count);
			T temp			= list[i];
			list[i]			= list[rand];
			list[rand]		= temp;
		}
	}

	// 新しくシャッフルされたリストを返す
	public static List<T> Randomize<T>(this List<T> list) {
		// Copies first so the caller's list keeps its order.
		var new_list = new List<T>(list);
		RandomizeSelf(new_list);
		return new_list;
	}

	// シャッフルされて返ってくる
	public static IEnumerable<T> Randomize<T>(this IEnumerable<T> enumerable) {
		var list = enumerable.ToList();
		RandomizeSelf(list);
		return list;
	}

	/// <summary>
	/// Listが null或いはサイズが0の場合にtrueを返します.
	/// </summary>
	public static bool IsNullOrEmpty<T>(this List<T> value) {
		return value == null || value.Count == 0;
	}

	/// <summary>
	/// インデックスが指定のリストに対してアクセス可かどうか判断します.
	/// </summary>
	public static bool IsAccessible<T>(this List<T> list, int index) {
		return list != null && 0 <= index && index < list.Count;
	}

	/// <summary>
	/// 指定のインデックスの値を取得を試みます.
	/// </summary>
	public static bool TryGetValue<T>(this List<T> list, int index, out T ret) {
		// Null list or out-of-range index returns false instead of throwing.
		if (list.IsAccessible(index)) {
			ret = list[index];
			return true;
		}

		// out引数はとりあえず初期化しておいてやんないと怒られる.
		ret = default(T);
		return false;
	}

	/// <summary>
	/// ディクショナリに対して既存のキーばち合いを回避して値を追加を試みます.
	/// </summary>
	/// <returns>追加に成功したときにtrueを返します.</returns>
	public static bool AddIfNoKey<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value) {
		// Existing value is kept; the new one is discarded.
		if (!dict.ContainsKey(key)) {
			dict.Add(key, value);
			return true;
		}
		return false;
	}

	/// <summary>
	/// ディクショナリに対して値を登録します.
	/// </summary>
	/// <remarks>既存のキーと被っていた場合は、値を上書きします.</remarks>
	public static void AddOrOverwrite<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value) {
		if (dict.ContainsKey(key)) {
			dict[key] = value;
		}
		else {
			dict.Add(key, value);
		}
	}

	/// <summary>
	/// ディクショナリに対して値の追加を試みます.
	/// </summary>
	/// <typeparam name="TKey">Type of specified dictionary key</typeparam>
	/// <typeparam name="TValue">Type of specified dictionary value</typeparam>
	/// <param name="dict">Target dictionary</param>
	/// <param name="key">Value of key to add</param>
	/// <param name="value">Value of value to add</param>
	/// <param name="exist_argument_result">Results of the arguments of the conversion process already exists add</param>
	public static void AddOrMod<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value, System.Func<TValue, TValue, TValue> exist_argument_result) {
		if (!dict.ContainsKey(key)) {
			dict.Add(key, value);
		}
		else {
			TValue exist_value = dict[key];	// 既に存在している値
			TValue new_value = value;		// 渡された値
			// Called with the stored value first and the passed value second; its result replaces
			// the entry.
			TValue result = exist_argument_result(exist_value, new_value);
			dict[key] = result;
		}
	}
}
