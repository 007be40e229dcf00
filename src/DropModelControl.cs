using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敵が落とすもの(強化石・宝箱)の表示
/// Puts the dropped strengthening stone and treasure box, with their effects, beside a defeated
/// enemy's body, from the "DropItem" pool, and takes them away again.
/// </summary>
public class DropModelControl : MonoBehaviour
{
	/// <summary>
	/// Pool tag the drop models are spawned under (made by BattleMain).
	/// </summary>
	public const string kPOOL_TAG = "DropItem";

	[Header("強化石")]
	public GameObject drop_stone_prefab_;

	[Header("宝箱(レア度別: 0 通常, 1 以上 レア)")]
	public List<GameObject> treasure_box_prefab_list_ = new List<GameObject>();

	[Header("宝箱の足元エフェクト(レア度別)")]
	public List<GameObject> box_ground_effect_prefab_list_ = new List<GameObject>();

	[Header("レア宝箱のエフェクト")]
	public GameObject rare_box_effect_prefab_;

	/// <summary>
	/// Everything spawned for this enemy and not yet taken away.
	/// </summary>
	private List<Transform> spawned_list_ = new List<Transform>();

	/// <summary>
	/// 強化石を出す
	/// </summary>
	public void SetDropStone(Transform dead_body)
	{
		SpawnAt(drop_stone_prefab_, dead_body);
	}

	/// <summary>
	/// 宝箱を出す; rarity 0 is the plain box, higher ones the rare boxes (the last prefab serves any
	/// rarity beyond the list).
	/// </summary>
	public void SetDropItemBox(Transform dead_body, int rarity)
	{
		SpawnAt(PickByRarity(treasure_box_prefab_list_, rarity), dead_body);
	}

	/// <summary>
	/// 宝箱の足元エフェクト
	/// </summary>
	public void SetBoxGroundEffect(Transform dead_body, int rarity)
	{
		SpawnAt(PickByRarity(box_ground_effect_prefab_list_, rarity), dead_body);
	}

	/// <summary>
	/// レア宝箱のエフェクト: only for rarity 1 and up, spawned at the body but placed under
	/// effect_parent (the camera-facing effect anchor).
	/// </summary>
	public void SetRareBoxEffect(Transform dead_body, int rarity, Transform effect_parent)
	{
		if (rarity < 1)
		{
			return;
		}
		Transform effect = SpawnAt(rare_box_effect_prefab_, dead_body);
		if (effect != null && effect_parent != null)
		{
			effect.SetParent(effect_parent, true);
		}
	}

	/// <summary>
	/// 宝箱などを片付ける
	/// </summary>
	public void DestroyDropTreasureBox()
	{
		PoolSystem pool_system = GameSystem.instance.pool_system;
		foreach (Transform spawned in spawned_list_)
		{
			if (spawned != null)
			{
				pool_system.Despawn(kPOOL_TAG, spawned, 0f);
			}
		}
		spawned_list_.Clear();
	}

	private static GameObject PickByRarity(List<GameObject> prefabs, int rarity)
	{
		if (prefabs == null || prefabs.Count == 0)
		{
			return null;
		}
		return prefabs[Mathf.Clamp(rarity, 0, prefabs.Count - 1)];
	}

	/// <summary>
	/// Spawns prefab at the body's position; nothing when there is no prefab or no body.
	/// </summary>
	private Transform SpawnAt(GameObject prefab, Transform dead_body)
	{
		if (prefab == null || dead_body == null)
		{
			return null;
		}
		Transform spawned = GameSystem.instance.pool_system.Spawn(kPOOL_TAG, prefab.transform, dead_body.position, dead_body.rotation, null);
		if (spawned != null)
		{
			spawned_list_.Add(spawned);
		}
		return spawned;
	}
}
