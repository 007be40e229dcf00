/*
 * A difficulty/area button that shows an area's release status and reports its index when tapped.
 * SetStatus first clears the status markers, then locks the button and grays it out for
 * ReleaseType.NONE, or shows the NEW or COMPLETE marker. Push sends the stored index to
 * callback_tap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpeedrunDifficultyButton : MonoBehaviour
{
	public Action<int>		callback_tap;
	
	private int 			index_				= -1;
	
	[SerializeField]
	private UILabel			area_name_label_;
	[SerializeField]
	private UISprite 		button_sprite_;
	[SerializeField]
	private GameObject		lock_object_;
	[SerializeField]
	private List<GameObject> status_list_		= new List<GameObject>();
	
	#region プロパティ
	public int index
	{
		get{ return index_; }
	}
	#endregion
	
	public void SetStatus( List<WebClient.Struct.ReleaseStatus> status_list, WebClient.Struct.AreaData area_data, int index )
	{
		// index_ stays -1 until this runs, so Push before SetStatus reports -1.
		index_ = index;
		lock_object_.SetActive( true );
		button_sprite_.color = Color.grey;	//画像情報クリア
		
		foreach( GameObject status in status_list_ )
		{
			status.SetActive( false );	//AreaDataの状態クリア
		}
		
		button_sprite_.color = Color.white;
		lock_object_.SetActive( false );
		// Any other status leaves the button unlocked and white with no marker.
		switch( area_data.status )		//ステータスでフラグ振り分け
		{
		case WebClient.Enum.ReleaseType.NONE:
			lock_object_.SetActive( true );
			button_sprite_.color = Color.grey;
			break;
		case WebClient.Enum.ReleaseType.NEW:
			status_list_[0].SetActive( true );
			break;
		case WebClient.Enum.ReleaseType.COMPLETE:
			status_list_[1].SetActive( true );
			break;
		}
		
		// Shows the one-based index with two digits: index 0 shows "01".
		area_name_label_.text = string.Format( "{0:D2}", index + 1 );
	}
	
	public void Push()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
		callback_tap( index_ );
	}
}
