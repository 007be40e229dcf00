/*
 * Rank-search chooser for the ranking screen. Each preset button saves the previous search rank
 * and label, sets a new rank and label, updates the ranking screen's label, and closes the popup.
 * Once the close completes, it asks the ranking screen to fetch and returns the menu to Back. The
 * saved values let the data list roll back when the fetch returns too few entries. The back key or
 * back button closes the popup without searching.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaRankingPopup : PopupBase
{
	private bool       is_start = false;

	private ArenaMain    main_ = null;
	private ArenaMain    main  {
		get{
			if( main_ == null )
			{
				main_ = GameObject.Find( "ArenaMain" ).GetComponent<ArenaMain>();
			}
			return main_;
		}
	}

	[SerializeField]
	private MenuPrefabBase menu_base_;

	private ArenaRanking ranking_ = null;
	private ArenaRanking ranking {
		get{
			if( ranking_ == null )
			{
				ranking_ = GameObject.Find( "ArenaRanking" ).GetComponent<ArenaRanking>();
			}
			return ranking_;
		}
	}

	private ArenaSystem arena_system_;
	private ArenaSystem arena_system {
		get{
			if( arena_system_ == null )
			{
				arena_system_ = GameSystem.instance.data_system.arena_system;
			}
			return arena_system_;
		}
	}

	/*
	   =========================================
	
	     表示状態関係
	
	   =========================================
	*/
	void Start()
	{
		GameObject obj = GameObject.Find( "ArenaMain" );
		main_ = obj.GetComponent<ArenaMain>();
		// Starts with a y scale of 0 before Open is called.
		transform.localScale    = new Vector3( 1.0f, 0.0f, 1.0f );

		Open();
		// Set only after the first Open. On first activation OnEnable runs before Start, so this
		// flag makes OnEnable replay the open, with its sound, only on later enables.
		is_start = true;
		StartCoroutine(Opened());
	}

	/// <summary>
	/// Waits until the open animation reports that it has ended; nothing follows the wait.
	/// </summary>
	IEnumerator Opened()
	{
		while( true )
		{
			if(_animation.isEnd())
			{
				break;
			}
			yield return null;
		}

		yield return null;
	}

	void OnEnable()
	{
		if( is_start )
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0006",false);
			Open();

			StartCoroutine(Opened());
		}
	}

	/*
	   =========================================
	
	     終了処理関係
	
	   =========================================
	*/
	protected override void OnBackKey()
	{
		PushBack();
	}
	public void PushBack()
	{
		GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySECancel();

		Close( BackButtonCallBack );

	}

	void BackButtonCallBack()
	{
		menu_base_.NextState( "Back" );
	}
	
	/*
	   =========================================
	
	     ソート
	
	   =========================================
	*/
	void PushSort01()
	{
		// Searches around the player's own rank and labels the button with the self text instead
		// of a number.
		PushSort( arena_system.self_data.rank, true );
	}

	void PushSort02()
	{
		// Fixed preset ranks; these and PushSort01 all funnel into PushSort.
		PushSort( 1, false );
	}

	void PushSort03()
	{
		PushSort( 100, false );
	}

	void PushSort04()
	{
		PushSort( 500, false );
	}

	void PushSort05()
	{
		PushSort( 1000, false );
	}

	void PushSort06()
	{
		PushSort( 5000, false );
	}

	void PushSort07()
	{
		PushSort( 10000, false );
	}

	void PushSort08()
	{
		PushSort( 50000, false );
	}

	void PushSort09()
	{
		PushSort( 100000, false );
	}

	void PushSort10()
	{
		PushSort( 500000, false );
	}

	void PushSort11()
	{
		PushSort( 1000000, false );
	}

	void PushSort12()
	{
		PushSort( 5000000, false );
	}

	void PushSort( int rank, bool self )
	{
		// Saved before being overwritten. These are the values restored when the resulting fetch
		// returns too few entries.
		arena_system.before_select_search_rank_button = arena_system.select_search_rank_button;
		arena_system.before_select_search_rank = arena_system.select_search_rank;

		arena_system.select_search_rank = rank;

		string button = string.Empty;

		if(self)
		{
			TextManager.TextData text_data = GameSystem.instance.text_manager.GetTextData( "arena_ranking_self" );
		
			button = text_data.text;
		}
		else
		{
			TextManager.TextData text_data = GameSystem.instance.text_manager.GetTextData( "arena_rank" );
		
			// For PushSort04 the rank is 500, and the label is the arena_rank text formatted with
			// 500.
			button = string.Format( text_data.text , arena_system.select_search_rank );
		}

		arena_system.select_search_rank_button = button;

		GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySESelect();
		ranking.SetSearchLabel( arena_system.select_search_rank_button );

		// The fetch starts in the close callback, only after the popup has finished closing.
		Close( SortButtonCallBack );
	}

	void SortButtonCallBack()
	{
		ranking.SetConnect();
		menu_base_.NextState( "Back" );
	}
}
