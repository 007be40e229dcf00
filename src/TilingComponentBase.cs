using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Lays data items out as tiles: on commit, the first MaxQuantity items of Source each get a
/// tile (cloned from tile_prefab_ under tile_root_, tile_spacing_ apart, or the existing
/// children when there is no prefab) and ApplyData puts the item on it; spare tiles are hidden.
/// </summary>
public abstract class TilingComponentBase<T> : InvalidatingComponentBase
{
	[SerializeField]
	private GameObject tile_prefab_;

	[SerializeField, HideInInspector]
	private Transform tile_root_;

	[SerializeField]
	private Vector3 tile_spacing_ = new Vector3(120.0f, 0.0f, 0.0f);

	private IEnumerable<T> source_ = new T[0];
	private List<GameObject> tiles_ = new List<GameObject>();
	private List<GameObject> shown_tiles_ = new List<GameObject>();

	/// <summary>
	/// The items shown; setting it reserves a commit.
	/// </summary>
	public IEnumerable<T> Source
	{
		get { return source_; }
		set
		{
			source_ = value ?? new T[0];
			InvalidateProperties();
		}
	}

	/// <summary>
	/// The tiles showing items, in item order.
	/// </summary>
	protected IEnumerable<GameObject> Tiles { get { return shown_tiles_; } }

	/// <summary>
	/// How many items can be shown.
	/// </summary>
	protected virtual int MaxQuantity { get { return int.MaxValue; } }

	/// <summary>
	/// Puts data on tile.
	/// </summary>
	protected abstract void ApplyData(GameObject tile, T data, IEnumerable<T> sequence);

	protected override void CommitProperties()
	{
		List<T> items = source_.Take(MaxQuantity).ToList();
		Transform root = tile_root_ != null ? tile_root_ : transform;

		if (tile_prefab_ == null && tiles_.Count == 0)
		{
			for (int i = 0; i < root.childCount; i++) tiles_.Add(root.GetChild(i).gameObject);
		}
		while (tiles_.Count < items.Count && tile_prefab_ != null)
		{
			GameObject tile = Instantiate(tile_prefab_);
			tile.transform.SetParent(root, false);
			tile.transform.localPosition = tile_spacing_ * tiles_.Count;
			tile.transform.localScale = Vector3.one;
			tiles_.Add(tile);
		}

		shown_tiles_.Clear();
		for (int i = 0; i < tiles_.Count; i++)
		{
			bool shown = i < items.Count;
			if (tiles_[i] == null) continue;
			tiles_[i].SetActive(shown);
			if (!shown) continue;
			shown_tiles_.Add(tiles_[i]);
			ApplyData(tiles_[i], items[i], items);
		}
	}
}
