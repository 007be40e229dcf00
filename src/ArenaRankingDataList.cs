/*
 * Fills a pooled scroll list with one plate per entry of the shared ranking list, and refetches
 * rankings when a drag ends near either end of the list. A drag at an edge shifts the search
 * offset by half the view width and requests that page; a direct request re-searches by the
 * selected rank. While a request runs, the scroll collider is disabled and a connect window is
 * shown. Afterwards the list is rebuilt only if more than LIMIT_RELOAD entries came back;
 * otherwise the previous list and search settings are restored and a no-data popup is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaRankingDataList : MenuPrefabBase
{
	private const int GRID_HEIGHT = 160;

	/// <summary>
	/// A reload must return more than this many entries, so 6 or more, to replace the shown list.
	/// </summary>
	private const int LIMIT_RELOAD = 5;

	/// <summary>
	/// Copy of the ranking list taken before each request; it is restored when a reload returns too
	/// few entries.
	/// </summary>
	private List<ArenaRankingData> before_ranking_list_ = null;

	[SerializeField]
	private Transform	parent_pos_ = null;
						Transform parent_pos   { get{ return parent_pos_; } }
	private PoolSystem	pool_;
	public 	Transform	prefab_;
	[SerializeField]
	private UIScrollBar	scroll_bar_= null;
	[SerializeField]
	private ScrollList	scroll_list_ = null;
	[SerializeField]
	private Transform	scroll_list_tr_;
						Transform scroll_list_tr   { get{ return scroll_list_tr_; } }
	[SerializeField]
	private MenuDragScrollView drag_view_;
	[SerializeField]
	private BoxCollider	scroll_col_ = null;

	private ArenaGetRankingListConnect ranking_connect_;
	[SerializeField]
	private Transform	spawn_connect_prefab_;

	List<ArenaRankingPlate> plate_list_ = new List<ArenaRankingPlate>();

	private ArenaSystem arena_system_;

	private ArenaRanking ranking_ = null;
	/// <summary>
	/// Found by name on first use and cached.
	/// </summary>
	private ArenaRanking ranking  {
		get{
			if( ranking_ == null )
			{
				ranking_ = GameObject.Find( "ArenaRanking" ).GetComponent<ArenaRanking>();
			}
			return ranking_;
		}
	}

	void Start()
	{
		arena_system_ = GameSystem.instance.data_system.arena_system;
		pool_ = GameSystem.instance.pool_system;

		// Of these two hooks, only the drag-finished handler starts reloads.
		drag_view_.scrollView.onDragStarted = OnDragStarted;
		drag_view_.scrollView.onDragFinished = OnDragFinished;
		
		InitList();
	}

	void InitList()
	{
		StartCoroutine( SetRankingList() );
	}

	IEnumerator SetRankingList()
	{
		// Clears the scroll list's Menu entries before spawning one plate per ranking entry in
		// list order.
		scroll_list_.DestroyAll( "Menu" );
		foreach( ArenaRankingData data in arena_system_.ranking_list )
		{			
			Transform trans_ = null;
			trans_ = pool_.Spawn( "Menu", prefab_, Vector3.zero, Quaternion.identity, null  );
			ArenaRankingPlate plate = trans_.GetComponent<ArenaRankingPlate>();

			plate.SetPlate( data
			              , PushEnemy
						  , PushDetail
						  );
			scroll_list_.SetList( trans_ );
			plate_list_.Add( plate );

		}
		scroll_list_.AlignmentList();

		yield return null;
	}

	/// <summary>
	/// Despawns every plate recorded in plate_list_ and empties the list.
	/// </summary>
	public void Reset()
	{
		foreach( ArenaRankingPlate plate in plate_list_ )
		{
		    pool_.Despawn( "Menu", plate.transform, 0.0f );
		}
		plate_list_.Clear();
	}

	public void PushEnemy( ArenaRankingPlate prate, int number )
	{
	}

	public void PushDetail( ArenaRankingPlate prate, int number )
	{
	}

	void Update()
	{
	}

    // ドラッグ操作を取得
    void OnDrag(Vector2 in_move)
    {
    }

	void OnDragStarted()
	{

	}

	void OnDragFinished()
	{
		// Top edge: the bar is at or below 0.01 and the offset is above 1. The current offset is
		// saved for rollback, then moved back by half the view width, but never below 1. If
		// RANKING_VIEW_WIDTH were 20, offset 15 would become 5, and offset 8 would become -2 and
		// then be clamped to 1.
		if( scroll_bar_.value <= 0.01f && arena_system_.select_search_offset > 1 )
		{
			//引き続き検索せずオフセットを変える！

			arena_system_.ranking_search_mode_offset = true;

			int offset = arena_system_.select_search_offset;

			arena_system_.before_select_search_offset = offset;

			offset -= arena_system_.RANKING_VIEW_WIDTH / 2;

			if(offset <= 0)
			{
				offset = 1;
			}

			arena_system_.select_search_offset = offset;

			RankingConnect( true );
		}

		// Bottom edge: the offset moves forward by half the view width and is capped at 5000000,
		// the same value as the largest preset rank in the sort popup.
		if( scroll_bar_.value >= 0.99f )
		{
			//引き続き検索せずオフセットを変える！

			arena_system_.ranking_search_mode_offset = true;
			
			int offset = arena_system_.select_search_offset;
			
			arena_system_.before_select_search_offset = offset;
	
			offset += arena_system_.RANKING_VIEW_WIDTH / 2;

			if(offset > 5000000)
			{
				offset = 5000000;
			}

			arena_system_.select_search_offset = offset;

			RankingConnect( true );
		}
	}

	void OnMoveEndPickup()
	{
	}

	public void DirectRankingConnect()
	{
		arena_system_.ranking_search_mode_offset = false;

		RankingConnect( false );
	}

	void RankingConnect( bool offset )
	{
		// Dragging stays off while the request runs. Every exit path of both reload coroutines
		// turns the collider back on.
		scroll_col_.enabled = false;

		before_ranking_list_ = new List<ArenaRankingData>( arena_system_.ranking_list );

		// 接続ウインドウ
		Transform trans = GameSystem.instance.pool_system.Spawn( "Menu", spawn_connect_prefab_, Vector3.zero, Quaternion.identity, this.transform  );
		ranking_connect_ = trans.GetComponent<ArenaGetRankingListConnect>();
		ranking_connect_.Init();

		// true means offset paging after a drag; false means a fresh rank search.
		if( offset )
		{
			StartCoroutine( RankingReloadOffset() );
			return ;
		}

		StartCoroutine( RankingReload() );
	}

	IEnumerator RankingReloadOffset()
	{
		while( ranking_connect_.IsConnect() ) yield return null;
		// On failure the connect window is despawned and the scroll collider re-enabled before the
		// coroutine exits.
		if( !ranking_connect_.IsSuccess() )
		{
			GameSystem.instance.pool_system.Despawn( "Menu", ranking_connect_.transform, 0.0f );
			scroll_col_.enabled = true;
			yield break;
		}

		// 最後までスクロールした場合 ( 自分の近くのデータがない場合 ) は元に戻します
		if( arena_system_.ranking_list.Count > LIMIT_RELOAD )
		{
			// Enough entries came back, so the plates are rebuilt from the new list.
			InitList();
		}
		else
		{
			//データがない場合元にもどす

			arena_system_.select_search_offset = arena_system_.before_select_search_offset;


			// Restores a copy of the pre-request list together with the saved offset, so the view
			// matches what was shown before the drag.
			arena_system_.ranking_list	 = new List<ArenaRankingData>( before_ranking_list_ );


			StartCoroutine( PopupCoroutine() );
		}

		// The connect window is despawned after the outcome is handled; the popup coroutine keeps
		// running on its own.
		if( ranking_connect_ != null ) GameSystem.instance.pool_system.Despawn( "Menu", ranking_connect_.transform, 0.0f );

		yield return null;

		// Waits one frame before re-enabling dragging and placing the scroll bar.
		scroll_col_.enabled = true;


		// Offset 1 is the first page, so the bar goes to the top. Any other offset centres it at
		// 0.5, between both edge thresholds, so the user can page in either direction.
		if(arena_system_.select_search_offset == 1)
		{
			scroll_bar_.value = 0.0f;
		}
		else
		{
			scroll_bar_.value = 0.5f;
		}
	}


	IEnumerator RankingReload()
	{
		while( ranking_connect_.IsConnect() ) yield return null;
		if( !ranking_connect_.IsSuccess() )
		{
			GameSystem.instance.pool_system.Despawn( "Menu", ranking_connect_.transform, 0.0f );
			scroll_col_.enabled = true;
			yield break;
		}

		// 最後までスクロールした場合 ( 自分の近くのデータがない場合 ) は元に戻します
		if( arena_system_.ranking_list.Count > LIMIT_RELOAD )
		{
			InitList();
		}
		else
		{
			//データがない場合元にもどす

			ranking.SetSearchLabel(arena_system_.before_select_search_rank_button );

			arena_system_.select_search_rank	= arena_system_.before_select_search_rank;
			arena_system_.select_search_rank_button	= arena_system_.before_select_search_rank_button;

			arena_system_.ranking_list	 = new List<ArenaRankingData>( before_ranking_list_ );


			StartCoroutine( PopupCoroutine() );
		}

		if( ranking_connect_ != null ) GameSystem.instance.pool_system.Despawn( "Menu", ranking_connect_.transform, 0.0f );

		yield return null;

		scroll_col_.enabled = true;


		if(arena_system_.select_search_rank == 1)
		{
			scroll_bar_.value = 0.0f;
		}
		else
		{
			scroll_bar_.value = 0.5f;
		}
	}

	/// <summary>
	/// Unlike the screen's own popup, this one does not navigate after closing; the list stays on
	/// the restored data.
	/// </summary>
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

		popup_system.OpenWindow();
		while( !popup_closed ) yield return null;
	}

	void PopupClose()
	{
		PopupSystem popup_system = GameSystem.instance.popup_system;

		popup_system.Close();
	}
}
