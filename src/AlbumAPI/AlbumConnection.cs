/*
 * Menu prefabs that start an album API call when spawned, check the API's is_end flag once per
 * frame, wait one more frame, then move to the "Failure" or "Success" state depending on is_error.
 * The new-flag variant reads the still id from the scene's AlbumMain and starts the loading
 * display before the request. On success it tells AlbumPlateManager to hide the selected plate's
 * new icon before switching state.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using WebClient.Enum;

namespace AlbumAPI
{
	public class AlbumGetListConnection : MenuPrefabBase
	{
		private		GetAlbumListAPI			api_ = new GetAlbumListAPI();

		private void OnSpawned()
		{
			this.StartCoroutine( WaitConnectionEnd() );
		}

		// API終了待ち
		private IEnumerator WaitConnectionEnd()
		{
			this.api_.Request();
			while( true )
			{
				// There is no timeout, so if is_end never becomes true the coroutine keeps
				// waiting.
				if ( this.api_.is_end == true ) break;
				yield return null;
			}

			yield return null;

			// エラーの判定
			if ( this.api_.is_error == true )
			{
				// FailureStateに移行
				this.NextState( "Failure" );
			}
			else
			{
				// SuccessStateに移行
				this.NextState( "Success" );
			}
		}
	}

	public class AlbumResetNewFlagConnection : MenuPrefabBase
	{
		private		ResetNewFlagAPI			api_ = new ResetNewFlagAPI();

		private void OnSpawned()
		{
			this.StartCoroutine( WaitConnectionEnd() );
		}

		// API終了待ち
		private IEnumerator WaitConnectionEnd()
		{
			// アルバムメインを取得
			GameObject album_main = GameObject.Find("AlbumMain");
			AlbumMain album_main_data = album_main.GetComponent<AlbumMain>();
			GameSystem.instance.loading.play();		// ローディング開始

			// NEWフラグを更新
			this.api_.Request(album_main_data.still_id_);

			while( true )
			{
				if ( this.api_.is_end == true ) break;
				yield return null;
			}

			yield return null;

			// エラーの判定
			if ( this.api_.is_error == true )
			{
				// FailureStateに移行
				this.NextState( "Failure" );
			}
			else
			{
				// 選択objを取得
				GameObject album_manager_ = GameObject.Find( "AlbumManager" );
				AlbumPlateManager plate_manager_ = album_manager_.GetComponent<AlbumPlateManager>();

				// 対象のプレートのNEWマークを非表示に
				plate_manager_.RemoveNewIcon();

				// SuccessStateに移行
				this.NextState( "Success" );
			}
		}
	}
}
