/*
 * Builds and runs the list of party windows on the strategy menu. CreateTeamWindow spawns one
 * MenuStrategyTeamWindow from the "Menu" pool for each party and stacks the windows vertically. It
 * hands every window SelectWindow as its tap callback, so a tap on one window comes back here and
 * the other windows are deselected. The selected party is held in select_party_, and outside the
 * shop its number is also written to the speedrun system. UpDateDetail and GetPartyData look up
 * windows by party number, so window_list_ has to stay in the same order as the party list it was
 * built from.
 */
using UnityEngine;
using System.Collections.Generic;
	
public class MenuStrategyTeamManager : MonoBehaviour
{
	public StrategyPartyData			select_party_ = null;
	
	[SerializeField]
	private Transform					window_prefab_		= null;
	[SerializeField]
	private float						window_space_		= 0;
	[SerializeField]
	private Vector2						window_pos_			= new Vector2();
	
	private List<MenuStrategyTeamWindow>			window_list_		= new List<MenuStrategyTeamWindow>();
	public List<bool>								end_animation_flag_ = new List<bool>();
	
	private PoolSystem						pool_				= null;
	
	public bool								is_shop_			= false;
	public bool								all_animation_end_	= false;
	
	/// <summary>
	/// Run this once per window set. Each call appends new windows to window_list_ and new flags to
	/// end_animation_flag_, and it keeps what was added before.
	/// </summary>
	public void CreateTeamWindow( List<StrategyPartyData> party_data, StrategyMain main )
	{
		pool_ = GameSystem.instance.pool_system;
		SpeedrunSystem speedy_system = GameSystem.instance.data_system.speedrun_system;
		
		int select_party =GameSystem.instance.data_system.user_param.select_party_id;
		int i = 0;
		int alternate_party_num = 0;
		bool is_alternate = false;
		
		foreach( StrategyPartyData data in party_data )
		{
			Transform clone_window = pool_.Spawn( "Menu", window_prefab_, new Vector3(), new Quaternion(), this.transform );
			// Windows stack from window_pos_ in steps of window_space_. For example, with y at 100
			// and a space of -120, the first three windows land at 100, -20 and -140.
			clone_window.localPosition = new Vector3( window_pos_.x, window_pos_.y + ( i * window_space_ ), 0 );
			clone_window.localScale = new Vector3( 1, 1, 1 );
			main.party_window_trans_.Add( clone_window );

			// Remembers the number of the first party that is not marked dead. It is the fallback
			// selection if the saved party is dead, and it stays 0 when every party is dead.
			if( !speedy_system.is_dead_party_[data.number] && !is_alternate )
			{
				alternate_party_num = data.number;
				is_alternate = true;
			}
			
			end_animation_flag_.Add( false );
			
			MenuStrategyTeamWindow team_window =  clone_window.GetComponent< MenuStrategyTeamWindow >();
			team_window.SetParty( data, i, SelectWindow );
			window_list_.Add( team_window );
			i++;
		}
		
		
		// The saved selection is used unless that party is dead. The fallback number is used as a
		// list index, which assumes party numbers match window order.
		if( speedy_system.is_dead_party_[select_party] )
		{
			SelectWindow( window_list_[ alternate_party_num ] );
		}
		else
		{
			SelectWindow( window_list_[ select_party ] );
		}
	}
	
	public void ReloadTeamWindow( List<StrategyPartyData> party_data, int num )
	{
		int i = 0;
		for( int j = 0; j < end_animation_flag_.Count; j++ )
		{
			if ( !end_animation_flag_[j] )
			{
				break;
			}
		}
		
		all_animation_end_ = true;
		
		if( all_animation_end_ )
		{
			// Icons are reloaded in list order, so the i-th party in party_data refreshes the i-th
			// window.
			foreach( StrategyPartyData data in party_data )
			{
				window_list_[ i ].ReloadIcon( data );
				i++;
			}
		}
	}
	
	/// <summary>
	/// Windows are matched by reference. Every other window gets SetSelect(false), so at most one
	/// cursor is shown.
	/// </summary>
	public void SelectWindow( MenuStrategyTeamWindow push_window )
	{
		foreach( MenuStrategyTeamWindow window in window_list_ )
		{
			if( window == push_window )
			{
				window.SetSelect( true );
				select_party_ = window.party_data_;
				if( !is_shop_ )
				{
					GameSystem.instance.data_system.speedrun_system.party_number = select_party_.number;
				}
			}
			else
			{
				window.SetSelect( false );
			}
		}
	}
	
	public void SetButtonType( ButtonState state )
	{
		foreach( MenuStrategyTeamWindow window in window_list_ )
		{
			window.SetButtonType( state );
		}
	}
	
	public void UpDateDetail( int value, StrategyShopEndCallBack call_back, Transform effect = null )
	{
		// Both the battle parameters and the target window are looked up by the selected party's
		// number, so a party must already be selected.
		List<BattleParam.CharacterParam> param_	= GameSystem.instance.data_system.battle_data_system.GetPartyData( select_party_.number ).param_list;
		
		int party_number	= select_party_.number;
		window_list_[ party_number ].UpdateIcon( value, param_, call_back, effect );
	}
	
	public StrategyPartyData GetPartyData( int num )
	{
		return window_list_[ num ].party_data_;
	}
}
