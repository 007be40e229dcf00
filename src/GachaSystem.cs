/*
 * Turns server gacha responses into menu data held on this component: a list of banners with price
 * buttons and pickup previews, a lineup per lottery, and the items from a pull. There are two
 * families of converters, one for the lottery API (ConvGachaData, ConvGachaLineupData,
 * ConvGachaLotteryData) and one for the older gatsha API (the ConvOld methods). A list conversion
 * clears and rebuilds gacha_data_list_, and a lineup conversion then fills the lineup_ of entries
 * already in that list, so the list has to be converted first. Pull conversions rebuild
 * get_item_list_, recompute max rarity, append each pulled costume or weapon to the user's owned
 * lists, and finish by recomputing get_still_flag_. The item kind comes from an id's leading
 * digits, and display names come from the text manager under key prefixes.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GachaSystem : MonoBehaviour {
	/// <summary>
	/// Placeholder shown in empty skill and passive slots, and returned by GetNameFromId when no
	/// text exists for a key.
	/// </summary>
	const string default_skill_name = "なし";

	/// <summary>
	/// These ids are compared with a price entry's pay_item to pick the button's currency, and are
	/// used to find the user's own gem and friend item entries.
	/// </summary>
	public const int ITEM_ID_GEM		= 70100003;	//ジェム
	public const int ITEM_ID_FRIEND		= 70600001;	//フレンド

	/// <summary>
	/// Set only by the list converters, and only after their input passes the result and count
	/// check.
	/// </summary>
	private float last_recieved_time_ = 0.0f;
	public float last_recieved_time { 
		get { return last_recieved_time_; }
		set { last_recieved_time_ = value; }
	}

	private bool pickup_move_ = true;
	public bool pickup_move { 
		get { return pickup_move_; }
		set { pickup_move_ = value; }
	}

	/// <summary>
	/// CheckLotteryData recomputes this at the end of every pull conversion. It is true when at
	/// least one pulled item kept its still flag after duplicate still ids were cleared.
	/// </summary>
	private bool get_still_flag_ = false;
	public bool get_still_flag { 
		get { return get_still_flag_; }
		set { get_still_flag_ = value; }
	}

	private MenuGachaData select_data_;
	private int select_lineup_id_;
	private int select_gacha_index_;
	private int select_button_id_;
	/// <summary>
	/// Every pull conversion sets this to true. Nothing in this class sets it back to false.
	/// </summary>
	private bool use_lottery_ = false;
	/// <summary>
	/// Pull conversions reset and raise max_rarity through
	/// GameSystem.instance.data_system.gacha_system, not through this instance directly. They
	/// update this field only when that reference is this component.
	/// </summary>
	private int max_rarity_ = 0;
	/// <summary>
	/// Rebuilt from scratch by each list conversion. Lineup conversions fill lineup_ on its entries
	/// in place.
	/// </summary>
	private List<MenuGachaData> gacha_data_list_ = new List<MenuGachaData>();
	/// <summary>
	/// Cleared at the start of every successful pull conversion and filled in pull order.
	/// </summary>
	private List<GetGachaItemData> get_item_list_ = new List<GetGachaItemData>();
	private GachaSoundManager gacha_sound_manager_ = new GachaSoundManager();

	/// <summary>
	/// The list converters fill these from the user item list in the response. They are set to 0
	/// when the response carries no user item list.
	/// </summary>
	private int user_friend_;
	private int user_gem_;

	public int select_gacha_index { 
		get { return select_gacha_index_; }
		set { select_gacha_index_ = value; }
	}

	public int select_button_id { 
		get { return select_button_id_; }
		set { select_button_id_ = value; }
	}
	public MenuGachaData select_data { 
		get { return select_data_; }
		set { select_data_ = value; }
	}
	public int select_lineup_id { 
		get { return select_lineup_id_; }
		set { select_lineup_id_ = value; }
	}
	public bool use_lottery { 
		get { return use_lottery_; }
		set { use_lottery_ = value; }
	}
	public int max_rarity { 
		get { return max_rarity_; }
		set { max_rarity_ = value; }
	}

	public int user_friend { 
		get { return user_friend_; }
		set { user_friend_ = value; }
	}
	public int user_gem { 
		get { return user_gem_; }
		set { user_gem_ = value; }
	}

	public List< MenuGachaData > gacha_data_list { 
		get { return gacha_data_list_; }
		set { gacha_data_list_ = value; }
	}

	public List< GetGachaItemData > get_item_list { 
		get { return get_item_list_; }
		set { get_item_list_ = value; }
	}

	public GachaSoundManager gacha_sound_manager { 
		get { return gacha_sound_manager_; }
		set { gacha_sound_manager_ = value; }
	}

	/// <summary>
	/// Returns false and changes nothing when in_result is 0 or the list is empty. A null list
	/// throws on Count. Otherwise it replaces gacha_data_list_ with one entry per lottery and
	/// returns true. Passing a null in_user_list zeroes the cached friend and gem counts and leaves
	/// user_param untouched.
	/// </summary>
	public bool ConvGachaData( int in_result, List< WebClient.Struct.LotteryList > in_gatsha_list, WebClient.Struct.GatshaUserItemList in_user_list, float recieved_time ){
		UserParam up = GameSystem.instance.data_system.user_param;

		if(in_result == 0 || in_gatsha_list.Count <= 0 ){ 
			Debug.LogWarning( "ガチャリスト読み込み失敗");
			return false;
		}

		last_recieved_time = recieved_time;

		//フレンド数 ジェム取得
		if( in_user_list != null ){
			// The user's item list must already hold an entry with ITEM_ID_FRIEND. List.Find
			// returns null when none matches, and this assignment would then throw.
			up.item_list.Find(s_ => s_.id == ITEM_ID_FRIEND).item_count = in_user_list.friend_point_count; 
			up.coin = in_user_list.coin_count;
			user_friend_ = up.item_list.Find(s_ => s_.id == ITEM_ID_FRIEND).item_count;
			// The gem count is copied from the response only when the user already has a gem item
			// entry. Otherwise it is 0, and user_param's gem entry is never written here.
			UserItemParam item = up.get_item_data( ITEM_ID_GEM );
			if( item != null ){
				user_gem_ = in_user_list.gem_count;
			}else{
				user_gem_ = 0;
			}
		}else{
			user_friend_ = 0;
			user_gem_ = 0;
		}
			
		
		// x is the pickup's column within one lottery and y is the lottery's row. They become
		// model_x_ and model_y_. A pickup skipped by continue does not advance x: for pickups A, a
		// missing B and C, A gets 0 and C gets 1.
		int x = 0;
		int y = 0;
		gacha_data_list_.Clear();
		foreach( WebClient.Struct.LotteryList gatshaData in in_gatsha_list ){

			MenuGachaData gachaData = new MenuGachaData();
			// This API supplies no schedule id or start time, so both are 0 and only end_time
			// comes from the server.
			gachaData.id_ = 0;
			gachaData.lottery_id_ = gatshaData.lottery_id;
			gachaData.banner_b_url_ = gatshaData.main_banner;
			gachaData.banner_s_url_ = gatshaData.sub_banner;
			gachaData.step_help_ = string.Empty;
			gachaData.start_time = 0;
			gachaData.end_time = gatshaData.time_limit;

			// Types 1 and 4 to 7 map to Rare_ and type 2 maps to Free_. Any other type, 3
			// included, is only logged, and category_ keeps whatever MenuGachaData starts with.
			switch( gatshaData.lottery_type ){
			case 1: gachaData.category_ = GachaCategory.Rare_;			break;		//レアガチャ
			case 2:	gachaData.category_ = GachaCategory.Free_;			break;		//フリーガチャ
			case 4: gachaData.category_ = GachaCategory.Rare_;		break;		//大安売り
			case 5: gachaData.category_ = GachaCategory.Rare_;		break;		//ピックアップガチャ
			case 6: gachaData.category_ = GachaCategory.Rare_;		break;		//ガチャ１００回
			case 7: gachaData.category_ = GachaCategory.Rare_;		break;		//フェス限定ガチャ
			default:
				Debug.LogWarning( "Not Gacha Type " + gatshaData.lottery_type );	break;
			}

			//全体情報
			gachaData.title_ = gatshaData.lottery_name;
			gachaData.help_ = gatshaData.lottery_detail;

			//ボタン情報
			int button_idx = 0; 
			{

				// One button is built per price_info entry, in server order. index_ records that
				// position, starting at 0.
				foreach( WebClient.Struct.LotteryPriceInfo priceInfo in gatshaData.price_info ){

					MenuGachaButtonParam buttonParam = new MenuGachaButtonParam();
					buttonParam.index_ = button_idx;
					buttonParam.price_id_ = priceInfo.price_id;

					//何を払って回すか
					if( priceInfo.pay_item == ITEM_ID_GEM ){
						buttonParam.price_type_ = (int)GameDefine.ITEM_KIND.ITEM_KIND_GEM;
					}else if( priceInfo.pay_item == ITEM_ID_FRIEND ){
						buttonParam.price_type_ = (int)GameDefine.ITEM_KIND.ITEM_KIND_FRIEND;
					}else{
						buttonParam.price_type_ = (int)GameDefine.ITEM_KIND.ITEM_KIND_NOT;
						Debug.LogWarning( "Invalid PriceType " + priceInfo.pay_item );
					}
					buttonParam.price_cost_ = priceInfo.pay_item_count;
					buttonParam.get_item_num_ = priceInfo.pull_count;
					string button_text = string.Empty;
					// A single pull uses the gacha_gacha_1 text. Any other count uses
					// gacha_gacha_n with the count as format argument 0, so a ten-pull passes 10.
					if( buttonParam.get_item_num_ == 1){
						button_text = GameSystem.instance.text_manager.GetTextData("gacha_gacha_1").text;
					}else{
						button_text = GameSystem.instance.text_manager.GetTextData("gacha_gacha_n").text;
						button_text = string.Format( button_text, buttonParam.get_item_num_ );
					}
					buttonParam.button_text_ = button_text;
					buttonParam.event_text_ = string.Empty;
					buttonParam.price_down_ = false;

					// Each later non-empty message overwrites the earlier one, so step_help_ ends
					// up holding the last one. A null message also differs from string.Empty and
					// would be assigned.
					if( priceInfo.button_message != string.Empty ){
						gachaData.step_help_ = priceInfo.button_message;
					}

					gachaData.button_param_.Add( buttonParam );
					button_idx++;
				}
			}

			 //ピックアップ情報
			 foreach( int pickup in gatshaData.pickup_item ){

				MenuGachaPickupParam pickupParam;
				int passive_num = 0;
				int skill_num = 0;

				pickupParam = new MenuGachaPickupParam();
				pickupParam.bg_filename_ = gatshaData.pickup_back_ground;
				pickupParam.model_x_ = x;
				pickupParam.model_y_ = y;
				pickupParam.id_ = pickup;
				// The kind comes from the id's leading digits (see GetTypeFromGachaId), and rarity
				// comes from the dictionary with a floor of 1.
				pickupParam.type_ = GetTypeFromGachaId( pickupParam.id_ );
				pickupParam.rare_ = GetRarityFromGachaId( pickupParam.id_,pickupParam.type_);

				//初期化
				pickupParam.skill1_id_ = 0;
				pickupParam.skill2_id_ = 0;
				pickupParam.sub1_ = default_skill_name;
				pickupParam.sub2_ = default_skill_name;
				pickupParam.passive1_id_ = 0;
				pickupParam.passive2_id_ = 0;
				pickupParam.passive1_ = default_skill_name;
				pickupParam.passive2_ = default_skill_name;

				if( pickupParam.type_ == (int)GameDefine.ITEM_KIND.ITEM_KIND_COSTUME ){
					DictionaryCostume cosDic = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary( pickupParam.id_ );
					if( cosDic == null ){
						Debug.LogWarning( "costume not found!! id = " + pickupParam.id_ );
						// continue skips both the Add and x++, so an id missing from the
						// dictionary is neither shown nor given a grid column.
						continue;
					}
					pickupParam.name_ = GetNameFromGachaId( pickupParam.id_, pickupParam.type_ );
					pickupParam.character_name_ = GetCharacterNameFromGachaId( pickupParam.id_, pickupParam.type_ );
	
					// Costumes get attribute -1, while weapons take their attribute from the
					// dictionary.
					pickupParam.attr_ = -1;

					BattleParam.ParamBase paramBase = cosDic.max_param_;
					pickupParam.hp_ = paramBase.max_hp_;
					pickupParam.atk_ = paramBase.attack_;
					pickupParam.def_ = paramBase.defense_;

					List< int > equippable_skill_id_list;
					// Only the first two ids fill slots. For a list of a, b and c, passive1 is a,
					// passive2 is b, and c is counted but ignored. passive_num and skill_num are
					// separate counters, each starting at 0 for every pickup.
					equippable_skill_id_list = cosDic.GetUsePassiveActionList( 6 );
					foreach( int i in equippable_skill_id_list ){
						switch( passive_num ){
						case 0:
							pickupParam.passive1_id_ = i;
							pickupParam.passive1_ = GetPassiveActionNameFromId( pickupParam.passive1_id_ );
						break;
						case 1:
							pickupParam.passive2_id_ = i;
							pickupParam.passive2_ = GetPassiveActionNameFromId( pickupParam.passive2_id_ );
						break;
						}
						passive_num++;
					}

					// Sub skills fill skill1 and skill2 the same way, with names looked up under
					// the skill_name_ prefix.
					equippable_skill_id_list = cosDic.GetUseSubSkillList( 6 );
					foreach( int i in equippable_skill_id_list ){
						switch( skill_num ){
						case 0:
							pickupParam.skill1_id_ = i;
							pickupParam.sub1_ = GetSubSkillNameFromId( pickupParam.skill1_id_ );
						break;
						case 1:
							pickupParam.skill2_id_ = i;
							pickupParam.sub2_ = GetSubSkillNameFromId( pickupParam.skill2_id_ );
						break;
						}
						skill_num++;
					}

				}else if( pickupParam.type_ == (int)GameDefine.ITEM_KIND.ITEM_KIND_WEAPON ){
					DictionaryWeapon wpDic = GameSystem.instance.data_system.dictionary_data_system.GetWeaponDictionary( pickupParam.id_ );
					if( wpDic == null ){
						Debug.LogWarning( "weapon not found!! id = " + pickupParam.id_ );
						continue;
					}
					pickupParam.name_ = GetNameFromGachaId( pickupParam.id_, pickupParam.type_ );
					pickupParam.character_name_ = string.Empty;
	
					pickupParam.attr_ = (int)wpDic.attribute;

					BattleParam.ParamBase paramBase = wpDic.max_param_;
					pickupParam.hp_ = paramBase.max_hp_;
					pickupParam.atk_ = paramBase.attack_;
					pickupParam.def_ = paramBase.defense_;

					List< int > equippable_skill_id_list;
					equippable_skill_id_list = wpDic.GetUsePassiveActionList( 6 );
					foreach( int i in equippable_skill_id_list ){
						switch( passive_num ){
						case 0:
							pickupParam.passive1_id_ = i;
							pickupParam.passive1_ = GetPassiveActionNameFromId( pickupParam.passive1_id_ );
						break;
						case 1:
							pickupParam.passive2_id_ = i;
							pickupParam.passive2_ = GetPassiveActionNameFromId( pickupParam.passive2_id_ );
						break;
						}
						passive_num++;
					}
					equippable_skill_id_list = wpDic.GetUseSubSkillList( 6 );
					foreach( int i in equippable_skill_id_list ){
						switch( skill_num ){
						case 0:
							pickupParam.skill1_id_ = i;
							// Weapon skills are named through GetWeaponSkillNameFromId, which uses
							// the same skill_name_ key prefix as sub skills.
							pickupParam.sub1_ = GetWeaponSkillNameFromId( pickupParam.skill1_id_ );
						break;
						case 1:
							pickupParam.skill2_id_ = i;
							pickupParam.sub2_ = GetWeaponSkillNameFromId( pickupParam.skill2_id_ );
						break;
						}
						skill_num++;
					}
				}
				// A pickup of a kind other than costume or weapon still reaches this line, but
				// with no name, attribute or stats set here.
				gachaData.pickup_param_.Add( pickupParam );

				x++;
			 }

			gacha_data_list_.Add( gachaData );
			// Resetting x here gives each lottery's pickups their own column numbers starting at
			// 0, while y moves to the next row.
			x = 0;
			y++;

		}

		return true;
	}

	/// <summary>
	/// This response form carries no user item list, so the cached friend and gem counts become 0.
	/// </summary>
	public bool ConvGachaData(WebClient.API.gatsha.getLotteryListResponse res, float recieved_time ){
		bool ret = false;
		ret = ConvGachaData( res.result, res.lottery_list, null,recieved_time );
		return ret;
	}
	
	/// <summary>
	/// Handles the older list format with the same success check, user-count step and x/y grid as
	/// ConvGachaData. It differs in four ways: it skips inactive schedules, uses fixed titles,
	/// builds buttons from cost1 and cost10, and uses the vertical character name for pickups.
	/// </summary>
	public bool ConvOldGachaData( int in_result, List< WebClient.Struct.GatshaListData > in_gatsha_list, WebClient.Struct.GatshaUserItemList in_user_list, float recieved_time ){
		UserParam up = GameSystem.instance.data_system.user_param;

		if(in_result == 0 || in_gatsha_list.Count <= 0 ){ 
			Debug.LogWarning( "ガチャリスト読み込み失敗");
			return false;
		}

		last_recieved_time = recieved_time;

		//フレンド数 ジェム取得
		if( in_user_list != null ){
			up.item_list.Find(s_ => s_.id == ITEM_ID_FRIEND).item_count = in_user_list.friend_point_count; 
			up.coin = in_user_list.coin_count;
			user_friend_ = up.item_list.Find(s_ => s_.id == ITEM_ID_FRIEND).item_count;
			UserItemParam item = up.get_item_data( ITEM_ID_GEM );
			if( item != null ){
				user_gem_ = in_user_list.gem_count;
			}else{
				user_gem_ = 0;
			}
		}else{
			user_friend_ = 0;
			user_gem_ = 0;
		}
			
		
		int x = 0;
		int y = 0;
		gacha_data_list_.Clear();
		foreach( WebClient.Struct.GatshaListData gatshaData in in_gatsha_list ){
			// itemKind defaults to gem, and only type 2 switches it to friend points. Every button
			// of the entry pays with this currency.
			int price = 0;
			
			GameDefine.ITEM_KIND itemKind = GameDefine.ITEM_KIND.ITEM_KIND_GEM;
			
			// Inactive entries are skipped before y++, so y counts only the entries that are kept.
			if( gatshaData.active_flg == 0 ){ continue; }//期間外

			MenuGachaData gachaData = new MenuGachaData();
			gachaData.id_ = gatshaData.gatsha_schedule_id;
			gachaData.lottery_id_ = gatshaData.gatsha_lottery_id;
			gachaData.banner_b_url_ = gatshaData.description_b_url;
			gachaData.banner_s_url_ = gatshaData.description_s_url;
			gachaData.step_help_ = string.Empty;
			gachaData.start_time = gatshaData.start_time;
			gachaData.end_time = gatshaData.end_time;

			Debug.Log( "gatshaData.type " + gachaData.id_ + ":" + gatshaData.type );
			// Types 3 and 4 are rare gachas and type 2 is the friend gacha. Any other type is
			// logged and keeps the default category.
			switch( gatshaData.type ){
			case 3: gachaData.category_ = GachaCategory.Rare_;			break;		//レアガチャ
			case 4:	gachaData.category_ = GachaCategory.Rare_;			break;		//レアガチャ 大安売り
			case 2:	gachaData.category_ = GachaCategory.Free_;			
					itemKind = GameDefine.ITEM_KIND.ITEM_KIND_FRIEND;
			break;	//フレンドガチャ
			default:
				Debug.LogWarning( "Not Gacha Type " + gatshaData.type );	break;
			}

			//全体情報
			if( gachaData.category_ == GachaCategory.Rare_ ){
				gachaData.title_ = "レアガチャ";
				gachaData.help_ = "ジェムを消費してガチャを引きます。\nレアメモリアが一杯！";
			}else if( gachaData.category_ == GachaCategory.Free_ ){
				gachaData.title_ = "フレンドガチャ";
				gachaData.help_ = "キズナポイントを消費してガチャを引きます。\n即戦力が一杯！";
			}

			//ボタン情報
			{
				int price_num = 0;
				int price_start = 0;
				// During the newbie tutorial only the single-pull button is built, whatever the
				// costs or descriptions say.
				if( GameSystem.instance.tutorial_system.is_newbie_tutorial ){
					price_num = 1;
				}else{
					price_num = 0;
					// A price tier is counted when it has a description or a positive cost. If
					// only the ten-pull tier qualifies, only the ten-pull button is built.
					if(gatshaData.description1 != string.Empty || gatshaData.cost1 > 0 ){ price_num++; }else{ price_start = 1; }
					if(gatshaData.description10 != string.Empty || gatshaData.cost10 > 0 ){ price_num++; }
				}

				// With both tiers, start is 0 and num is 2, so i takes 0 and 1. With only the
				// ten-pull tier, start is 1 and num is 1, so i is 1. With neither, start is 1 and
				// num is 0, and no button is built.
				for( int i = price_start; i < price_start + price_num; i++ ){

					MenuGachaButtonParam buttonParam = new MenuGachaButtonParam();
					GameDefine.ITEM_KIND price_kind = itemKind;

					price = 0;
	
					// Here the price ID is the tier: 0 for a single pull and 1 for ten.
					buttonParam.price_id_ = i;
					if( i == 0 ){	//ガチャ１
						price = gatshaData.cost1;
						buttonParam.price_type_ = (int)price_kind;
						buttonParam.get_item_num_ = 1;
						buttonParam.price_cost_ = price;
						buttonParam.button_text_ = "ガチャ";
						buttonParam.event_text_ = string.Empty;
						buttonParam.price_down_ = false;
					}else{			//ガチャ１０
						price = gatshaData.cost10;
						buttonParam.price_type_ = (int)price_kind;
						buttonParam.get_item_num_ = 10;
						buttonParam.price_cost_ = price;
						buttonParam.button_text_ = "10連ガチャ";
						buttonParam.event_text_ = string.Empty;
						buttonParam.price_down_ = false;
					}
	
					gachaData.button_param_.Add( buttonParam );
				}
			}

			 //ピックアップ情報
			 foreach( WebClient.Struct.GatshaData gachaSType in gatshaData.gatsha_pickup ){

				MenuGachaPickupParam pickupParam;
				int passive_num = 0;
				int skill_num = 0;

				pickupParam = new MenuGachaPickupParam();
				pickupParam.bg_filename_ = gatshaData.picup_back_ground_url;
				pickupParam.model_x_ = x;
				pickupParam.model_y_ = y;
				pickupParam.id_ = gachaSType.sale_item_id;
				pickupParam.type_ = GetTypeFromGachaId( pickupParam.id_ );
				pickupParam.rare_ = GetRarityFromGachaId( pickupParam.id_,pickupParam.type_);

				//初期化
				pickupParam.skill1_id_ = 0;
				pickupParam.skill2_id_ = 0;
				pickupParam.sub1_ = default_skill_name;
				pickupParam.sub2_ = default_skill_name;
				pickupParam.passive1_id_ = 0;
				pickupParam.passive2_id_ = 0;
				pickupParam.passive1_ = default_skill_name;
				pickupParam.passive2_ = default_skill_name;

				if( pickupParam.type_ == (int)GameDefine.ITEM_KIND.ITEM_KIND_COSTUME ){
					// As in the newer path, a reward missing from the dictionary is dropped.
					DictionaryCostume cosDic = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary( pickupParam.id_ );
					if( cosDic == null ){
						Debug.LogWarning( "costume not found!! id = " + pickupParam.id_ );
						continue;
					}
					pickupParam.name_ = GetNameFromGachaId( pickupParam.id_, pickupParam.type_ );
					// Unlike the newer path, this uses the vertical variant, which swaps
					// long-vowel and minus marks for vertical bars.
					pickupParam.character_name_ = GetCharacterNameFromGachaIdVertical( pickupParam.id_, pickupParam.type_ );
	
					pickupParam.attr_ = -1;
	
					BattleParam.ParamBase paramBase = cosDic.max_param_;
					pickupParam.hp_ = paramBase.max_hp_;
					pickupParam.atk_ = paramBase.attack_;
					pickupParam.def_ = paramBase.defense_;

					List< int > equippable_skill_id_list;
					equippable_skill_id_list = cosDic.GetUsePassiveActionList( 6 );
					foreach( int i in equippable_skill_id_list ){
						switch( passive_num ){
						case 0:
							pickupParam.passive1_id_ = i;
							pickupParam.passive1_ = GetPassiveActionNameFromId( pickupParam.passive1_id_ );
						break;
						case 1:
							pickupParam.passive2_id_ = i;
							pickupParam.passive2_ = GetPassiveActionNameFromId( pickupParam.passive2_id_ );
						break;
						}
						passive_num++;
					}

					equippable_skill_id_list = cosDic.GetUseSubSkillList( 6 );
					foreach( int i in equippable_skill_id_list ){
						switch( skill_num ){
						case 0:
							pickupParam.skill1_id_ = i;
							pickupParam.sub1_ = GetSubSkillNameFromId( pickupParam.skill1_id_ );
						break;
						case 1:
							pickupParam.skill2_id_ = i;
							pickupParam.sub2_ = GetSubSkillNameFromId( pickupParam.skill2_id_ );
						break;
						}
						skill_num++;
					}

				}else if( pickupParam.type_ == (int)GameDefine.ITEM_KIND.ITEM_KIND_WEAPON ){
					DictionaryWeapon wpDic = GameSystem.instance.data_system.dictionary_data_system.GetWeaponDictionary( pickupParam.id_ );
					if( wpDic == null ){
						Debug.LogWarning( "weapon not found!! id = " + pickupParam.id_ );
						continue;
					}
					pickupParam.name_ = GetNameFromGachaId( pickupParam.id_, pickupParam.type_ );
					pickupParam.character_name_ = string.Empty;
	
					pickupParam.attr_ = (int)wpDic.attribute;
	
					BattleParam.ParamBase paramBase = wpDic.max_param_;
					pickupParam.hp_ = paramBase.max_hp_;
					pickupParam.atk_ = paramBase.attack_;
					pickupParam.def_ = paramBase.defense_;

					List< int > equippable_skill_id_list;
					equippable_skill_id_list = wpDic.GetUsePassiveActionList( 6 );
					foreach( int i in equippable_skill_id_list ){
						switch( passive_num ){
						case 0:
							pickupParam.passive1_id_ = i;
							pickupParam.passive1_ = GetPassiveActionNameFromId( pickupParam.passive1_id_ );
						break;
						case 1:
							pickupParam.passive2_id_ = i;
							pickupParam.passive2_ = GetPassiveActionNameFromId( pickupParam.passive2_id_ );
						break;
						}
						passive_num++;
					}
					equippable_skill_id_list = wpDic.GetUseSubSkillList( 6 );
					foreach( int i in equippable_skill_id_list ){
						switch( skill_num ){
						case 0:
							pickupParam.skill1_id_ = i;
							pickupParam.sub1_ = GetWeaponSkillNameFromId( pickupParam.skill1_id_ );
						break;
						case 1:
							pickupParam.skill2_id_ = i;
							pickupParam.sub2_ = GetWeaponSkillNameFromId( pickupParam.skill2_id_ );
						break;
						}
						skill_num++;
					}
				}
				gachaData.pickup_param_.Add( pickupParam );

				x++;
			 }

			gacha_data_list_.Add( gachaData );
			x = 0;
			y++;

		}

		return true;
	}

	public bool ConvOldGachaData(WebClient.API.gatsha.getListResponse res, float recieved_time ){
		bool ret = false;
		// The getList response carries a user item list, so friend and gem counts are refreshed
		// from it.
		ret = ConvOldGachaData( res.result, res.gatsha_list, res.user_item_list,recieved_time );
		return ret;
	}
	
	public bool ConvOldGachaData(WebClient.API.tutorial.gatshaListResponse res, float recieved_time ){
		bool ret = false;
		// The tutorial response has no result code, so 1 is passed to pass the check, and no user
		// item list is passed.
		ret = ConvOldGachaData( 1, res.gatsha_list, null,recieved_time);
		return ret;
	}


	/// <summary>
	/// Needs select_lineup_id set to the lottery_id_ of the entry being viewed beforehand. Every
	/// entry's lineup_ is cleared, and then each lineup id is added only to the first entry whose
	/// lottery_id_ equals select_lineup_id. It always returns true.
	/// </summary>
	public bool ConvGachaLineupData(WebClient.API.gatsha.getLineUpResponse res ){
		WebClient.API.gatsha.getLineUpResponse response = res;
		
		foreach( MenuGachaData gachaData in gacha_data_list_ ){
			// Clearing covers every entry, so lineups of other lotteries are dropped even though
			// only the selected one is refilled.
			gachaData.lineup_.Clear();
		}

		foreach( int gatsha_lineup_id in response.lineup ){
			foreach( MenuGachaData gachaData in gacha_data_list_ ){
			
				if( gachaData.lottery_id_ != select_lineup_id ){
					continue;
				}

				MenuGachaLineupData param = new MenuGachaLineupData();
				// Lineup rows carry no stats. Weapons get attribute 0 and every other kind gets
				// -1.
				param.id_ = gatsha_lineup_id;
				param.type_ = GetTypeFromGachaId( param.id_ );
				param.rare_ = GetRarityFromGachaId( param.id_, param.type_ );
				param.name_ = GetNameFromGachaId( param.id_, param.type_ );
				param.character_name_ = GetCharacterNameFromGachaId( param.id_, param.type_ );
				if( param.type_ == (int)GameDefine.ITEM_KIND.ITEM_KIND_WEAPON ){
					param.attr_ = 0;
				}else{
					param.attr_ = -1;
				}
				param.hp_ = 0;
				param.atk_ = 0;
				param.def_ = 0;

				gachaData.lineup_.Add( param );
				// break stops at the first matching entry, so an id is added once even when two
				// entries share the same lottery id.
				break;
			}
		}
		
		// This pass only logs pickups that are missing from the selected lottery's lineup. Nothing
		// is removed and the return value is unaffected.
		foreach( MenuGachaData gachaData in gacha_data_list_ ){
			if( gachaData.lottery_id_ != select_lineup_id ){
				continue;
			}

			foreach( MenuGachaPickupParam pickup in gachaData.pickup_param_ ){
				bool find_flag = false;
				foreach( MenuGachaLineupData lineup in gachaData.lineup_ ){
					if( pickup.id_ == lineup.id_ ){
						find_flag = true;
					}
				}
				if( !find_flag ){
					UnityEngine.Debug.LogWarning( "not found id = " + pickup.id_ + "\n" + pickup.name_ );
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Each lineup item is routed by its own gatsha_lottery_id to the first entry with that lottery
	/// id. Items that match no entry are dropped silently. select_lineup_id is not used, and the
	/// method always returns true.
	/// </summary>
	public bool ConvOldGachaLineupData(WebClient.API.gatsha.lineupResponse res ){
		WebClient.API.gatsha.lineupResponse response = null;
		response = res;
		
		foreach( MenuGachaData gachaData in gacha_data_list_ ){
			gachaData.lineup_.Clear();
		}

		foreach( WebClient.Struct.GatshaData gachaSType in response.gatsha ){
			foreach( MenuGachaData gachaData in gacha_data_list_ ){
				
				if( gachaSType.gatsha_lottery_id != gachaData.lottery_id_ ){
					continue;
				}

				MenuGachaLineupData param = new MenuGachaLineupData();
				param.id_ = gachaSType.sale_item_id;
				param.type_ = GetTypeFromGachaId( gachaSType.sale_item_id );
				param.rare_ = GetRarityFromGachaId( gachaSType.sale_item_id, param.type_ );
				param.name_ = GetNameFromGachaId( gachaSType.sale_item_id, param.type_ );
				param.character_name_ = GetCharacterNameFromGachaId( gachaSType.sale_item_id, param.type_ );
				if( param.type_ == (int)GameDefine.ITEM_KIND.ITEM_KIND_WEAPON ){
					param.attr_ = 0;
				}else{
					param.attr_ = -1;
				}
				param.hp_ = 0;
				param.atk_ = 0;
				param.def_ = 0;

				gachaData.lineup_.Add( param );
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Passes the newer pull response on to the private converter.
	/// </summary>
	public bool ConvGachaLotteryData(WebClient.API.gatsha.pullResponse res ){
		bool ret = false;
		ret = ConvGachaLotteryData( res.result, res.pull_list );
		return ret;
	}

	/// <summary>
	/// Returns false with no state changed when the result is 0 or no pulls came back. Otherwise it
	/// resets home resources, rebuilds get_item_list_ in pull order, appends each costume or weapon
	/// to the user's owned lists, and recomputes get_still_flag_.
	/// </summary>
	private bool ConvGachaLotteryData( int in_result, List< WebClient.Struct.LotteryPull > in_gatsha ){

		GachaSystem gs = GameSystem.instance.data_system.gacha_system;
		// Holds every still id seen so far in this pull, so only the first item carrying a given
		// still id keeps its still flag.
		List<int> cyoufuku_end_list = new List<int>();

		if(in_result == 0 || in_gatsha.Count <= 0 ){ 
			Debug.LogWarning( "ガチャ結果読み込み失敗");
			return false;
		}

		GameSystem.instance.home_resources_manager.HomeResourcesReset();

		use_lottery_ = true;
		gs.max_rarity = 0;
		get_item_list_.Clear();
		cyoufuku_end_list.Clear();

		foreach( WebClient.Struct.LotteryPull gatRes in in_gatsha ){

			GetGachaItemData gitd = new GetGachaItemData();
			gitd.item_id_ = gatRes.equip_data.master_id;
			gitd.level = gatRes.equip_data.level;
			gitd.item_kind = GetTypeFromGachaId( gitd.item_id_ );
			gitd.rare = GetRarityFromGachaId( gitd.item_id_,gitd.item_kind );
			// Only the NEW status marks an item as newly obtained. Every other status clears the
			// flag.
			if( gatRes.equip_data.status != (int)WebClient.MasterData.MasterUtil.EquipStatus.NEW ){
				gitd.new_get = false;
			}else{
				//NEWは旧仕様です。新規取得かを見るフラグだった時の名残です
				gitd.new_get = true;
			}

			//同一IDが見つかったら新規では無いとしてフラグを折る
			if( gitd.new_get ){
				foreach( GetGachaItemData item in get_item_list_ ){
					if( item.item_id_ == gitd.item_id_ ){
						gitd.new_get = false;
						break;
					}
				}
			}
			

			//最大レアリティの更新
			if( gs.max_rarity < gitd.rare ){
				gs.max_rarity = gitd.rare;
			}
			
			//超覚醒の判定
			if( gatRes.new_still_id > 0 ){ 
				gitd.still = true;
			}else{
				gitd.still = false;
			}
			gitd.still_id = gatRes.new_still_id;

			//同一IDが見つかったら2枚目を抽選してしまったという判定になるので戻す
			if( gitd.still ){
				foreach( int id in cyoufuku_end_list ){
					if( gitd.still_id == id ){
						gitd.still = false;
						gitd.still_id = 0;
						break;
					}
				}
				cyoufuku_end_list.Add(gitd.still_id);
			}

			get_item_list_.Add( gitd );


			//所持リストも更新する
			UserEquipParam up = new UserEquipParam();
			up.id = gitd.item_id_;
			up.level = gitd.level;
			if( gitd.item_kind == (int)GameDefine.ITEM_KIND.ITEM_KIND_COSTUME ){
				DictionaryCostume cosDic = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary( up.id );
				up.rare = cosDic.rare;
				GameSystem.instance.data_system.user_param.costume_list.Add( up );
			}else if( gitd.item_kind == (int)GameDefine.ITEM_KIND.ITEM_KIND_WEAPON ){
				DictionaryWeapon wpDic = GameSystem.instance.data_system.dictionary_data_system.GetWeaponDictionary( up.id );
				up.rare = wpDic.rare;
				GameSystem.instance.data_system.user_param.weapon_list.Add( up );
			}
		}

		// Must run after get_item_list_ is complete, because it scans that list for any item with
		// still set.
		CheckLotteryData();
		return true;
	}
	
	/// <summary>
	/// Runs the same per-item steps as ConvGachaLotteryData on num freshly constructed LotteryPull
	/// objects, so every field comes from LotteryPull's defaults. There is no result check. With
	/// num at 0 it still resets state, leaves get_item_list_ empty and returns true.
	/// </summary>
	public bool DummyGachaLotteryData( int num ){

		GachaSystem gs = GameSystem.instance.data_system.gacha_system;
		List<int> cyoufuku_end_list = new List<int>();

		GameSystem.instance.home_resources_manager.HomeResourcesReset();

		use_lottery_ = true;
		gs.max_rarity = 0;
		get_item_list_.Clear();
		cyoufuku_end_list.Clear();

		List< WebClient.Struct.LotteryPull > list = new List<WebClient.Struct.LotteryPull>();
		for( int i = 0; i < num; i++ ){
			WebClient.Struct.LotteryPull up = new WebClient.Struct.LotteryPull();
			list.Add( up );
		}
		foreach( WebClient.Struct.LotteryPull gatRes in list ){

			GetGachaItemData gitd = new GetGachaItemData();
			gitd.item_id_ = gatRes.equip_data.master_id;
			gitd.level = gatRes.equip_data.level;
			gitd.item_kind = GetTypeFromGachaId( gitd.item_id_ );
			gitd.rare = GetRarityFromGachaId( gitd.item_id_,gitd.item_kind );
			if( gatRes.equip_data.status != (int)WebClient.MasterData.MasterUtil.EquipStatus.NEW ){
				gitd.new_get = false;
			}else{
				//NEWは旧仕様です。新規取得かを見るフラグだった時の名残です
				gitd.new_get = true;
			}

			//同一IDが見つかったら新規では無いとしてフラグを折る
			if( gitd.new_get ){
				foreach( GetGachaItemData item in get_item_list_ ){
					if( item.item_id_ == gitd.item_id_ ){
						gitd.new_get = false;
						break;
					}
				}
			}
			

			//最大レアリティの更新
			if( gs.max_rarity < gitd.rare ){
				gs.max_rarity = gitd.rare;
			}
			
			//超覚醒の判定
			if( gatRes.new_still_id > 0 ){ 
				gitd.still = true;
			}else{
				gitd.still = false;
			}
			gitd.still_id = gatRes.new_still_id;

			//同一IDが見つかったら2枚目を抽選してしまったという判定になるので戻す
			if( gitd.still ){
				foreach( int id in cyoufuku_end_list ){
					if( gitd.still_id == id ){
						gitd.still = false;
						gitd.still_id = 0;
						break;
					}
				}
				cyoufuku_end_list.Add(gitd.still_id);
			}

			get_item_list_.Add( gitd );


			//所持リストも更新する
			UserEquipParam up = new UserEquipParam();
			up.id = gitd.item_id_;
			up.level = gitd.level;
			if( gitd.item_kind == (int)GameDefine.ITEM_KIND.ITEM_KIND_COSTUME ){
				DictionaryCostume cosDic = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary( up.id );
				up.rare = cosDic.rare;
				GameSystem.instance.data_system.user_param.costume_list.Add( up );
			}else if( gitd.item_kind == (int)GameDefine.ITEM_KIND.ITEM_KIND_WEAPON ){
				DictionaryWeapon wpDic = GameSystem.instance.data_system.dictionary_data_system.GetWeaponDictionary( up.id );
				up.rare = wpDic.rare;
				GameSystem.instance.data_system.user_param.weapon_list.Add( up );
			}
		}

		CheckLotteryData();
		return true;
	}

	/// <summary>
	/// Passes the old lottery decision response on to the private old-format converter.
	/// </summary>
	public bool ConvOldGachaLotteryData(WebClient.API.gatsha.lotteryDecisionResponse res ){
		bool ret = false;
		ret = ConvOldGachaLotteryData( res.result, res.gatsha );
		return ret;
	}
	
	/// <summary>
	/// Passes the tutorial pull response on to the same old-format converter.
	/// </summary>
	public bool ConvOldGachaLotteryData(WebClient.API.tutorial.gatshaLotteryResponse res ){
		bool ret = false;
		ret = ConvOldGachaLotteryData( res.result, res.gatsha );
		return ret;
	}

	/// <summary>
	/// Old-format pull conversion with the same check, reset and still-dedupe steps. Level is
	/// always 1, and new_get comes straight from first_gatsha without checking for duplicates
	/// within the pull.
	/// </summary>
	private bool ConvOldGachaLotteryData( int in_result, List< WebClient.Struct.GatshaData > in_gatsha ){

		GachaSystem gs = GameSystem.instance.data_system.gacha_system;
		List<int> cyoufuku_end_list = new List<int>();

		if(in_result == 0 || in_gatsha.Count <= 0 ){ 
			Debug.LogWarning( "ガチャ結果読み込み失敗");
			return false;
		}

		GameSystem.instance.home_resources_manager.HomeResourcesReset();

		use_lottery_ = true;
		gs.max_rarity = 0;
		get_item_list_.Clear();
		cyoufuku_end_list.Clear();

		foreach( WebClient.Struct.GatshaData gatSType in in_gatsha ){

			GetGachaItemData gitd = new GetGachaItemData();
			gitd.item_id_ = gatSType.sale_item_id;
			gitd.level = 1;
			gitd.item_kind = GetTypeFromGachaId( gitd.item_id_ );
			gitd.rare = GetRarityFromGachaId( gitd.item_id_,gitd.item_kind );
			// Any non-zero first_gatsha value marks the item as new.
			if( gatSType.first_gatsha == 0 ){
				gitd.new_get = false;
			}else{
				gitd.new_get = true;
			}

			//最大レアリティの更新
			if( gs.max_rarity < gitd.rare ){
				gs.max_rarity = gitd.rare;
			}
			
			//超覚醒の判定
			if( gatSType.get_still_id > 0 ){ 
				gitd.still = true;
			}else{
				gitd.still = false;
			}
			gitd.still_id = gatSType.get_still_id;

			//同一IDが見つかったら2枚目を抽選してしまったという判定になるので戻す
			if( gitd.still ){
				Debug.Log( "Get Still " + gitd.still_id );
				foreach( int id in cyoufuku_end_list ){
					if( gitd.still_id == id ){
						Debug.Log( "HIT Cyoufuku End " + id );
						gitd.still = false;
						gitd.still_id = 0;
						break;
					}
				}
				cyoufuku_end_list.Add(gitd.still_id);
			}

			get_item_list_.Add( gitd );


			//所持リストも更新する
			UserEquipParam up = new UserEquipParam();
			up.id = gitd.item_id_;
			up.level = 1;
			if( gitd.item_kind == (int)GameDefine.ITEM_KIND.ITEM_KIND_COSTUME ){
				DictionaryCostume cosDic = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary( up.id );
				up.rare = cosDic.rare;
				GameSystem.instance.data_system.user_param.costume_list.Add( up );
			}else if( gitd.item_kind == (int)GameDefine.ITEM_KIND.ITEM_KIND_WEAPON ){
				DictionaryWeapon wpDic = GameSystem.instance.data_system.dictionary_data_system.GetWeaponDictionary( up.id );
				up.rare = wpDic.rare;
				GameSystem.instance.data_system.user_param.weapon_list.Add( up );
			}
		}

		CheckLotteryData();
		return true;
	}

	/// <summary>
	/// Leaves the flag false for an empty list and stops at the first item whose still is set.
	/// </summary>
	private void CheckLotteryData(){
		get_still_flag_ = false;
		foreach( GetGachaItemData item in get_item_list_ ){
			if( item.still ){
				get_still_flag_ = true;
				break;
			}
		}
	}

	//ガチャID からアイテムタイプの取得
	private int GetTypeFromGachaId( int in_gacha_id ){
		int val = 0;
		
		// Integer division keeps only the digits above the lowest seven. For example, 20000001 /
		// 10000000 is 2. The result is compared with ITEM_KIND values by the callers.
		val = in_gacha_id / 10000000;
	
		return val;
	}

	//ガチャID からレアリティの取得
	private int GetRarityFromGachaId( int in_gacha_id, int in_type ){
		int val = 0;
 
		if( in_type == (int)GameDefine.ITEM_KIND.ITEM_KIND_COSTUME ){
			DictionaryCostume cosDic = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary( in_gacha_id );
			if( cosDic != null ){
				val = cosDic.rare;
			}
		}else if( in_type == (int)GameDefine.ITEM_KIND.ITEM_KIND_WEAPON ){
			DictionaryWeapon wpDic = GameSystem.instance.data_system.dictionary_data_system.GetWeaponDictionary( in_gacha_id );
			if( wpDic != null ){
				val = wpDic.rare;
			}
		}else{
			Debug.LogWarning( "NotType " + in_type + ":" + in_gacha_id );
		}

		if( val <= 0 ){ val = 1; }

		return val;
	}
	
	
	//TEXTキーの取得
	public string GetNameFromGachaId( int in_gacha_id, int in_type ){
		string retStr = "読み込み失敗";
		TextManager.TextData td = null;
 		if( in_type == (int)GameDefine.ITEM_KIND.ITEM_KIND_COSTUME ){
 			string baseName = "character_cos_name_";
 			baseName = baseName + in_gacha_id.ToString();
			td = GameSystem.instance.text_manager.GetTextData( baseName );
			if( td != null ){
 				retStr = td.text;
			}else{
				Debug.LogWarning( "name error " + in_gacha_id );
				retStr = string.Empty;
			}
 		}else if( in_type == (int)GameDefine.ITEM_KIND.ITEM_KIND_WEAPON ){
 			string baseName = "character_wp_name_";
 			baseName = baseName + in_gacha_id.ToString();
			td = GameSystem.instance.text_manager.GetTextData( baseName );
			if( td != null ){
	 			retStr = td.text;
			}else{
				retStr = string.Empty;
			}
		}else{
			Debug.LogWarning( "NotType " + in_type + ":" + in_gacha_id );
		}
		if( retStr == string.Empty ){
			retStr = "名前が空欄だった";
		}
		return retStr;
	}
	
	/// <summary>
	/// Weapons return an empty string at once. For a costume, the character id's last two digits
	/// are zero-padded into the key, so a character id of 1207 gives character_full_name_07. A
	/// missing dictionary entry or text leaves the load-failure string.
	/// </summary>
	public string GetCharacterNameFromGachaId( int in_gacha_id, int in_type ){
		string ret = string.Empty;
		if( in_type == (int)GameDefine.ITEM_KIND.ITEM_KIND_WEAPON ){
			return ret;
		}
	
		ret = "読み込み失敗";
		if( in_type == (int)GameDefine.ITEM_KIND.ITEM_KIND_COSTUME ){
			DictionaryCostume cosDic = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary( in_gacha_id );
			if( cosDic != null ){
				int character_id = cosDic.character_id_ % 100;
				string def_key = "character_full_name_" + character_id.ToString("D2");
				TextManager.TextData td = GameSystem.instance.text_manager.GetTextData( def_key );
				if( td != null ){
					ret = td.text;
				}
			}
		}else{
			Debug.LogWarning( "NotType " + in_type + ":" + in_gacha_id );
		}
		if( ret == string.Empty ){
			ret = "名前が空欄だった";
		}
		return ret;
	}
 
	/// <summary>
	/// Replaces both the prolonged-sound mark and the minus sign with a full-width vertical bar so
	/// the name reads correctly when set vertically. It relies on the base method never returning
	/// null.
	/// </summary>
	public string GetCharacterNameFromGachaIdVertical( int in_gacha_id, int in_type ){
		string ret = GetCharacterNameFromGachaId( in_gacha_id, in_type );
		ret = ret.Replace( "ー", "｜" );
		ret = ret.Replace( "−", "｜" );
		return ret;
	}
	
	/// <summary>
	/// Returns the same key prefixes that GetNameFromGachaId uses, and an empty string for any
	/// other kind.
	/// </summary>
	public string GetNameIndex( int in_type ){
		
		string retStr = string.Empty;
		switch( in_type ){
		case (int)GameDefine.ITEM_KIND.ITEM_KIND_COSTUME:
			retStr = "character_cos_name_";
		break;
		case (int)GameDefine.ITEM_KIND.ITEM_KIND_WEAPON:
			retStr = "character_wp_name_";
		break;
		}
		return retStr;
	}
 
	/// <summary>
	/// Weapon skills and sub skills share the skill_name_ prefix, so for the same id these two
	/// methods return the same text.
	/// </summary>
	public string GetWeaponSkillNameFromId( int id ){
		string retStr = GetNameFromId( "skill_name_", id );
		return retStr;
	}
 
	 public string GetSubSkillNameFromId( int id ){
		string retStr = GetNameFromId( "skill_name_", id );
		return retStr;
	}
 
	 public string GetPassiveActionNameFromId( int id ){
 		string retStr = GetNameFromId( "passive_name_", id );
		return retStr;
 	}
 
	public string GetAbilityNameFromId( int id ){
 		string retStr = GetNameFromId( "ability_name_", id );
		return retStr;
 	}
  
  	/// <summary>
  	/// The key is the prefix followed by the decimal id. A missing text gives default_skill_name
  	/// rather than an empty string or null.
  	/// </summary>
  	private string GetNameFromId( string in_base_key, int id ){
 		string key = in_base_key;
		key += id.ToString();
		string ret;
 		TextManager.TextData textData = GameSystem.instance.text_manager.GetTextData( key );
		if( textData != null ){
 			ret = textData.text;
		}else{
			ret = default_skill_name;
		}
 		return ret;
 	}
}
