/*
 * Builds the scrolling list of PvP rivals from the arena system's enemy_list. It spawns one pooled
 * plate per rival and sends each plate's fight and detail taps to the ArenaPvp screen, using the
 * rival's position in the list as its number.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuArenaPvpData
{
	public int id_;
	public int monty_tipe_;
	public string banner_name_;

	public MenuArenaPvpData()
	{
		banner_name_ = string.Empty;
	}
	
}


public class ArenaPvpEnemyList : MenuPrefabBase
{
	enum InitType
	{
		INIT_GET,
		INIT_SET
	}

	PoolSystem pool_;

	public Transform prefab_;

	public ScrollList scroll_list_;

	ArenaPvp pvp_;

	private ArenaSystem arena_system_;

	List<ArenaPvpEnemyPlate> plate_list_ = new List<ArenaPvpEnemyPlate>();

	/// <summary>
	/// Finds ArenaPvp by object name, so that object must exist when this list starts.
	/// </summary>
	void Start()
	{
		GameObject obj = GameObject.Find( "ArenaPvp" );
		pvp_ = obj.GetComponent<ArenaPvp>();

		arena_system_ = GameSystem.instance.data_system.arena_system;

		pool_ = GameSystem.instance.pool_system;

		InitList( ArenaPvpEnemyList.InitType.INIT_GET );
	}

	/// <summary>
	/// Clears earlier plates first. Each plate then gets its position in enemy_list as its number,
	/// and PushEnemy and PushDetail later use that number to index the same list; the third rival,
	/// for example, gets 2.
	/// </summary>
	void InitList( ArenaPvpEnemyList.InitType init_type )
	{
		int i = 0;

		int lose_enemy = 0;

		Reset();

		foreach (ArenaEnemyData data in arena_system_.enemy_list)
		{
			Transform tr = null;
			PoolSystem ps = null;

			ps = GameSystem.instance.pool_system;
			tr = ps.Spawn( "Menu", prefab_, Vector3.zero, Quaternion.identity, null );

			ArenaPvpEnemyPlate plate = tr.GetComponent<ArenaPvpEnemyPlate>();
			plate.SetPlate( i, data, new ArenaPvpEnemyPlateCallBack( PushEnemy ), new ArenaPvpEnemyPlateCallBack( PushDetail ) );
			scroll_list_.SetList( tr );

			plate_list_.Add( plate );

			if( data.win_ == false )
			{
				lose_enemy++;
			}
			i++;
		}
		scroll_list_.AlignmentList();
		scroll_list_.Reset();
		if(( init_type == InitType.INIT_GET) && (lose_enemy == 0))
		{
		}
	}

	/// <summary>
	/// リストを作り直す
	/// </summary>
	public void Reload()
	{
		// Unlike Start, it also resets the scroll position before rebuilding.
		Reset();
		scroll_list_.Reset();
		scroll_list_.ScrollReset();
		InitList( ArenaPvpEnemyList.InitType.INIT_SET );
	}


	/// <summary>
	/// リストの中のプレートを破棄
	/// </summary>
	public void Reset()
	{
		// Plates go back to the Menu pool, and the list is then cleared so a second call despawns
		// nothing twice.
		foreach (ArenaPvpEnemyPlate plate in plate_list_)
		{
			pool_.Despawn( "Menu", plate.transform );
		}

		plate_list_.Clear();
	}

	public void PushEnemy(ArenaPvpEnemyPlate plate, int number)
	{
        pvp_.PushEnemy(number);
	}

	public void PushDetail(ArenaPvpEnemyPlate plate, int number)
	{
        pvp_.PushDetail(number);
	}
}
