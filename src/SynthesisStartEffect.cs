/*
 * Spawns the listed effect prefabs at fixed positions under this object, then enables a screen
 * collider. PushScreenCollider disables the collider again and fires the callback given to
 * SpawnEffect. OnDespawned returns the spawned effects to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class SynthesisStartEffect : MonoBehaviour
{
	private PoolSystem pool_ = null;

	private System.Action call_back_;

	//生成したオブジェクト
	private List<Transform> spawn_list_ = new List<Transform>();
	//生成位置
	private List<Vector3> effect_pos_ = new List<Vector3>();

	//エフェクトリスト
	[SerializeField]
	private List<Transform> effect_list_ = new List<Transform>();

	//当たり判定
	[SerializeField]
	private BoxCollider screen_collider_ = null;

	void Awake()
	{
		//プールシステム取得
		pool_ = GameSystem.instance.pool_system;

		//生成位置設定
		effect_pos_.Add(new Vector3(-516, 200, 0));
		// Positions are matched to effect_list_ by index, so effect_list_ needs no more entries
		// than the two positions here.
		effect_pos_.Add(new Vector3(-240, 157, 0));

		//呼び出しの時点で当たり判定が消えておくように
		screen_collider_.enabled = false;
	}

	//生成処理と引数でコールバック情報取得
	public void SpawnEffect(System.Action call_back)
	{
		call_back_ = call_back;
		// Select pairs each prefab with its index; for example, the second prefab is placed at
		// (-240, 157, 0).
		foreach (var val in effect_list_.Select((trans, value) => new { trans, value }))
		{
			//エフェクト生成
			Transform trans = pool_.Spawn("Menu", val.trans, Vector3.zero, Quaternion.identity, transform);
			trans.localPosition = effect_pos_[val.value];
			trans.localScale = Vector3.one;
			spawn_list_.Add(trans);
		}
		// The collider is enabled only after every effect has been spawned.
		screen_collider_.enabled = true;
	}

	//外部からの当たり判定解除
	void PushScreenCollider()
	{
		screen_collider_.enabled = false;
		//終わった処理の通知
		if(call_back_ != null)
		{
			call_back_();
		}
	}

	//生成したオブジェクトを消す
	void OnDespawned()
	{
		foreach(Transform trans in spawn_list_)
		{
			pool_.Despawn("Menu", trans);
		}
		spawn_list_.Clear();
	}
}
