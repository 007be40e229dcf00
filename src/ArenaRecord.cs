/*
 * Shows the defence record screen. On spawn it sets the title, shows the player's score and spawns
 * a status panel in the Arena pool; if the record list is empty, it shows a no-data popup and then
 * leaves the screen. Plate buttons, forwarded by ArenaRecordList with an index into the record
 * list, either set up a revenge battle against that record's user and move to the Enemy state, or
 * fetch the rival's info and open a detail window. The back-key handler and the status panel are
 * both created on spawn and released on despawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaRecord : MonoBehaviour
{
	private ArenaMain main_;

	private ArenaSystem
		arena_system_;

	[SerializeField]
	private MenuPrefabBase			menu_base_;

	private ArenaGetRivalInfoConnect	rival_info_;

	[SerializeField]
	private Transform arena_status_prefab_;
	[SerializeField]
	private Transform status_parent_tr_	 = null;
	private Transform status_tr_;
	[SerializeField]
	private UILabel score_text_;

	[SerializeField]
	private Transform detail_new_prefab_;
	[SerializeField]
	private Transform spawn_connect_prefab_;


	/*
	   =========================================
	
	     初期化関係
	
	   =========================================
	*/

	// Use this for initialization
	void Awake()
	{
		GameObject obj = GameObject.Find( "ArenaMain" );
		main_ = obj.GetComponent<ArenaMain>();	

		// OnSpawned reads this again, so each spawn uses the current arena system.
		arena_system_ = GameSystem.instance.data_system.arena_system;
	}

	/*
	   =========================================
	
	     表示状態関係
	
	   =========================================
	*/
	void OnSpawned()
	{
		main_.SetNameBoard( "arena_title_defence_result" );

		arena_system_ = GameSystem.instance.data_system.arena_system;
		SetScore( arena_system_.self_data.score );

		// A new panel is spawned on every spawn, and OnDespawned returns it to the pool.
		status_tr_ = GameSystem.instance.pool_system.Spawn("Arena", arena_status_prefab_,Vector3.zero, Quaternion.identity, status_parent_tr_);
		status_tr_.localPosition 	= Vector3.zero;
		status_tr_.localScale 		= Vector3.one;

		// ディフェンス成功しなかった場合
		if( arena_system_.record_list.Count <= 0 )
		{
			StartCoroutine( PopupCoroutine() );
		}

		GameSystem.instance.button_system.back_key.enabled = true;
		GameSystem.instance.button_system.back_key.Push( PushBackKey );
	}

	void OnDespawned()
	{
		// The null check covers a despawn that happens before any panel was spawned.
		if( status_tr_ != null ) GameSystem.instance.pool_system.Despawn( "Arena", status_tr_, 0.0f );

		GameSystem.instance.button_system.back_key.Pop();
	}

	IEnumerator PopupCoroutine()
	{
		bool popup_closed = false;

		var popup_system = GameSystem.instance.popup_system;

		popup_system.param_ = new PopupParam() {
			popup_mode_ = PopupMode.Normal,
			header_text_key_ = "arena_record_nodata_title", 
			popup_text_key_ = "arena_record_nodata",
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


		// Runs only after the popup's close animation ends, so the screen closes itself when there
		// are no records.
		menu_base_.NextState( "BackButton" );	// 戻る
	}

	void PopupClose()
	{
		PopupSystem popup_system = GameSystem.instance.popup_system;

		popup_system.Close();
	}


	void SetScore( int in_num )
	{
		score_text_.text = in_num.ToString();
	}

	/*
	   =========================================
	
	     終了処理関係
	
	   =========================================
	*/
	void PushBackKey()
	{
		ArenaSystem arena_system = GameSystem.instance.data_system.arena_system;

		// Unlike the ranking screen, which accepts only All, this screen accepts the back key in
		// either the All or the Normal button state.
		if( GameSystem.instance.button_system.state != ButtonState.All && GameSystem.instance.button_system.state != ButtonState.Normal ) return;

		arena_system.arena_sound_manager.PlaySECancel();

		menu_base_.NextState( "BackButton" ); // 戻る
	}

	/*
	   =========================================
	
	     ボタンを押したときの動き
	
	   =========================================
	*/
	public void PushEnemy( int number )
	{
		arena_system_.arena_sound_manager.PlaySESelect();

		// number is the plate's position in record_list and indexes the list directly, so it must
		// be in range.
		arena_system_.select_enemy = number;

		arena_system_.select_enemy_base_data = arena_system_.record_list[number];
		
		
		BattleDataSystem battle_data_system = GameSystem.instance.data_system.battle_data_system;
			
		battle_data_system.battle_type = BattleDataSystem.BATTLE_TYPE.ARENA;
		battle_data_system.type = BattleDataSystem.Type.Normal;
			

		GameSystem.instance.data_system.arena_system.Enemy_Type = ArenaSystem.ENEMY_TYPE.kPVP;
		// The opponent and the defence record id come from the chosen record, and the win streak
		// comes from the player's own combo. Revenge is set true and the boss battle id is set to
		// 0.
		GameSystem.instance.data_system.arena_system.battle_Player_id = arena_system_.record_list[number].user_id_;
		GameSystem.instance.data_system.arena_system.boss_battle_id = 0;
		GameSystem.instance.data_system.arena_system.defense_record_id = arena_system_.record_list[number].battle_id_;
		GameSystem.instance.data_system.arena_system.defense_team = false;
		GameSystem.instance.data_system.arena_system.revenge = true;
		GameSystem.instance.data_system.arena_system.succession_win_count = arena_system_.self_data.combo;
		GameSystem.instance.data_system.arena_system.bonus_add_parameter = false;

		// Clears the quest result experience before the battle starts.
		GameSystem.instance.data_system.quest_data_system.result_data.exp = 0;

		main_.return_arena = true;

		menu_base_.NextState( "Enemy" );
	}

	public void PushDetail( int number )
	{
		arena_system_.arena_sound_manager.PlaySESelect();

		arena_system_.select_enemy = number;

		// The user id, party and base data are all taken from the same record, selected by the
		// stored index.
		arena_system_.select_enemy_id = arena_system_.record_list[arena_system_.select_enemy].user_id_;

		arena_system_.select_enemy_party = arena_system_.record_list[arena_system_.select_enemy].param_;

		arena_system_.select_enemy_base_data = arena_system_.record_list[arena_system_.select_enemy];
		
		// The connect component fetches rival info, and OpenDetailWindow polls it until it
		// finishes.
		Transform trans = GameSystem.instance.pool_system.Spawn( "Menu", spawn_connect_prefab_, Vector3.zero, Quaternion.identity, this.transform  );
		rival_info_ = trans.GetComponent<ArenaGetRivalInfoConnect>();
		rival_info_.Init();
		
		StartCoroutine( OpenDetailWindow() );
	}
	
	IEnumerator OpenDetailWindow()
	{
		while( rival_info_.IsConnect() ) yield return null;
		// If the fetch fails, no window is opened.
		if( !rival_info_.IsSuccess() ) yield break;

		Transform information = GameSystem.instance.pool_system.Spawn( "Menu", detail_new_prefab_, Vector3.zero, Quaternion.identity, this.transform  );
		
		// The window is a child of this screen. Using the negated y of this screen's local
		// position cancels the screen's vertical offset. Its y scale starts at 0.
		information.localPosition = new Vector3( 0.0f
		                                             , -this.transform.localPosition.y
		                                             , 0.0f
		                                             );
		information.localScale = new Vector3( 1.0f, 0.0f, 1.0f );

		ArenaPvpNewDetailWindow window = information.GetComponent<ArenaPvpNewDetailWindow>();
		
		// Uses select_enemy, which PushDetail stored before starting the fetch.
		window.SetDetail( arena_system_.record_list[arena_system_.select_enemy]);

		yield return null;
	}
}
