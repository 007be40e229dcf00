/*
 * Holds the shared speedrun state read and written by the menu scripts in this document. These
 * include the selected party number, per-party dead flags and kizuna points, the buff values, area
 * and item lists, the floor data and the result totals. Most fields are exposed through
 * pass-through properties with no checks. SpeedrunMain resets the dead flags, party number, result
 * type, kizuna points, item list and result data when the speedrun menu starts.
 * MenuStrategyTeamManager reads is_dead_party_ and writes party_number when a party is selected
 * outside the shop.
 */
using UnityEngine;
using System.Collections.Generic;
using WebClient;
using WebClient.API;
using WebClient.API.speedrun;
using WebClient.API.quest;
using WebClient.API.character;
using WebClient.Struct;

public class SpeedrunSystem : MonoBehaviour {
#region 通常変数
	private List<AreaData> 						area_data_list_		= new List<AreaData>();
	private bool								end_adventure_		= false;
	private int									select_area_data_	= 0;
	private List<GetItemData>					get_item_data_		= new List<GetItemData>();
	private string								speedrun_top_banner_name_	= string.Empty;
	private int									flee_flag_ = 0;
	
	private bool								is_speedrun_		= false;
	private bool								is_update_			= false;
	private bool								is_revenge_			= false;
	private bool								is_first_floor_		= true;
	
	private WebClient.API.quest.startSpeedrunResponse	floor_data_ 		= new WebClient.API.quest.startSpeedrunResponse();
	private int									floor_id_;
	
	[SerializeField]
	private int									party_number_		= 0;
	
	// チェイン闘技場登録パーティのキズナポイント
	public int[]								is_party_kizuna_point = new int[3];
	
	// ダメージバフのための変数
	private int									attack_up						= 0;
	private int									defense_up						= 0;
	public SpeedrunResultType					result_type_; 
	public int									select_item_id;
	public bool 								is_success						= false;

	/// <summary>
	/// Replaced with a new, zeroed instance by SpeedrunMain.Start at the start of each run.
	/// </summary>
	public SpeedrunResult 						result_data 					= new SpeedrunResult();
	/// <summary>
	/// Indexed by party number, with one slot for each of the three parties.
	/// SpeedrunMain.ResetSpeedrunStatus sets every slot to false.
	/// </summary>
	public bool[]								is_dead_party_	= new bool[3];
	public List<SpeedrunActiveItem>				speedrun_active_item_ = new List<SpeedrunActiveItem>();
	
	// リセット確認
	[HideInInspector] public MenuQuestSpeedrunComeBackAPI menuQuestSpeedrunComeBackAPI = null;
	public int menuQuestSpeedrunComeBackAPI_Response_still = 0;
	
	// リタイア確認時
	[HideInInspector] public MenuSpeedrunRetireAPI menuSpeedrunRetireAPI = null;
	
	// ユーザー所持列問い合わせ
	[HideInInspector] public MenuGetProductListAPI menuGetProductListAPI = null;
	
	// チャレンジクエストのクリアチェック
	public int difficulty_max = 1;
	
	// チェインショップからアイテムを購入
	[HideInInspector] public MenuBuySpeedrunShopItemAPI menuBuySpeedrunShopItemAPI = null;
#endregion
	
#region プロパティ
	public bool end_adventure
	{
		get{ return end_adventure_; }
		set{ end_adventure_ = value; }
	}
	
	/// <summary>
	/// Set to true by SpeedrunMain.Start.
	/// </summary>
	public bool is_speedrun
	{
		get{ return is_speedrun_; }
		set{ is_speedrun_ = value; }
	}
	
	public bool is_revenge
	{
		get{ return is_revenge_; }
		set{ is_revenge_ = value; }
	}
	
	public bool is_update
	{
		get{ return is_update_; }
		set{ is_update_ = value; }
	}
	
	public int floor_id
	{
		get{ return floor_id_; }
		set{ floor_id_ = value; }
	}
	
	/// <summary>
	/// Reset to 0 by SpeedrunMain. Outside the shop, MenuStrategyTeamManager.SelectWindow sets it
	/// to the selected party's number.
	/// </summary>
	public int party_number
	{
		get{ return party_number_; }
		set{ party_number_ = value; }
	}

	/// <summary>
	/// Exposes the private attack_up field under a different name, with no checks.
	/// </summary>
	public int add_attack_up
	{
		get{ return attack_up; }
		set{ attack_up = value; }
	}
	
	public int add_defense_up
	{
		get{ return defense_up; }
		set{ defense_up = value; }
	}
	
	/// <summary>
	/// Starts as true and only changes when set through this property.
	/// </summary>
	public bool is_first_floor
	{
		get{ return is_first_floor_; }
		set{ is_first_floor_ = value; }
	}
	
	public WebClient.API.quest.startSpeedrunResponse floor_data
	{
		get{ return floor_data_; }
		set{ floor_data_ = value; }
	}
	
	public List<AreaData> area_data_list
	{
		get{ return area_data_list_; }
		set{ area_data_list_ = value; }
	}
	
	public int select_area_data
	{
		get{ return select_area_data_; }
		set{ select_area_data_ = value; }
	}
	
	/// <summary>
	/// Cleared in place by SpeedrunMain.Start, which keeps the same list instance.
	/// </summary>
	public List<GetItemData> get_item_data
	{
		get{ return get_item_data_; }
		set{ get_item_data_ = value; }
	}
	
	public string speedrun_top_banner_name
	{
		get{ return speedrun_top_banner_name_; }
		set{ speedrun_top_banner_name_ = value; }
	}
	
	public int flee_flag
	{
		get{ return flee_flag_; }
		set{ flee_flag_ = value; }
	}
#endregion
	
#region 共通クラス
	/// <summary>
	/// A plain container for the totals of one run. Every counter starts at zero and the item list
	/// starts empty.
	/// </summary>
	public class SpeedrunResult
	{
		public int 							chain_speedrun_point				= 0;					// チェインクリアスピードボーナス
		public int 							speed_bonus							= 0;					// チェインスピードボーナス数値
		public int 							total_player_turn_count				= 0;					// 合計プレイヤーターン数
		public int							chain_bonus							= 0;					// チェインボーナス数値
		public int							total_chain_count					= 0;					// 合計チェイン数
		public int							damage_bonus						= 0;					// チェインダメージボーナス数値
		public int							total_player_attack_damage			= 0;					// 合計プレイヤーダメージボーナス数値
		public int							get_exp								= 0;					// 獲得経験
		public int							total_exp							= 0;					// 合計経験値
		public int							rank_up								= 0;					// ランクアップ
		public int							get_point							= 0;					// 通常獲得ポイント
		public int							chain_strength_stone				= 0;					// チェイン獲得強化石
		public int							chain_friend_point					= 0;					// チェイン獲得フレンドポイント
		public int							speedrun_point						= 0;					// チャレンジ獲得ポイント
		public int							all_speedrun_point					= 0;					// チェイン合計獲得ポイント
		
		public List<GetItemData>			get_all_item_data					= new List<GetItemData>();	// 獲得アイテムデータ
	}
#endregion
}
