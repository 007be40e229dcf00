/*
 * Fills an endless scroll with pooled plates and keeps it wrapping. CreatePlate spawns
 * MAX_PLATE_NUM plates under the scroll root, sorts them and sets the index range. Each LateUpdate
 * averages the plates' local y positions. It calls WrapContent when that average, offset by the
 * scroll parent's y, moves more than half an item size away.
 */
using UnityEngine;
using System.Collections.Generic;

public class OfficialInformationList : MonoBehaviour {
	/// <summary>
	/// 表示枠の最大数
	/// </summary>
	public const int MAX_PLATE_NUM = 6;

	/// <summary>
	/// スペースを開けるために多めに生成しておく
	/// </summary>
	public const int CREATE_PLATE_NUM = 10;

	[SerializeField]
	private Common.UI.EndlessScroll plate_root_;
	[SerializeField]
	private Transform spawn_prefab_;

	public int intimacy_level_ { get; set; }

	private List<Transform> spawn_list = new List<Transform>();


	/// <summary>
	/// 起動
	/// </summary>
	public void CreatePlate() {
		SpawnPlate();

		plate_root_.SortFromMinIndex();
		plate_root_.minIndex = 0;
		// With CREATE_PLATE_NUM at 10 the range is 0 to 9, wider than the 6 plates spawned.
		plate_root_.maxIndex = CREATE_PLATE_NUM - 1;
		plate_root_.mScroll.ResetPosition();
	}

	/// <summary>
	/// プレートオブジェクトを生成
	/// </summary>
	private void SpawnPlate() {
		int plate_total_num = MAX_PLATE_NUM;
		for( int i = 0; i < plate_total_num; ++i ) {
			Transform sTransform = GameSystem.instance.pool_system.Spawn( "Menu", spawn_prefab_
				, Vector3.zero, Quaternion.identity, plate_root_.transform );
			sTransform.localPosition = Vector3.zero;
			sTransform.localScale = Vector3.one;
			spawn_list.Add( sTransform );
		}
	}

	/// <summary>
	/// アイテム初期化（イベントハンドラー）
	/// </summary>
	/// <param name="go"></param>
	/// <param name="warp_index"></param>
	/// <param name="real_index"></param>
	void OnInitializeItem( GameObject go, int warp_index, int real_index ) {
		//これしないと何故かActive Hierarchy を切り替えても再設定されない.
		go.SetActive( false );
		go.SetActive( true );
	}

	/// <summary>
	/// 更新
	/// </summary>
	void LateUpdate() {
		//平均化
		float y_average = 0;
		foreach( Transform trans in spawn_list ) {
			y_average += trans.transform.localPosition.y;
		}

		y_average /= spawn_list.Count;
		// For example, with itemSize 130, an average y of -80 and a parent y of 0, the check is 80
		// > 65, so the content wraps.
		if( Mathf.Abs( y_average + plate_root_.transform.parent.localPosition.y ) > plate_root_.itemSize / 2 ) {
			plate_root_.WrapContent();
		}
	}
}
