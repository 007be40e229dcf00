/*
 * Builds a scroll list of three ArenaResultPlate items from the arena result data, in the order
 * current, last and highest record. Each plate is spawned from the pool, registered with the
 * scroll list and tracked in plate_list_ so that Reset can despawn it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaResultList : MenuPrefabBase {
	private PoolSystem pool_;
	public Transform prefab_;
	public ScrollList scroll_list_;
	private List<ArenaResultPlate> plate_list_ = new List<ArenaResultPlate>();

	void Start(){
		pool_   = GameSystem.instance.pool_system;

		InitList();
	}

	/// <summary>
	/// リスト初期化.
	/// </summary>
	private void InitList( ){
		pool_   = GameSystem.instance.pool_system;

		// Despawns plates from any earlier build first, so running InitList again does not
		// duplicate entries.
		Reset();
		for(int i=0; i<3; i++){
			ArenaResultSoloData data = null;
			Transform collection_tf = null;
			ArenaSystem system = GameSystem.instance.data_system.arena_system;

			switch (i) {
				case 0:
					data = system.result_data.current_record_;
					break;
				case 1:
					data = system.result_data.last_record_;
					break;
				case 2:
					data = system.result_data.highest_record_;
					break;
			}

			// アイコンを作る.
			collection_tf = pool_.Spawn("Menu", prefab_, Vector3.zero, Quaternion.identity, null);

			ArenaResultPlate plate = collection_tf.GetComponent<ArenaResultPlate>();
			plate.SetPlate(data);

			// アイコンを追加する.
			scroll_list_.SetList(collection_tf);
			plate_list_.Add(plate);

		}

		
		// リストの整列.
		scroll_list_.AlignmentList();
		// The list is aligned once all three plates have been added, and the scroll list is reset
		// after that.
		scroll_list_.Reset();
	}

	/// <summary>
	/// リストリセット.
	/// </summary>
	public void Reset(){
		foreach(ArenaResultPlate plate in plate_list_){
			pool_.Despawn( "Menu", plate.transform, 0.0f );
		}
		plate_list_.Clear();
	}

	public void PushEnemy(ArenaResultPlate prate, int number){
		
	}

	public void PushDetail(ArenaResultPlate prate, int number){
		
	}

}
