/*
 * Wraps two album server calls on MenuAPIBase: fetching the list of stills and clearing one
 * still's new flag. GetAlbumListAPI sends the session id with a fixed 0 argument. On success it
 * turns each list entry into a StillData, appends it to the AlbumMain component found in the
 * scene, and then hands the response to the base class. Both classes override LogResponse with
 * empty bodies.
 */
using System.Linq;

using UnityEngine;

using WebClient.API.album;
using WebClient.Struct;

namespace AlbumAPI
{
	public class GetAlbumListAPI : MenuAPIBase< getListResponse, getListAPI >
	{
		public GetAlbumListAPI () : base ()
		{
		}
		
		
		public void Request()
		{
			// 前処理
			this.Initialize();

			this.API_.Request(
				this.session_id,
				0
			);
		}
		
		
		protected override void Success( getListResponse response )
		{
			GameObject album_main = GameObject.Find("AlbumMain");
			AlbumMain album_main_data = album_main.GetComponent<AlbumMain>();

			// select_id_ is the entry's zero-based position in response.list, so the third entry
			// gets 2.
			foreach (var data in response.list.Select( ( data, index ) => new { data , index } ))
			{
				StillData add_data = new StillData();

				add_data.still_id_ = data.data.id;						// スチルID

				add_data.still_type_ = data.data.type;					// スチルタイプ

				add_data.still_fig_ = data.data.play_target;			// プレイターゲット・立ち絵

				add_data.is_new_ = data.data.is_new;					// ニューフラグ

				add_data.flaver_text_ = data.data.text;					// テキスト

				add_data.next_open_ = data.data.next_open;				// NEXTオープン

				add_data.select_id_ = data.index;						// 選択ID

				album_main_data.still_data_.Add( add_data );
			}


			base.Success (response);

		}

		protected override void LogResponse( getListResponse response )
		{
		}
	}

	public class ResetNewFlagAPI : MenuAPIBase< resetNewFlagResponse, resetNewFlagAPI >
	{
		public ResetNewFlagAPI () : base ()
		{
		}
		
		
		public void Request(int still_id)
		{
			// 前処理
			this.Initialize();

			this.API_.Request(
			this.session_id,
				still_id
				);
		}
		
		protected override void LogResponse (resetNewFlagResponse response)
		{
		}
	}
}
