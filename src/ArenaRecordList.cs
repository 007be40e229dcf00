/*
 * Builds the defence record list. It clears the previous plates, spawns one plate per record with
 * its index, and forwards each plate's enemy and detail buttons to ArenaRecord with that index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaRecordList : MenuPrefabBase
{
	private PoolSystem pool_;

	public	Transform	prefab_;			
	
	public 	ScrollList	scroll_list_;

	private ArenaRecord record_;

	private ArenaSystem arena_system_;
	
	List<ArenaRecordPlate> plate_list_ = new List<ArenaRecordPlate>();

	void Start()
	{
		// ArenaRecord must exist in the scene under this name, because the button handlers call it
		// without a null check.
		GameObject obj = GameObject.Find( "ArenaRecord" );
		record_ = obj.GetComponent<ArenaRecord>();
		arena_system_ = GameSystem.instance.data_system.arena_system;
		pool_ = GameSystem.instance.pool_system;
		
		InitList();
	}
	
	void InitList()
	{
		int i = 0;

		// Despawns the earlier plates first, so rebuilding does not duplicate rows.
		Reset();

		foreach( ArenaRecordData data in arena_system_.record_list )
		{			
			Transform trans = null;
			PoolSystem pool = GameSystem.instance.pool_system;
			trans = pool.Spawn( "Menu", prefab_, Vector3.zero, Quaternion.identity, null  );
			ArenaRecordPlate plate = trans.GetComponent<ArenaRecordPlate>();
			
			// i is the entry's position in record_list, and ArenaRecord indexes the list with it.
			plate.SetPlate( i
			              , data
			              , PushEnemy
						  , PushDetail
						  );
			scroll_list_.SetList( trans );
			plate_list_.Add( plate );
			i++;
		}
		scroll_list_.AlignmentList();
		scroll_list_.Reset();
	}

	public void Reset()
	{
		foreach( ArenaRecordPlate plate in plate_list_ )
		{
		    // Only plates tracked in plate_list_ are returned to the Menu pool.
		    pool_.Despawn( "Menu", plate.transform, 0.0f );
		}
		plate_list_.Clear();
	}

	public void PushEnemy( ArenaRecordPlate prate, int number )
	{
		record_.PushEnemy( number );
	}

	public void PushDetail( ArenaRecordPlate prate, int number )
	{
		record_.PushDetail( number );
	}
}
