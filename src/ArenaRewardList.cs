/*
 * Builds a scroll list with one ArenaRewardPlate for each entry of the arena reward list, in list
 * order. Each plate gets a running index starting at 0 and this class's press handlers, and the
 * scroll list is then aligned and reset. Reset despawns the tracked plates.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaRewardList : MenuPrefabBase {
	private PoolSystem pool_;
	public Transform prefab_;
	public ScrollList scroll_list_;
	private ArenaSystem arena_system_;
	private List<ArenaRewardPlate> plate_list_ = new List<ArenaRewardPlate>();

	/// <summary>
	/// arena_system_ must be set before InitList, because InitList iterates its reward_list.
	/// </summary>
	void Start(){
		this.arena_system_ = GameSystem.instance.data_system.arena_system;
		pool_   = GameSystem.instance.pool_system;

		InitList();
	}

	/// <summary>
	/// リスト初期化.
	/// </summary>
	private void InitList(){
		int index = 0;
		
		// Clears plates from any earlier build so entries are not duplicated.
		Reset();
		
		foreach(ArenaRewardData data in arena_system_.reward_list){
			Transform collection_tf = null;
			PoolSystem system = null;

			// アイコンを作る.
			system = GameSystem.instance.pool_system;
			collection_tf = system.Spawn("Menu", prefab_, Vector3.zero, Quaternion.identity, null);

			ArenaRewardPlate plate = collection_tf.GetComponent<ArenaRewardPlate>();
			plate.SetPlate(index, data, PushEnemy, PushDetail);

			// アイコンを追加する.
			scroll_list_.SetList(collection_tf);
			plate_list_.Add(plate);

			index++;
		}
		
		// リストの整列.
		scroll_list_.AlignmentList();
		scroll_list_.Reset();
	}

	/// <summary>
	/// リストリセット.
	/// </summary>
	public void Reset(){
		foreach(ArenaRewardPlate plate in plate_list_){
			pool_.Despawn( "Menu", plate.transform, 0.0f );
		}
		plate_list_.Clear();
	}

	public void PushEnemy(ArenaRewardPlate prate, int number){
		
	}

	public void PushDetail(ArenaRewardPlate prate, int number){
		
	}

}
