/*
 * Shows the costume and weapon icons for one enemy member. SetCharacterData spawns both icons from
 * the "Menu" pool under this object, places them at the first two configured positions, scales
 * them to 0.8 and records them. OnDespawned returns the recorded icons to the pool. Push reports
 * the member's index to the stored callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaDetaileCharacterData : MonoBehaviour
{

	private ArenaDetaileCharacterDataCallBack call_back_;
	private PoolSystem pool_;

	private ArenaEnemySoloData character_data_;				// 出演者情報

	[SerializeField]
	private Transform spawn_costume_obj_;					// 生成スロットオブジェクト
	[SerializeField]
	private Transform spawn_weapon_obj_;					// 生成スロットオブジェクト

	List<Transform> spawn_list_ = new List<Transform> ();
	[SerializeField]
	List<Vector3> icon_pos_ = new List<Vector3> ();

	//------------------------------------------------------------
	// 初期化.
	//------------------------------------------------------------

	// Use this for initialization
	void Awake ()
	{
		// The pool is fetched in Awake so it is ready before SetCharacterData is called.
		pool_ = GameSystem.instance.pool_system;
	}

	//------------------------------------------------------------
	// 出演キャラクター情報設定.
	//------------------------------------------------------------

	// 出演者情報設定
	public void SetCharacterData (ArenaEnemySoloData in_enemy, ArenaDetaileCharacterDataCallBack call_back)
	{
		character_data_ = in_enemy;
		call_back_ = call_back;

		// Index 0 holds the costume id and index 1 holds the weapon id; the two blocks below read
		// them in that order.
		List<int> param = new List<int> ();
		param.Add (in_enemy.costume_.id);
		param.Add (in_enemy.weapon_.id);


		{
			// スロットコスチューム.
			Transform spawnObject = pool_.Spawn (
										"Menu",  
										spawn_costume_obj_, 
										Vector3.zero, Quaternion.identity, this.transform);
			MenuEquipIcon equipIcon = spawnObject.GetComponent<MenuEquipIcon>();
			// icon_pos_ must contain at least two entries, or this indexing throws.
			equipIcon.transform.transform.localPosition = icon_pos_[0];
			equipIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			equipIcon.InitIcon(param[0], in_enemy.costume_.level, in_enemy.costume_.rare);
			// Each icon is recorded so that OnDespawned can return it to the pool.
			spawn_list_.Add (spawnObject);           	// 生成オブジェクトを保存
		}
		{
			// スロット武器.
			Transform spawnObject = pool_.Spawn (
										"Menu", 
										spawn_weapon_obj_, 
										Vector3.zero, Quaternion.identity, this.transform);
			MenuEquipIcon equipIcon = spawnObject.GetComponent<MenuEquipIcon> ();
			equipIcon.transform.transform.localPosition = icon_pos_[1];
			equipIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			equipIcon.InitIcon (param [1], in_enemy.weapon_.level, in_enemy.weapon_.rare);
			spawn_list_.Add (spawnObject);               // 生成オブジェクトを保存
		}
	}

	//------------------------------------------------------------
	// ボタンを押したとき.
	//------------------------------------------------------------
	void Push ()
	{
		if (call_back_ != null) {
			// Push relies on SetCharacterData having run first, since it reads character_data_.
			call_back_ (this, character_data_.index_);
		}
	}

	//------------------------------------------------------------
	// 終了.
	//------------------------------------------------------------

	void OnDespawned ()
	{
		// Every recorded icon is returned to the pool, and the list is cleared so a reused
		// instance starts empty.
		foreach (Transform obj in spawn_list_) {
			pool_.Despawn ("Menu", obj, 0f);
		}
		spawn_list_.Clear ();
	}
}
