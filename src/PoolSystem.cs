/*
 * Keeps one PathologicalGames SpawnPool per tag name, each parented under this object, and spawns
 * and despawns transforms through them. Spawn and Despawn only look up an existing tag and do
 * nothing when it is missing; in that case Spawn returns null. Tags are created by CreateTag or,
 * on demand, by GetPoolPrefab. The first spawn of a given prefab name registers a PrefabPool.
 * Every spawned instance is recorded in its tag's pool_list_, and Despawn removes that record
 * before returning the instance to the pool. The DespawnAll variants despawn and destroy whole
 * pools and drop their tags.
 */
using UnityEngine;

// プール管理
public class PoolSystem : MonoBehaviour {
	// プールデータ
	[System.Serializable]
	public class PoolData
	{
		public PathologicalGames.PrefabPool		prefab_ = null;									// 本体
		public Transform						body_ = null;									// 実体
		public string							name_ = string.Empty;							// データ名
	}
	// タグデータ
	[System.Serializable]
	public class TagData
	{
        public PathologicalGames.SpawnPool          spawn_pool_    = null;
		public string								tag_name_ 		= string.Empty;
		public System.Collections.Generic.List< PoolData >	pool_list_	   = new System.Collections.Generic.List< PoolData >();	// プール情報管理リスト
		public System.Collections.Generic.List< PathologicalGames.PrefabPool >	prefab_list_	   = new System.Collections.Generic.List< PathologicalGames.PrefabPool >();	// プール情報管理リスト
	}
	/// <summary>
	/// One entry per tag name; lookups are linear by name, and CreateTag checks for an existing
	/// entry before adding one.
	/// </summary>
	[SerializeField]private System.Collections.Generic.List< TagData > tag_data_lsit_ = new System.Collections.Generic.List< TagData >();

	public Transform GetPoolPrefab(string in_tag_name, string obj_name)
	{
		// The tag is created here if it does not exist yet, so calling this has the side effect of
		// making an empty pool.
		var tag_data = CreateTag(in_tag_name);

		// prefabPools is keyed by prefab name; the result is that pool's prefab transform, or null
		// when the name was never registered.
		if(tag_data.spawn_pool_.prefabPools.ContainsKey(obj_name))
			return tag_data.spawn_pool_.prefabPools[obj_name].prefab;

		return null;
	}

	/// <summary>
	/// スポーンプールを生成
	/// </summary>
	public TagData CreateTag(string in_tag_name)
	{
		var tag_data = GetTagData(in_tag_name);
		if(tag_data == null)
		{
			tag_data = new TagData();
            // The new SpawnPool is moved under this object, so its GameObject becomes a child of
            // this one.
            tag_data.spawn_pool_ = PathologicalGames.PoolManager.Pools.Create(in_tag_name);
			tag_data.tag_name_ = in_tag_name;
            tag_data.spawn_pool_.transform.parent = transform;
			tag_data_lsit_.Add( tag_data );
		}
		return tag_data;
	}

	/// <summary>
	/// スポーン処理 (回転なし、親なし)
	/// </summary>
	public Transform Spawn(string in_tag_name, Transform in_body, Vector3 in_position = default(Vector3))
	{
		return Spawn(in_tag_name, in_body, in_position, Quaternion.identity);
	}

	/// <summary>
	/// スポーン処理
	/// </summary>
	/// <param name="in_tag_name">タグ名</param>
	/// <param name="in_body">リソース</param>
	/// <param name="in_position">座標</param>
	/// <param name="in_quaternion">角度</param>
	/// <param name="in_parent">親obj</param>
	public Transform Spawn(string in_tag_name, Transform in_body, Vector3 in_position, Quaternion in_quaternion, Transform in_parent = null)
	{
		Transform return_body = null;
		var tag_data = GetTagData(in_tag_name);
		if(tag_data != null)
		{
			PathologicalGames.PrefabPool prefab_data = null;
			// そもそもプールのデータにリソースが入っていない場合は作成
			if(!tag_data.spawn_pool_.prefabs.ContainsKey(in_body.name))
			{
				// Pools are keyed by in_body.name, so two different prefabs with the same name
				// share one pool.
				prefab_data = new PathologicalGames.PrefabPool(in_body);
				tag_data.spawn_pool_.CreatePrefabPool(prefab_data);
				tag_data.prefab_list_.Add(prefab_data);
				return_body = tag_data.spawn_pool_.Spawn(in_body.name, in_position, in_quaternion, in_parent);
			}
			else	// あれば再利用
			{
				// On this path prefab_data stays null, so the PoolData recorded below has a null
				// prefab_.
				var reuse_body = tag_data.spawn_pool_.prefabs[in_body.name];
				return_body = tag_data.spawn_pool_.Spawn(reuse_body, in_position, in_quaternion, in_parent);
			}
			// プールした際にすぐに返せるように登録
			AddTagPoolList(tag_data, prefab_data, return_body);
		}

        return return_body;
	}

	/// <summary>
	/// 解除処理(poolにとっておく)
	/// </summary>
	/// <param name="in_tag_name">タグ名</param>
	/// <param name="in_body">リソース</param>
	/// <param name="in_time">プールするまでの時間</param>
	public void Despawn(string in_tag_name, Transform in_body, float in_time = 0f)
	{
		// タグが作られていれば 
		var tag_data = GetTagData(in_tag_name);
		// An unknown tag is ignored, and the instance is not despawned.
		if(tag_data != null)
		{
			// プールしているリストから除去 
			ClearTagPoolList(tag_data, in_body);
			// プールする
			tag_data.spawn_pool_.Despawn(in_body, in_time);
		}
	}

    /// <summary>
    /// 指定したタグ名のプールを一気に破棄する。
    /// </summary>
    /// <param name="in_tag_name"></param>
    public void DespawnAll(string in_tag_name)
    {
		var tag_data = GetTagData(in_tag_name);
		if(tag_data != null)
		{
            tag_data.spawn_pool_.DespawnAll();
            // The tag is dropped and its pool object destroyed, so a later CreateTag with the same
            // name builds a fresh pool.
            tag_data_lsit_.Remove(tag_data);

            Destroy( tag_data.spawn_pool_.gameObject );
		}
	}
    public void DespawnAll()
    {
        // Entries are not removed inside the foreach, which would break the enumeration; the list
        // is cleared once afterwards.
        foreach( var data in tag_data_lsit_ )
        {
            data.spawn_pool_.DespawnAll();
            Destroy( data.spawn_pool_.gameObject );
            data.spawn_pool_ = null;
        }
        tag_data_lsit_.Clear();
    }
    public void DespawnAllWithoutPopup()
    {
        // Runs backwards so that removing entry i does not shift entries not yet visited; the tag
        // named "Popup" is kept with its pool intact.
        for(int i = tag_data_lsit_.Count - 1; i >= 0; i--)
        {
            if(tag_data_lsit_[i].tag_name_.Equals("Popup")) continue;
            tag_data_lsit_[i].spawn_pool_.DespawnAll();
            Destroy( tag_data_lsit_[i].spawn_pool_.gameObject );
            tag_data_lsit_.Remove(tag_data_lsit_[i]);
        }
    }
	/// <summary>
	/// プールリストに追加
	/// </summary>
	/// <param name="in_tag_data">タグの情報</param>
	/// <param name="in_prefab">プレファブ情報</param>
	/// <param name="in_body">体情報</param>
	private void AddTagPoolList(TagData in_tag_data, PathologicalGames.PrefabPool in_prefab, Transform in_body)
	{
		// One record is added per spawn, named after the spawned instance rather than the source
		// prefab.
		var pool_data = new PoolData();
		pool_data.prefab_ = in_prefab;
		pool_data.body_ = in_body;
		pool_data.name_ = in_body.name;
		in_tag_data.pool_list_.Add(pool_data);
	}
	/// <summary>
	/// プールリストから除去
	/// </summary>
	/// <param name="in_tag_data">タグの情報</param>
	/// <param name="in_body">体情報</param>
	private void ClearTagPoolList(TagData in_tag_data, Transform in_body)
	{
		// Finds the record by transform reference; if there is none, nothing is removed.
		PoolData pool_data = GetPoolData(in_tag_data, in_body);
		if(pool_data != null)
		{
			in_tag_data.pool_list_.Remove(pool_data);
		}
	}

	/// <summary>
	/// プールデータ取得
	/// </summary>
	private TagData GetTagData(string in_tag_name)
	{
		// Returns the first tag with an exact name match, or null.
		foreach(var data in tag_data_lsit_)
		{
			if(data.tag_name_ == in_tag_name)
			{
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// プールリストから体情報を取得
	/// </summary>
	private PoolData GetPoolData(TagData in_tag_data, Transform in_body)
	{
		// Compares transforms by reference and returns the first match or null.
		foreach(var data in in_tag_data.pool_list_)
		{
			if(data.body_ == in_body)
			{
				return data;
			}
		}
		return null;
	}

	private PathologicalGames.PrefabPool GetPrefabPool(TagData in_tag_data, Transform in_body)
	{
		// Only PrefabPools created by Spawn are in prefab_list_; the match is by prefab reference,
		// and null is returned when there is none.
		foreach(var data in in_tag_data.prefab_list_)
		{
			if(data.prefab == in_body)
			{
				return data;
			}
		}
		return null;
	}
}
