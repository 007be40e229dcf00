/*
 * Drives the arena ranking screen. On spawn it sets the title board, then either shows the ranking
 * snapshot time or, when the shared ranking list is empty, shows a no-data popup and leaves the
 * screen. Its back-key handler is pushed on spawn and popped on despawn, so those two calls must
 * stay paired. The sort popup reaches this component to update the search label and to start a new
 * ranking request through the attached data list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaRanking : MonoBehaviour
{
	private ArenaMain main_ = null;

	[SerializeField]
	private MenuPrefabBase			menu_base_;

	[SerializeField]
	private ArenaRankingDataList	data_list_;
	public ArenaRankingDataList	data_list { get{ return data_list_; } set{ data_list_ = value; } }

	[SerializeField]
	private UILabel time_text_;
	[SerializeField]
	private UILabel search_text_;
	
	/*
	   =========================================
	
	     初期化関係
	
	   =========================================
	*/
	void Awake()
	{
		// ArenaMain must exist in the scene under this name before this component wakes, because
		// OnSpawned uses main_ without a null check.
		GameObject obj = GameObject.Find( "ArenaMain" );
		main_ = obj.GetComponent<ArenaMain>();
	}
	
	// Use this for initialization
	void Start()
	{	
	}

	/*
	   =========================================
	
	     表示状態関係
	
	   =========================================
	*/
	void OnSpawned()
	{
		ArenaSystem arena_system = GameSystem.instance.data_system.arena_system;

		main_.SetNameBoard( "arena_title_ranking" );

		// ランキングデータがない場合、Popupを表示
		if( arena_system.ranking_list.Count <= 0 )
		{
			// With no entries, the popup waits for its close animation and then moves the menu to
			// BackButton, so no time label is set.
			StartCoroutine( PopupCoroutine() );
		}
		else
		{
			SetTimeLabel( arena_system.ranking_update_time );
		}

		GameSystem.instance.button_system.back_key.enabled = true;
		// This handler is popped again in OnDespawned, which keeps the back-key stack balanced
		// across spawns.
		GameSystem.instance.button_system.back_key.Push( PushBackKey );
	}

	void OnDespawned()
	{
		GameSystem.instance.button_system.back_key.Pop();
	}

	IEnumerator PopupCoroutine()
	{
		bool popup_closed = false;

		var popup_system = GameSystem.instance.popup_system;

		popup_system.param_ = new PopupParam() {
			popup_mode_ = PopupMode.Normal,
			header_text_key_ = "arena_ranking_nodata_title", 
			popup_text_key_ = "arena_ranking_nodata",
			ok_call_back_ = () =>
			{
				PopupClose();
			},
			end_animation_call_back_ = () =>
			{
				popup_closed = true;
			},
		};

		// The OK callback only asks the popup to close. The flag is set in the end-animation
		// callback, so the loop below waits until the close animation has finished before it
		// navigates.
		popup_system.OpenWindow();
		while( !popup_closed ) yield return null;


		menu_base_.NextState( "BackButton" );	// 戻る
	}

	void PopupClose()
	{
		PopupSystem popup_system = GameSystem.instance.popup_system;

		popup_system.Close();
	}

	public void SetTimeLabel( long in_time )
	{
		
		// A zero time counts as no timestamp and hides the label instead of formatting it.
		if( in_time == 0 )
		{
			time_text_.gameObject.SetActive( false );
			return ;
		}

		// For a time that converts to March 5, 09:07, the label reads "【 03/05 09:07時点 】". D2 pads
		// each field to two digits, and the year is left out.
		System.DateTime _date = Utility.fromUnixTime( in_time );

		int month = _date.Month;
		int day   = _date.Day;
		int hour  = _date.Hour;
		int min   = _date.Minute;

		time_text_.gameObject.SetActive( true );
		time_text_.text = "【 " + month.ToString( "D2" )
		                      + "/" + day  .ToString( "D2" )
		                      + " " + hour .ToString( "D2" )
		                      + ":" + min  .ToString( "D2" )
		                      + "時点 】"; 
	}

	public void SetSearchLabel( string in_search )
	{
		search_text_.text = in_search;
	}

	public void SetConnect()
	{
		// Starts a rank search rather than offset paging; the sort popup calls this once it has
		// closed.
		data_list_.DirectRankingConnect();
	}

	void PushSearch()
	{
		GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySESelect();

		menu_base_.NextState( "Search" );
	}


	// ドラッグ操作を取得
	void OnDrag(Vector2 in_move)
	{
	}
	
	/*
	   =========================================
	
	     終了処理関係
	
	   =========================================
	*/
	void PushBackKey()
	{
		ArenaSystem arena_system = GameSystem.instance.data_system.arena_system;

		// The back key is ignored unless the button system state is All.
		if( GameSystem.instance.button_system.state != ButtonState.All ) return ;

		arena_system.arena_sound_manager.PlaySECancel();

		menu_base_.NextState( "BackButton" );	// 戻る
	}
}
