/*
 * Shows one party on the strategy menu: a team label, character icons spawned from the "Menu" pool
 * into the slots in parent_list_, and a selection cursor. SetParty fills the window and sets its
 * state. An empty party, or one marked dead in the speedrun system, is grayed out and its collider
 * is disabled, so it cannot be tapped. A tap calls PushWindow, which sends the window back through
 * the callback from SetParty. In the shop, UpdateIcon passes EndShop to each icon so the shop
 * callback receives this party's number. A long tap on an icon opens one shared skill information
 * window.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.UI;

public class MenuStrategyTeamWindow : MonoBehaviour
{
	public StrategyPartyData								party_data_						= null;
	
	[SerializeField]
	private Common.UI.ButtonObj								button_							= null;
	[SerializeField]
	private UILabel											team_label_						= null;
	[SerializeField]
	private UILabel											party_number_label_				= null;
	[SerializeField]
	private GameObject										cursor 							= null;
	[SerializeField]
    private GameObject 										non_select_label_object_		= null;
	[SerializeField]
	private List<ExternalizedUILabel> 						non_open_label_list_			= null;
	[SerializeField]
	private List<LocalizeUILabel> 							non_open_localize_list_			= null;
	[SerializeField]
    private ExternalizedUILabel 							non_set_label_					= null;
	
	[SerializeField]
	private GameObject										gray_out_						= null;
	[SerializeField]
	private BoxCollider										collider_						= null;
	[SerializeField]
	private Transform										icon_prefab_					= null;
	[SerializeField]
	private Transform 										skill_information_window_prefab_= null;
	
	public List< Transform >								icon_trans_						= new List<Transform>();
	private List< MenuStrategyCharacterIcon >				icon_list_						= new List<MenuStrategyCharacterIcon>();
	
	public List< Transform >								parent_list_					= new List< Transform >(); 
	
	private StrategyShopEndCallBack							shop_call_back_					= null;
	private StrategyTeamWindowCallBack						call_back_						= null;
	private PoolSystem 										pool_							= null;
	private SkillInformationWindow							window_							= null;
	
	/// <summary>
	/// number is the window's position in the list and drives the labels. data.number is the party
	/// id, used to check the dead flags.
	/// </summary>
	public void SetParty( StrategyPartyData data, int number, StrategyTeamWindowCallBack call_back  )
	{
		party_data_ = data;
		call_back_ = call_back;
		pool_ = GameSystem.instance.pool_system;
		
		team_label_.text = "チーム" + ( number + 1 ).ToString();
		
		// Zero-padded to two digits: index 0 shows "01", and index 9 shows "10".
		party_number_label_.text = string.Format( "{0:D2}", number + 1 );
	
		int i = 0;
		
		// Icons from an earlier SetParty are returned to the pool before new ones are spawned into
		// the slots.
		Reset();
					
		// An empty party shows only the not-set label and cannot be tapped, because its collider
		// is disabled.
		if( data.character_data_.Count == 0 )
		{
			gray_out_.SetActive( true );
			collider_.enabled = false;
			non_select_label_object_.SetActive( false );
			non_set_label_.gameObject.SetActive( true );
			non_set_label_.color = Color.gray;
		}
		else
		{
			non_select_label_object_.SetActive( true );
			non_set_label_.gameObject.SetActive( false );
		
			foreach( StrategyCharacterData character in data.character_data_ )
			{
				// The i-th character goes into the i-th slot, so parent_list_ needs at least as
				// many slots as the party has characters.
				Transform icon_clone_ = pool_.Spawn( "Menu", icon_prefab_, new Vector3(), new Quaternion(), parent_list_[ i ] );
				icon_clone_.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
				icon_clone_.localScale = new Vector3( 1,1,1 );
				icon_trans_.Add( icon_clone_ );
				
				MenuStrategyCharacterIcon Icon_class = icon_clone_.GetComponent<MenuStrategyCharacterIcon>();
				Icon_class.SetCharacter( character );
				
				//=========================================================================
				//タップ処理
				Icon_class.long_tap_call_back_ = LongTapIcon;
				//=========================================================================
				
				icon_list_.Add( Icon_class );
				i++;
			}
			
			//===============================================================
			if( GameSystem.instance.data_system.speedrun_system.is_dead_party_[data.number] )
			{
				// A dead party keeps its icons but is grayed out and made untappable. Its second
				// label shows the all_dead_party key in red, and every icon is put into its down
				// state.
				gray_out_.SetActive( true );
				collider_.enabled = false;
				
				non_open_localize_list_[ 0 ].Key = string.Empty;
				non_open_label_list_[ 0 ].color = Color.red;
				
				non_open_localize_list_[ 1 ].Key = "all_dead_party";
				non_open_label_list_[ 1 ].color = Color.red;
				non_open_label_list_[ 1 ].transform.localPosition = new Vector3( non_open_label_list_[ 1 ].transform.localPosition.x, 0, 0 );
				
				foreach( MenuStrategyCharacterIcon icon in icon_list_ )
				{
					icon.DownIcon();
				}
			}
			else
			{
				gray_out_.SetActive( false );
				collider_.enabled = true;
			}
			//===============================================================
		}
	}
	
	public void LongTapIcon( StrategyCharacterData icon )
	{
		// The skill window is spawned only on the first long tap, under the center anchor of the
		// StrategyMain object. Later taps reopen the same instance with the new character's
		// equipment.
		if( window_ == null )
		{
			PoolSystem pool_sys = GameSystem.instance.pool_system;
			Transform window_clone = null;
			window_clone = pool_sys.Spawn("Menu", skill_information_window_prefab_, Vector3.zero, Quaternion.identity, null);
			window_clone.parent = GameObject.Find("/StrategyMain").GetComponent<StrategyMain>().prefab_manager_.GetAnchor(Anchor.Centor);
			window_clone.transform.localPosition = Vector3.zero;
			window_clone.transform.localScale = new Vector3(1,0,1);
		
			window_ =  window_clone.GetComponent< SkillInformationWindow >();
			window_.Open( icon.weapon_, icon.costume_ );
		} 
		else
		{
			window_.Open( icon.weapon_, icon.costume_ );
		}
	}
	
	public void UpdateIcon( int value , List<BattleParam.CharacterParam> param_, StrategyShopEndCallBack call_back, Transform effect )
	{
		shop_call_back_ = call_back;
		
		// Icons, character_data_ and param_ are matched by index. Each icon gets EndShop as its
		// completion callback.
		for( int i = 0 ; i < icon_list_.Count ; i++ )
		{
			StrategyCharacterData icon_data_ = party_data_.character_data_[ i ];
			
			icon_list_[ i ].UpdateHP( icon_data_, value, param_[ i ], EndShop, effect );
		}
	}
	
	public void EndShop()
	{
		// Reports this window's party number to the callback saved by UpdateIcon.
		shop_call_back_( party_data_.number );
	}
	
	public void ReloadIcon( StrategyPartyData data )
	{
		party_data_ = data;
		
		// Only refreshes the HP gauges of the icons that already exist. No icons are added or
		// removed here.
		for( int i = 0 ; i < icon_list_.Count ; i++ )
		{
			icon_list_[ i ].SetHPGauge( party_data_.character_data_[ i ] );
		}
	}
	
	public void PushWindow()
	{
		// A window whose SetParty has not set a callback plays no sound and does nothing.
		if( call_back_ != null )
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
			call_back_( this );
		}
	}
	
	public void SetSelect( bool select )
	{
		cursor.SetActive( select );
		
		// The not-selected label is hidden on the selected window, and it is always hidden on an
		// empty party.
		if( party_data_.character_data_.Count == 0 )
		{
			non_select_label_object_.SetActive( false );
		}
		else
		{
			non_select_label_object_.SetActive( !select );
		}
	}
	
	public void SetButtonType( ButtonState state )
	{
		button_.state = state;
	}
	
	public void Reset()
	{
		// Icons are returned to the "Menu" pool with no delay.
		foreach( MenuStrategyCharacterIcon icon_obj in icon_list_ )
		{
			pool_.Despawn( "Menu", icon_obj.transform, 0 );
		}
		
		icon_list_.Clear();
	}
}
