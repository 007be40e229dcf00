using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WebClient.Struct;

/// <summary>
/// お知らせポップアップ
/// </summary>
public class OfficialInformationPopup : PopupBase {
	//-- define --
	private const int grid_x = 360;
	private const int grid_y = 130;
	private const int max_rare = 6;	//レアリティ

	//-- inspecter --
	[SerializeField]
	private OfficialInformationList list_;

	/// <summary>
	/// スタート
	/// </summary>
	public void Start() {
		list_.CreatePlate();

		//初期座標
		transform.localScale = new Vector3( 1, 0, 1 );

		//オープン
		Open();

		StartCoroutine( Opened() );
	}

	/// <summary>
	/// オープン完了時の処理
	/// </summary>
	private IEnumerator Opened() {
		// Waits for the open animation to end. Nothing follows the wait yet.
		while( true ) {
			if( _animation.isEnd() == true ) {
				break;
			}
			yield return null;
		}

		yield return null;
	}

	/// <summary>
	/// OnBackKey
	/// </summary>
	protected override void OnBackKey() {
		PushBackButton();
	}

	/// <summary>
	/// 戻るボタて押すとき
	/// </summary>

	public void PushBackButton() {
		GameSystem.instance.sound_ctrl.PlaySE( "se_co_0003" );
		Close( BackButtonCallBack );
	}

	/// <summary>
	/// PushBackButton　の　コールバック
	/// </summary>
	private void BackButtonCallBack() {
	}
}
