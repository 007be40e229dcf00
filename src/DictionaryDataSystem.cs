/*
 * Keeps a set of data tables as serialized DictionaryData components and gives typed lookups over
 * their lists, mostly by searching for a matching id, logging an error and returning null on a
 * miss. A few members read entries by list position, and the enemy helpers derive stats, level and
 * attribute from the digits of an enemy id. Bulk members work across the tables: SetDictionary
 * fills them from a server dictionary response or its JSON, and SaveDictionary and LoadDictionary
 * start each table's own save or load. A coroutine then polls each table's is_end and raises
 * is_end once they have all finished. LoadEnd also combines the tables' is_load flags, so callers
 * should wait for is_end before reading is_load or the tables.
 */
using UnityEngine;
using System.Collections;
//システムで使用するディクショナリを取得を行うクラス
public partial class DictionaryDataSystem : MonoBehaviour
{
    /// <summary>
    /// Each field is a table component assigned in the Inspector. The members below read its
    /// param.list_ or param_.list_ directly, so a field left unassigned throws
    /// NullReferenceException on first use rather than logging an error.
    /// </summary>
    [SerializeField]
    DictionaryDataUserRank user_rank_;
    [SerializeField]
    DictionaryDataWeapon weapon_;
    [SerializeField]
    DictionaryDataCostume costume_;
    [SerializeField]
    DictionaryDataAccessory accessory_;
    [SerializeField]
    DictionaryDataBack back_;
    [SerializeField]
    DictionaryDataEffect effect_;
    [SerializeField]
    DictionaryDataPose pose_;
    [SerializeField]
    DictionaryDataCostumeset costumeset_;
    [SerializeField]
    DictionaryDataCharacter character_;
    [SerializeField]
    DictionaryDataAbility ability_;
    [SerializeField]
    DictionaryDataStory story_data_;
    [SerializeField]
    DictionaryDataChapter chapter_data_;
    [SerializeField]
    DictionaryDataEnemySet enemy_set_;
    [SerializeField]
    DictionaryDataStrategyShop strategy_shop_;
    [SerializeField]
    DictionaryDataItem item_;
    [SerializeField]
    DictionaryDataEnemyParam enemy_param_;
    [SerializeField]
    DictionaryDataDialog dialog_;
    [SerializeField]
    DictionaryDataViewModeMotion view_mode_motion_;
    [SerializeField]
    DictionaryDataSkillAttack skill_attack;
    [SerializeField]
    DictionaryDataPassiveActionSkillAttack passive_skill_attack;
	[SerializeField]
	DictionaryDataExchange exchange;
	[SerializeField]
	DictionaryDataMemoriaDismantle memoria_dismantle_;
	[SerializeField]
	DictionaryDataPowerup power_up_;
	[SerializeField]
	DictionaryDataEvolution evolution_;
	[SerializeField]
	DictionaryDataAwakeCost awake_;
	[SerializeField]
	DictionaryDataRarityLevel rarity_level_;

	[SerializeField]
	DictionaryDataSymbol symbol_;

	[SerializeField]
	DictionaryDataSymbolCost symbol_cost_;

	[SerializeField]
	DictionaryDataIntimacyRank intimacy_rank_;

    [SerializeField]
    DictionaryDataChainBonusPackage chain_bonus_package_;

    [SerializeField]
    DictionaryDataChainBonus chain_bonus_;

	[SerializeField]
	DictionaryDataArenaRank arena_rank_;

	[SerializeField]
	DictionaryDataMagicNumber magic_number_;

    [SerializeField]
    DictionaryDataSkillGrowth skill_growth_;

	[SerializeField]
	DictionaryDataEnemyAvatar enemy_avatar_;

	/// <summary>
	/// It starts false and is cleared again when SaveEnd or LoadEnd begins. It becomes true only
	/// after every polled table reports is_end and one further frame has passed.
	/// </summary>
	private bool is_end_ = false;	//読み込み終了したかどうか

	/// <summary>
	/// Only LoadEnd writes this flag, after all waits finish. It is true only when every table's
	/// is_load is true, and saving never changes it.
	/// </summary>
	private bool is_load_ = false;	//ロードが成功したかどうか

	public bool is_end{
		get{ return is_end_; }
	}

	public bool is_load{
		get{ return is_load_; }
	}


	/// <summary>
	/// Returns the costume table's own list object, not a copy, so changes made through it change
	/// what GetCostumeDictionary finds.
	/// </summary>
	public System.Collections.Generic.List<DictionaryCostume> deb_cos_list_ {
		get { return costume_.param.list_; }
	}

	/// <summary>
	/// パワーアップ辞書(id:パワーアップ辞書)
	/// </summary>
	public ReadOnlyDictionary<int,DictionaryPowerup> powerup_dictionary { get {return power_up_.powerup_dict;} }

	public DictionaryDataIntimacyRank IntimacyRank{get{return intimacy_rank_;}}


	//ディクショナリを取得する関数
	/// <summary>
	/// アクセサリディクショナリ取得
	/// </summary>
	/// <returns>アクセサリディクショナリ</returns>
	/// <param name="in_id">アクセサリID</param>
	public DictionaryAccessory GetAccessoryDictionary(int in_id)
	{
		// List.Find scans in list order and returns the first match, so with duplicate ids the
		// earlier entry wins. A miss logs and returns null, and the caller must handle that null.
		// Most single-entry lookups below follow this same pattern.
		DictionaryAccessory data = accessory_.param.list_.Find(_s => _s.accesary_id == in_id);
		if( data == null ) Debug.LogError("GetAccessoryDictionary Find Error!! " + in_id);
		return data;
	}
	/// <summary>
	/// ユーザーランクディクショナリ取得
	/// </summary>
	/// <returns>ユーザーランクディクショナリ</returns>
	/// <param name="in_rank">ユーザーランク</param>
	public DictionaryUserRank GetUserRankDictionary(int in_rank)
	{
		// Matches on each entry's user_rank value, not on the entry's position in the list.
		DictionaryUserRank data = user_rank_.param.list_.Find(_s => _s.user_rank == in_rank);
		if( data == null ) Debug.LogError("GetUserRankDictionary Find Error!! " + in_rank);
		return data;
	}

	public int GetMaxUserRank(){
		// Uses the entry count as the highest rank, which equals the top rank value only if ranks
		// run from 1 without gaps; for example, 50 entries give 50.
		return user_rank_.param.list_.Count;
	}

	/// <summary>
	/// ユーザーの武器ディクショナリ取得
	/// </summary>
	/// <returns>ユーザーの武器ディクショナリ</returns>
	/// <param name="in_id">武器ID</param>
	public DictionaryWeapon GetWeaponDictionary(int in_id)
	{
		DictionaryWeapon data = weapon_.param.list_.Find(_s => _s.weapon_id == in_id);
		if(data == null){
			// On a miss the log lists every weapon_id in the table, one per line, so the missing
			// id can be compared with what was actually loaded.
			string log = "GetWeaponDictionary Find Error!! " + in_id + "\n";
			foreach( DictionaryWeapon idx in weapon_.param.list_ ){
				log += idx.weapon_id + "\n";
			}
			Debug.LogError(log);
		} 
		return data;
	}

    public DictionaryCostume GetCostumeDictionary(int in_id)
    {
        // Costume entries are matched on their weapon_id field, as are back, effect and pose
        // entries below. A miss dumps all ids, like the weapon lookup.
        DictionaryCostume data = costume_.param.list_.Find(_s => _s.weapon_id == in_id);
        if (data == null)
        {
			string log = "GetCostumeDictionary Find Error!! " + in_id + "\n";
			foreach( DictionaryCostume idx in costume_.param.list_ ){
				log += idx.weapon_id + "\n";
			}
			Debug.LogError(log);
        }
        return data;
    }


	
	public DictionaryBack GetBackDictionary(int in_id)
	{
		DictionaryBack data = back_.param.list_.Find(_s => _s.weapon_id == in_id);
		if( data == null ) Debug.LogError("GetBackDictionary Find Error!! " + in_id);
		return data;
	}
	public DictionaryEffect GetEffectDictionary(int in_id)
	{
		DictionaryEffect data = effect_.param.list_.Find(_s => _s.weapon_id == in_id);
		if( data == null ) Debug.LogError("GetEffectDictionary Find Error!! " + in_id);
		return data;
	}
	public DictionaryPose GetPoseDictionary(int in_id)
	{
		DictionaryPose data = pose_.param.list_.Find(_s => _s.weapon_id == in_id);
		if( data == null ) Debug.LogError("GetPoseDictionary Find Error!! " + in_id);
		return data;
	}
	public DictionaryCostumeset GetCostumesetDictionary(int in_id)
	{
		// Costume sets are matched on costume_id, not on weapon_id.
		DictionaryCostumeset data = costumeset_.param.list_.Find(_s => _s.costume_id == in_id);
		if( data == null ) Debug.LogError("GetCostumesetDictionary Find Error!! " + in_id);
		return data;
	}

	public DictionaryCharacter GetCharacterDictionary(int in_id)
	{
		DictionaryCharacter data = character_.param.list_.Find(_s => _s.id == in_id);
		if( data == null ) Debug.LogError("GetCharacterDictionary Find Error!! " + in_id);
		return data;
	}
	public DictionaryAbility GetAbilityDictionary(int in_id)
	{
		DictionaryAbility data = ability_.param.list_.Find(_s => _s.id == in_id);
		if( data == null ) Debug.LogError("GetAbilityDictionary Find Error!! " + in_id);
		return data;
	}

	public DictionaryArenaRank GetArenaRankDictionary(int in_score)
	{
		// Returns the first entry, in list order, whose score threshold is at or below in_score,
		// so the result depends on list order. For example, with thresholds listed as 3000, 1000,
		// 0, a score of 1500 gets the 1000 entry; with an ascending list it would always get the
		// lowest threshold.
		DictionaryArenaRank data = arena_rank_.param.list_.Find(_s => _s.score <= in_score);
		if(data == null) Debug.LogError("GetArenaRankDictionary Find Error!! " + in_score);
		return data;
	}

	public DictionaryMagicNumber GetMagicNumberDictionary(int in_id)
	{
		DictionaryMagicNumber data = magic_number_.param.list_.Find(_s => _s.id == in_id);
		if(data == null)Debug.LogError("GetMagicNumberDictionary Find Error!! " + in_id);
		return data;
	}

	public DictionaryStoryData GetStoryDataDictionary(int in_id)
	{
		// story_id is stored as text, so the int is padded to at least two digits before
		// comparing: 3 becomes "03", 12 stays "12", and 123 becomes "123".
		DictionaryStoryData data = story_data_.param.list_.Find(_s => _s.story_id == string.Format("{0:D2}",in_id));
		if( data == null ) Debug.LogError("GetStoryDataDictionary Find Error!! " + in_id);
		return data;
	}
	public int GetStoryCount()
	{
		return story_data_.param.list_.Count;
	}

	public DictionaryChapterData GetChapterDataDictionary(int story_id,int chapter_id)
	{
		DictionaryChapterData data = null;
		// The loop does not stop at a match, so if several chapters match the pair, the last one
		// wins. Both ids are padded as in GetStoryDataDictionary, so (1, 5) is compared with "01"
		// and "05".
		foreach(DictionaryChapterData chapter_data in chapter_data_.param.list_){
			if(chapter_data.story_id == string.Format("{0:D2}",story_id) && chapter_data.chapter_id == string.Format("{0:D2}",chapter_id)){
				data = chapter_data;
			}
		}
		if( data == null ) Debug.LogError("GetChapterDataDictionary Find Error!! storyID :" + story_id + " , chapterID :"+ chapter_id);
		return data;
	}
	public int GetChapterCount()
	{
		return chapter_data_.param.list_.Count;
	}

	public DictionarySectionData GetSectionDataDictionary(int in_id)
	{
		DictionarySectionData data = null;
		DictionaryChapterData chapter_data = null;
		// Story and chapter are cut from the decimal digits of the mission id: for 10203040,
		// characters 3-4 give "03" and characters 5-6 give "04". An id with fewer than seven
		// digits makes Substring throw ArgumentOutOfRangeException.
		string story = in_id.ToString().Substring(3,2);
		string chapter = in_id.ToString().Substring(5,2);
		foreach(DictionaryChapterData idx in chapter_data_.param.list_){
			if(idx.story_id == story && idx.chapter_id == chapter){
				chapter_data = idx;
				break;
			}
		}
		// If no chapter matched, chapter_data is still null here, and the foreach throws
		// NullReferenceException before the error log is reached.
		foreach(DictionarySectionArray idx2 in chapter_data.difficulty){
			foreach(DictionarySectionData idx3 in idx2.secsion_list){
				if(idx3.mission_id == in_id){
					data = idx3;
					// This break leaves only the inner loop, so later difficulty arrays are still
					// searched, and a mission_id repeated there replaces the earlier match.
					break;
				}
			}
		}
		// The message text says GetMissionInfoDictionary, so search logs for that name when
		// tracing this lookup.
		if( data == null ) Debug.LogError("GetMissionInfoDictionary Find Error!! " + in_id);
		return data;
	}
	
	public DictionaryEnemySet GetEnemySetDictionary(int in_id)
	{
		DictionaryEnemySet data = enemy_set_.param.list_.Find(_s => _s.set_id == in_id);
		if( data == null ) Debug.LogError("GetEnemySetDictionary Find Error!! " + in_id);
		return data;
	}

	public AvatarParam GetEnemyAvatar(int in_id)
	{
		// Enemy avatars are matched on instance_id, and the result is the stored entry itself, not
		// a clone.
		AvatarParam data = enemy_avatar_.param.list_.Find(_s => _s.instance_id == in_id);
		if(data == null) Debug.LogError("GetEnemyAvatar Find Error!! " + in_id);
		return data;
	}

	public DictionaryStrategyShop GetStrategyShopDictionary(int in_id)
	{
		DictionaryStrategyShop data = strategy_shop_.param.list_.Find(_s => _s.id == in_id);
		if( data == null ) Debug.LogError("GetStrategyShopDictionary Find Error!! " + in_id);
		return data;
	}

	public DictionaryItem GetItemDictionary(int in_id)
	{
		DictionaryItem data = item_.param.list_.Find(_s => _s.id == in_id);
		if( data == null ) Debug.LogError("GetItemDictionary Find Error!! " + in_id);
		return data;
	}

	public DictionaryMemoriaDismantle GetMemoriaDismantleDictionary(int in_id)
	{
		DictionaryMemoriaDismantle data = memoria_dismantle_.param.list_.Find(_s => _s.master_id == in_id);
		if( data == null ) Debug.LogError("GetMemoriaDismantleDictionary Find Error!! " + in_id);
		return data;
	}

	public DictionaryEvolution GetEvolutionDictionary(UserEquipParam equip)
	{
		// Matching is left to the evolution table, which receives the whole equip record rather
		// than an id.
		return evolution_.GetDictionaryEvolution(equip);
	}

	public bool TryGetAwakeDictionary(int in_id, out DictionaryAwakeCost awake_data)
	{
		// Unlike the other lookups, a miss is not logged: the bool tells the caller, and
		// awake_data is null in that case. Entries match on the memoria_id inside each cost_item.
		awake_data = awake_.param.list_.Find(_s => _s.cost_item.memoria_id == in_id);
		return (awake_data != null);
	}

	public DictionaryRarityLevel GetRarityLevelDictionary(int in_id)
	{
		// Rarity entries are matched on their type field.
		DictionaryRarityLevel data = rarity_level_.param.list_.Find(_s => _s.type == in_id);
		if( data == null ) Debug.LogError("GetRarityLevelDictionary Find Error!! " + in_id);
		return data;
	}

	public DictionarySymbol GetSymbolDictionary(int in_id)
	{
		DictionarySymbol data = symbol_.param.list_.Find(_s => _s.symbol.symbol_id == in_id);
		if(data == null) Debug.LogError("GetSymbolDictionary Find Error!! " + in_id);
		return data;
	}

	public DictionarySymbolCost GetSymbolCostDictionary(int in_id)
	{
		// in_id is compared with the level of each entry's symbol_cost, so the argument here is a
		// level.
		DictionarySymbolCost data = symbol_cost_.param.list_.Find(_s => _s.symbol_cost.level == in_id);
		if(data == null) Debug.LogError("GetSymbolCostDictionary Find Error!! " + in_id);
		return data;
	}

	public DictionaryIntimacyRank GetIntimacyRankDictionary(int in_id)
	{
		DictionaryIntimacyRank data = intimacy_rank_.param.list_.Find(_s => _s.rank_id == in_id);
		if(data == null) Debug.LogError("GetIntimacyRankDictionary Find Error!! " + in_id);
		return data;
	}

    public DictionaryChainBonusPackage GetChainBonusPackageDictionary(int in_id)
    {
        DictionaryChainBonusPackage data = chain_bonus_package_.param.list_.Find(_s => _s.id == in_id);
        if (data == null) Debug.LogError("GetChainBonusPackageDictionary Find Error!! " + in_id);
        return data;
    }

    public DictionaryChainBonus GetChainBonusDictionary(int in_id)
    {
        DictionaryChainBonus data = chain_bonus_.param.list_.Find(_s => _s.id == in_id);
        if (data == null) Debug.LogError("GetChainBonusDictionary Find Error!! " + in_id);
        return data;
    }

	public BattleParam.CharacterParam GetEnemyParam(int in_id, int level=0)
	{
		// This call already returns a clone that carries the attribute, flag and instance_id
		// derived from in_id, or null if the base entry is missing.
		BattleParam.CharacterParam data = GetEnemyFairingID(in_id);

		if (data == null)
		{
			Debug.LogError("GetEnemyParam Find Error!! " + in_id + " \nLoadDummy!");
			// The fallback is the first enemy entry, which throws ArgumentOutOfRangeException if
			// the enemy table is empty. That raw entry has no id-derived attribute or flag
			// applied.
			data = enemy_param_.param.list_[0];
		}	
			
		// Cloning again means the changes below never alter the entry stored in enemy_param_,
		// including the raw fallback entry.
		BattleParam.CharacterParam out_param = data.Clone() as BattleParam.CharacterParam;

		// Scaling runs only when the id enabled variable parameters and level is at least 1. HP,
		// attack and defense are each recomputed from that enemy's own min and max pair.
		if(out_param.variable_param_flag && level >= 1){
			out_param.max_hp_ = VariableParameterCalculation(out_param.enemy_variable_parameter.variable_min_hp_, out_param.enemy_variable_parameter.variable_max_hp_, level);
			out_param.attack_ = VariableParameterCalculation(out_param.enemy_variable_parameter.variable_min_attack_, out_param.enemy_variable_parameter.variable_max_attack_, level);
			out_param.defense_ = VariableParameterCalculation(out_param.enemy_variable_parameter.variable_min_defense_, out_param.enemy_variable_parameter.variable_max_defense_, level);
		}

		// The pinch threshold is always overwritten by kind: 5 for bosses and 10 for every other
		// kind, whatever the table held.
		if (out_param.kind_ == CharacterKind.kBoss)
		{
			out_param.pinch_hp_ = 5;
		}
		else
		{
			out_param.pinch_hp_ = 10;
		}

		return out_param;
	}

	/// <summary>
	/// エネミーIDに紐づいたインスタンスを返す
	/// </summary>
	/// <returns>エネミーのデータ</returns>
	/// <param name="in_id">エネミーのID</param>
	public BattleParam.CharacterParam GetEnemyFairingID(int in_id)
	{
        string sys_id = string.Empty;

        string id = in_id.ToString();

        // The second decimal digit of the id picks the lookup rule. With "1", the id keeps its
        // first five digits and ends in 000, so 11234567 is looked up as 11234000. With "2" or
        // "3", the id is used unchanged and variable parameters are off. Any other digit uses the
        // id unchanged with variable parameters on. The id needs at least two digits, or Substring
        // throws.
        sys_id = id.Substring(1, 1);

        bool flag = true;

        if (sys_id == "1")
        {
            id = id.Substring(0, 5);
            id += "000";
        }
        else
        if (sys_id == "2")
        {
            flag = false;
        }
        else
        if (sys_id == "3")
        {
            flag = false;
        }

        // int.Parse cannot fail here, because id is made of the digits of a non-negative int; a
        // negative in_id would put '-' in the string and shift the digit positions.
        int instance_id = int.Parse(id);

		BattleParam.CharacterParam data = enemy_param_.param.list_.Find(_s => _s.instance_id == instance_id);

		if( data == null ){
			Debug.LogError("GetEnemyFairingID Find Error!! " + instance_id);
			return null;
		}

		// Works on a clone so that the shared table entry keeps its own flag, attribute and id.
		data = data.Clone() as BattleParam.CharacterParam;
        data.variable_param_flag = flag;

        // The attribute is the hundreds digit of the original id: 11234567 / 100 = 112345, and
        // 112345 % 10 = 5. For an eight-digit id this is the same digit that GetEnemyAttribute
        // reads.
        int attribute = in_id / 100 % 10;

		data.attribute_attack_ = (Attribute)attribute;
		data.attribute_defense_ = (Attribute)attribute;

		// Replaces the last digit of OriginalCharacterID with the attribute: 4560 becomes 4565,
		// and 4563 also becomes 4565.
		int new_id = data.OriginalCharacterID;
		new_id -= data.OriginalCharacterID % 10;
		new_id += attribute;

		data.OriginalCharacterID = new_id;

		// The clone carries the full requested id, not the base id it was looked up by.
		data.instance_id = in_id;
		return data;
	}	

	/// <summary>
	/// Computes min + tan(0.45 * level degrees) * (max - min) * (0.5 + 0.005 * level), so the curve
	/// starts near min and rises faster at higher levels. With min 100 and max 1100: level 1 gives
	/// about 103.97, level 50 gives tan(22.5°) 0.414 * 0.75 * 1000 + 100 = 410.66, and level 100
	/// gives about 1100. Above level 100 the result passes max. The int cast truncates toward zero,
	/// so 410.66 becomes 410.
	/// </summary>
	public int VariableParameterCalculation(int min_param,int max_param,int level)
	{
		double result = 0;
		double r = System.Math.PI/180;
		double angle = 45;
		double lv = 100;
		double a = 0.5;
		double b = 0.5/100;
		result = min_param + System.Math.Tan((r)*(angle/lv*level))*(max_param-min_param)*(a + b*level);
		return (int)result;

	}


	public int GetEnemyLevel(int id) {
		string level = "0";
		level = id.ToString();
		// The level is the two digits at positions 6-7 plus one, so "00" to "99" give 1 to 100;
		// for 11234567, "67" gives 68. Ids with fewer than eight digits make Substring throw.
		level = level.Substring(6,2);
		int enemy_level = int.Parse(level);
		enemy_level++;

		return enemy_level;
	}

	public Attribute GetEnemyAttribute(int id) {
		string zokusei = "0";
		zokusei = id.ToString();
		// Reads the single digit at position 5 and casts it straight to Attribute; for 11234567
		// that is 5. No check is made that the value names a defined member.
		zokusei = zokusei.Substring(5,1);
		int atr = int.Parse(zokusei);
		Attribute attribute = (Attribute)atr;
		return attribute;
	}

    /// <summary>
    /// バトル中に表示する会話ディクショナリ取得
    /// </summary>
    /// <returns>ディクショナリ</returns>
    /// <param name="in_id">ID</param>
    public DictionaryDialog GetDialogData(string in_id)
    {
        // Dialog ids are strings and must match exactly, including case and any leading zeros.
        DictionaryDialog data = dialog_.param.list_.Find(_s => _s.dialog_id == in_id);
		if( data == null ) Debug.LogError("GetDialogData Find Error!! " + in_id);
        return data;
    }

    /// <summary>
    /// ポーズ中に使用するダミーキャラ定義ディクショナリ取得
    /// </summary>
    /// <returns>ディクショナリ</returns>
    /// <param name="in_id">モードID</param>
    public DictionaryViewModeMotion GetViewModeMotion(int in_id)
    {
        // Entries are matched on their id field.
        DictionaryViewModeMotion data = view_mode_motion_.param.list_.Find(_s => _s.id == in_id);
        if (data == null) Debug.LogError("GetViewModeMotion Find Error!! " + in_id);
        return data;
    }

	public int GetBackDataNum()
	{
		return back_.param.list_.Count;
	}
	public DictionaryBack GetBackData( int in_id)
	{
		// This reads by list position, not by id: valid indexes run from 0 to GetBackDataNum() -
		// 1. An index out of range throws ArgumentOutOfRangeException instead of logging; the null
		// check only catches a null element.
		var data = back_.param.list_[in_id];
		if( data == null ) Debug.LogError("GetBackData Find Error!! " + in_id);
		return data;
	}

	public int GetEffectDataNum()
	{
		return effect_.param.list_.Count;
	}
	public DictionaryEffect GetEffectData( int in_id)
	{
		// Reads by list position like GetBackData, and is paired with GetEffectDataNum for
		// iteration.
		var data = effect_.param.list_[in_id];
		if( data == null ) Debug.LogError("GetEffectData Find Error!! " + in_id);
		return data;
	}

	

	public int GetCharacterDictionaryDataNum()
	{
		return character_.param.list_.Count;
	}

	/// <summary>
	///  キャラクターディクショナリのIDリスト取得
	/// </summary>
	/// <returns>IDリスト</returns>
	public System.Collections.Generic.List<int> GetCharacterDictionaryIDList()
	{
		System.Collections.Generic.List<int> out_list = new System.Collections.Generic.List<int>();

		// Returns a new list of ids in table order, so callers may change it freely. Duplicate ids
		// are kept as they appear.
		foreach (DictionaryCharacter data in character_.param_.list_)
		{
			out_list.Add(data.id);
		}

		return out_list;
	}

	public System.Collections.Generic.List<int> GetItemDictionaryIDList()
	{
		System.Collections.Generic.List<int> out_list = new System.Collections.Generic.List<int>();
		
		// Builds a fresh list of item ids in table order, in the same way as the character id
		// list.
		foreach (DictionaryItem data in item_.param_.list_)
		{
			out_list.Add(data.id);
		}
		
		return out_list;
	}

	public DictionaryCharacter GetCharacterDictionaryData( int in_id )
	{
		// in_id is a list position from 0 to GetCharacterDictionaryDataNum() - 1, not a character
		// id; use GetCharacterDictionary for an id lookup.
		var data = character_.param.list_[in_id];
		if( data == null ) Debug.LogError("GetCharacterDictionaryData Find Error!! " + in_id);
		return data;
	}


	public int GetExchangerecipeDictionaryNum()
	{
		return exchange.param.list_.Count;
	}
	
	
	public DictionaryExchange GetExchangeDictionaryData( int in_id)
	{
		// Reads by position, with 0 to GetExchangerecipeDictionaryNum() - 1 as the valid range; a
		// bad index throws instead of logging.
		var data = exchange.param.list_[in_id];
		if( data == null ) Debug.LogError("GetExchangeDictionaryData Find Error!! " + in_id);
		return data;
	}


	/// <summary>
	/// スキルのモーションアタック情報を取得
	/// </summary>
	/// <returns>モーションアタックデータ</returns>
	/// <param name="in_id">スキル攻撃ID</param>
	public MotionAttackData GetMotionAttackData(int in_id)
	{
		// Skill motion entries are matched on skill_id.
		MotionAttackData data = skill_attack.param.list_.Find(_s => _s.skill_id == in_id);
        
        if( data == null ) Debug.LogError("GetMotionAttackData Find Error!! " + in_id);
        return data;
	}

	/// <summary>
	/// The first skill entry's id, which throws ArgumentOutOfRangeException if the skill table is
	/// empty.
	/// </summary>
	public int DUMMY_SKILL_ID { get { return skill_attack.param.list_[0].skill_id; } }

	/// <summary>
	/// パッシブアクションのモーションアタック情報取得
	/// </summary>
	/// <returns>パッシブアクションのモーションアタック情報</returns>
	/// <param name="in_id">パッシブアクションのモーションアタックID</param>
	public PassiveActionMotionAttackData GetPassiveActionMotion(int in_id)
	{
		PassiveActionMotionAttackData data 
		= passive_skill_attack.param_.list_.Find(_s => _s.skill_id == in_id);

		if( data == null ) Debug.LogError("GetPassiveActionMotion Find Error!! " + in_id);

		return data;
	}

	/// <summary>
	/// 成長テーブルの値を取得
	/// </summary>
	/// <returns>成長値</returns>
	/// <param name="growth_table_id">成長テーブルID</param>
	public System.Collections.Generic.List<SkillGrowth> GetSkillGrowth(int growth_table_id)
	{
		// Growth tables are matched on growth_id.
		DictionarySkillGrowth data = skill_growth_.param_.list_.Find(_growth => _growth.growth_id == growth_table_id);

		if( data == null ) Debug.LogError("GetSkillGrowth Find Error!! " + growth_table_id);

		// On a miss the error is logged, but reading growth_list from the null result then throws
		// NullReferenceException. On a hit the table's own list object is returned.
		return data.growth_list;
	}

	//ディクショナリのデータのクリア
	public void ClearDictionary()
	{
		// Clears each of the 35 tables; this list, Save, Load, both wait coroutines and both
		// SetDictionary overloads each name the tables separately, so a new table must be added to
		// each of them.
		user_rank_.ClearDictionary();
		weapon_.ClearDictionary();
		accessory_.ClearDictionary();
		costume_.ClearDictionary();
		back_.ClearDictionary();
		effect_.ClearDictionary();
		pose_.ClearDictionary();
		costumeset_.ClearDictionary();
		character_.ClearDictionary();
		ability_.ClearDictionary();
		chapter_data_.ClearDictionary();
		story_data_.ClearDictionary();
		enemy_set_.ClearDictionary();
		strategy_shop_.ClearDictionary();
		item_.ClearDictionary();
        dialog_.ClearDictionary();
        view_mode_motion_.ClearDictionary();
        enemy_param_.ClearDictionary();
        skill_attack.ClearDictionary();
        passive_skill_attack.ClearDictionary();
		exchange.ClearDictionary();
		memoria_dismantle_.ClearDictionary();
		power_up_.ClearDictionary();
		evolution_.ClearDictionary();
		awake_.ClearDictionary();
		rarity_level_.ClearDictionary();
		symbol_.ClearDictionary();
		symbol_cost_.ClearDictionary();
		intimacy_rank_.ClearDictionary();
		chain_bonus_package_.ClearDictionary();
		chain_bonus_.ClearDictionary();
		arena_rank_.ClearDictionary();
		magic_number_.ClearDictionary();
        skill_growth_.ClearDictionary();
		enemy_avatar_.ClearDictionary();
 
    }

	//ディクショナリをセーブ
	public void SaveDictionary(){
		// Only starts each table's save. Completion is reported later, when SaveEnd raises is_end.
		user_rank_.SaveDictionary();
		weapon_.SaveDictionary();
		costume_.SaveDictionary();
		accessory_.SaveDictionary();
		back_.SaveDictionary();
		effect_.SaveDictionary();
		pose_.SaveDictionary();
		costumeset_.SaveDictionary();
		character_.SaveDictionary();
		ability_.SaveDictionary();
		chapter_data_.SaveDictionary();
		story_data_.SaveDictionary();
		enemy_set_.SaveDictionary();
		strategy_shop_.SaveDictionary();
		item_.SaveDictionary();
        dialog_.SaveDictionary();
        view_mode_motion_.SaveDictionary();
        enemy_param_.SaveDictionary();
        skill_attack.SaveDictionary();
        passive_skill_attack.SaveDictionary();
		exchange.SaveDictionary();
		memoria_dismantle_.SaveDictionary();
		power_up_.SaveDictionary();
		evolution_.SaveDictionary();
		awake_.SaveDictionary();
		rarity_level_.SaveDictionary();
		symbol_.SaveDictionary();
		symbol_cost_.SaveDictionary();
		intimacy_rank_.SaveDictionary();
		chain_bonus_package_.SaveDictionary();
		chain_bonus_.SaveDictionary();
		arena_rank_.SaveDictionary();
		magic_number_.SaveDictionary();
		skill_growth_.SaveDictionary();
		enemy_avatar_.SaveDictionary();
        // Unity runs the coroutine at once up to its first yield, so is_end is already false when
        // this method returns.
        StartCoroutine(SaveEnd());
	}

	/// <summary>
	/// ディクショナリの書き込みが完了するまで待つ
	/// </summary>
	/// <returns>The end.</returns>
	public System.Collections.IEnumerator SaveEnd()
	{
		// Waits for each table in turn. Since all saves are already running, the total wait is set
		// by the slowest table, not by the sum of all of them.
		is_end_ = false;

		while(!user_rank_.is_end)yield return null;
		while(!weapon_.is_end)yield return null;
		while(!costume_.is_end)yield return null;
		while(!accessory_.is_end)yield return null;
		while(!back_.is_end)yield return null;
		while(!effect_.is_end)yield return null;
		while(!pose_.is_end)yield return null;
		while(!costumeset_.is_end)yield return null;
		while(!character_.is_end)yield return null;
		while(!ability_.is_end)yield return null;
		while(!chapter_data_.is_end)yield return null;
		while(!story_data_.is_end)yield return null;
		while(!enemy_set_.is_end)yield return null;
		while(!strategy_shop_.is_end)yield return null;
		while(!item_.is_end)yield return null;
        while(!dialog_.is_end)yield return null;
        while(!view_mode_motion_.is_end)yield return null;
        while(!enemy_param_.is_end)yield return null;
        while(!skill_attack.is_end)yield return null;
        while(!passive_skill_attack.is_end)yield return null;
		while(!exchange.is_end)yield return null;
		while(!memoria_dismantle_.is_end)yield return null;
		while(!power_up_.is_end)yield return null;
		while(!evolution_.is_end)yield return null;
		while(!awake_.is_end)yield return null;
		while(!rarity_level_.is_end)yield return null;
		while(!symbol_.is_end)yield return null;
		while(!symbol_cost_.is_end)yield return null;
		while(!intimacy_rank_.is_end)yield return null;
		while(!chain_bonus_package_.is_end)yield return null;
		while(!chain_bonus_.is_end)yield return null;
		while(!arena_rank_.is_end)yield return null;
		while(!magic_number_.is_end)yield return null;
        while(!skill_growth_.is_end)yield return null;
		while(!enemy_avatar_.is_end)yield return null;

		// Even when every table finished at once, is_end rises only on a later frame.
		yield return null;

		is_end_ = true;
	}

	//ディクショナリをロード
	public bool LoadDictionary(){
		// Each call overwrites result, so the returned value is what enemy_avatar_.LoadDictionary
		// reported. The combined outcome of all loads is in is_load once is_end turns true.
		bool result = true;
		result = user_rank_.LoadDictionary();
		result = weapon_.LoadDictionary();
		result = costume_.LoadDictionary();
		result = accessory_.LoadDictionary();
		result = back_.LoadDictionary();
		result = effect_.LoadDictionary();
		result = pose_.LoadDictionary();
		result = costumeset_.LoadDictionary();
		result = character_.LoadDictionary();
		result = ability_.LoadDictionary();
		result = chapter_data_.LoadDictionary();
		result = story_data_.LoadDictionary();
		result = enemy_set_.LoadDictionary();
		result = strategy_shop_.LoadDictionary();
		result = item_.LoadDictionary();
        result = dialog_.LoadDictionary();
        result = view_mode_motion_.LoadDictionary();
        result = enemy_param_.LoadDictionary();
        result = skill_attack.LoadDictionary();
        result = passive_skill_attack.LoadDictionary();
		result = exchange.LoadDictionary();
		result = memoria_dismantle_.LoadDictionary();
		result = power_up_.LoadDictionary();
		result = evolution_.LoadDictionary();
		result = awake_.LoadDictionary();
		result = rarity_level_.LoadDictionary();
		result = symbol_.LoadDictionary();
		result = symbol_cost_.LoadDictionary();
		result = intimacy_rank_.LoadDictionary();
		result = chain_bonus_package_.LoadDictionary();
		result = chain_bonus_.LoadDictionary();
		result = arena_rank_.LoadDictionary();
		result = magic_number_.LoadDictionary();
        result = skill_growth_.LoadDictionary();
		result = enemy_avatar_.LoadDictionary();
        // As with saving, is_end becomes false immediately and rises only after every load has
        // finished.
        StartCoroutine(LoadEnd());
		return result;
	}
	public IEnumerator LoadEnd(){
		// Polls each table in the same order as the loads were started; a table whose is_end never
		// turns true keeps is_end false.
		is_end_ = false;
		
		while(!user_rank_.is_end)yield return null;
		while(!weapon_.is_end)yield return null;
		while(!costume_.is_end)yield return null;
		while(!accessory_.is_end)yield return null;
		while(!back_.is_end)yield return null;
		while(!effect_.is_end)yield return null;
		while(!pose_.is_end)yield return null;
		while(!costumeset_.is_end)yield return null;
		while(!character_.is_end)yield return null;
		while(!ability_.is_end)yield return null;
		while(!chapter_data_.is_end)yield return null;
		while(!story_data_.is_end)yield return null;
		while(!enemy_set_.is_end)yield return null;
		while(!strategy_shop_.is_end)yield return null;
		while(!item_.is_end)yield return null;
        while(!dialog_.is_end)yield return null;
        while(!view_mode_motion_.is_end)yield return null;
        while(!enemy_param_.is_end)yield return null;
        while(!skill_attack.is_end)yield return null;
        while(!passive_skill_attack.is_end)yield return null;
		while(!exchange.is_end)yield return null;
		while(!memoria_dismantle_.is_end)yield return null;
		while(!power_up_.is_end)yield return null;
		while(!evolution_.is_end)yield return null;
		while(!awake_.is_end)yield return null;
		while(!rarity_level_.is_end)yield return null;
		while(!symbol_.is_end)yield return null;
		while(!symbol_cost_.is_end)yield return null;
		while(!intimacy_rank_.is_end)yield return null;
		while(!chain_bonus_package_.is_end)yield return null;
		while(!chain_bonus_.is_end)yield return null;
		while(!arena_rank_.is_end)yield return null;
		while(!magic_number_.is_end)yield return null;
        while(!skill_growth_.is_end)yield return null;
		while(!enemy_avatar_.is_end)yield return null;
		
		// Assumes success, then any single failed table clears it. This runs without a yield, so
		// no frame sees the value part-way through.
		is_load_ = true;

		if(!user_rank_.is_load) is_load_ = false;
		if(!weapon_.is_load) is_load_ = false;
		if(!costume_.is_load) is_load_ = false;
		if(!accessory_.is_load) is_load_ = false;
		if(!back_.is_load) is_load_ = false;
		if(!effect_.is_load) is_load_ = false;
		if(!pose_.is_load) is_load_ = false;
		if(!costumeset_.is_load) is_load_ = false;
		if(!character_.is_load) is_load_ = false;
		if(!ability_.is_load) is_load_ = false;
		if(!chapter_data_.is_load) is_load_ = false;
		if(!story_data_.is_load) is_load_ = false;
		if(!enemy_set_.is_load) is_load_ = false;
		if(!strategy_shop_.is_load) is_load_ = false;
		if(!item_.is_load) is_load_ = false;
        if(!dialog_.is_load) is_load_ = false;
        if(!view_mode_motion_.is_load) is_load_ = false;
        if(!enemy_param_.is_load) is_load_ = false;
        if(!skill_attack.is_load) is_load_ = false;
        if(!passive_skill_attack.is_load) is_load_ = false;
		if(!exchange.is_load) is_load_ = false;
		if(!memoria_dismantle_.is_load) is_load_ = false;
		if(!power_up_.is_load) is_load_ = false;
		if(!evolution_.is_load) is_load_ = false;
		if(!awake_.is_load) is_load_ = false;
		if(!rarity_level_.is_load) is_load_ = false;
		if(!symbol_.is_load) is_load_ = false;
		if(!symbol_cost_.is_load) is_load_ = false;
		if(!intimacy_rank_.is_load) is_load_ = false;
		if(!chain_bonus_package_.is_load) is_load_ = false;
		if(!chain_bonus_.is_load) is_load_ = false;
		if(!arena_rank_.is_load) is_load_ = false;
		if(!magic_number_.is_load) is_load_ = false;
        if(!skill_growth_.is_load) is_load_ = false;
		if(!enemy_avatar_.is_load) is_load_ = false;
		// One more frame passes after is_load is settled and before is_end rises.
		yield return null;
		
		is_end_ = true;
	}

	/// <summary>
	/// Fills the tables from an already parsed response. back_, effect_, pose_, enemy_set_ and
	/// strategy_shop_ are not set here and keep whatever they already held.
	/// </summary>
	public void SetDictionary(WebClient.API.master.getDictionaryResponse res)
	{
		//ターゲットの代入
		user_rank_.SetDictionaryData(res.dictionary.user_rank);
		// Chapter and story tables both receive the same main_story data, each presumably taking
		// its own view of it.
		chapter_data_.SetDictionaryData(res.dictionary.main_story);
		story_data_.SetDictionaryData(res.dictionary.main_story);
		weapon_.SetDictionaryData(res.dictionary.weapon);
		costume_.SetDictionaryData(res.dictionary.costume);
		accessory_.SetDictionaryData(res.dictionary.accesary);
		costumeset_.SetDictionaryData(res.dictionary.costume_set);
		character_.SetDictionaryData(res.dictionary.character);
		item_.SetDictionaryData(res.dictionary.item);
		ability_.SetDictionaryData(res.dictionary.ability);

        dialog_.SetDictionaryData(res.dictionary.battle_dialog);
        view_mode_motion_.SetDictionaryData(res.dictionary.pause);
        enemy_param_.SetDictionaryData(res.dictionary.enemy);
        skill_attack.SetDictionaryData(res.dictionary.skill);
        passive_skill_attack.SetDictionaryData(res.dictionary.passive_action);
		exchange.SetDictionaryData(res.dictionary.exchange);
		memoria_dismantle_.SetDictionaryData(res.dictionary.dismantle);
		power_up_.SetDictionaryData(res.dictionary.powerup);
		evolution_.SetDictionaryData(res.dictionary.evolution);
		awake_.SetDictionaryData(res.dictionary.awake);
		rarity_level_.SetDictionaryData(res.dictionary.rarity_list);
		symbol_.SetDictionaryData(res.dictionary.symbol);
		symbol_cost_.SetDictionaryData(res.dictionary.symbol_cost);
		intimacy_rank_.SetDictionaryData(res.dictionary.character_intimacy_rank);
		chain_bonus_package_.SetDictionaryData(res.dictionary.chain_bonus_package);
		chain_bonus_.SetDictionaryData(res.dictionary.chain_bonus);
		arena_rank_.SetDictionaryData(res.dictionary.arena);
		magic_number_.SetDictionaryData(res.dictionary.magic_num);
        skill_growth_.SetDictionaryData(res.dictionary.skill_growth);
		enemy_avatar_.SetDictionaryData(res.dictionary.enemy_avatar);
	}

	/// <summary>
	/// ディクショナリデータをjsonからセット
	/// </summary>
	public void SetDictionary(string json_text)
	{
		// Parses the JSON with LitJson and then fills the same tables as the response overload; a
		// missing res.dictionary would throw NullReferenceException on the next line.
		WebClient.API.master.getDictionaryResponse res = LitJson.JsonMapper.ToObject<WebClient.API.master.getDictionaryResponse>(json_text);

		//ターゲットの代入
		user_rank_.SetDictionaryData(res.dictionary.user_rank);
		chapter_data_.SetDictionaryData(res.dictionary.main_story);
		story_data_.SetDictionaryData(res.dictionary.main_story);
		weapon_.SetDictionaryData(res.dictionary.weapon);
		costume_.SetDictionaryData(res.dictionary.costume);
		accessory_.SetDictionaryData(res.dictionary.accesary);
		costumeset_.SetDictionaryData(res.dictionary.costume_set);
		character_.SetDictionaryData(res.dictionary.character);
		item_.SetDictionaryData(res.dictionary.item);
		ability_.SetDictionaryData(res.dictionary.ability);
		
        dialog_.SetDictionaryData(res.dictionary.battle_dialog);
        view_mode_motion_.SetDictionaryData(res.dictionary.pause);
        enemy_param_.SetDictionaryData(res.dictionary.enemy);
        skill_attack.SetDictionaryData(res.dictionary.skill);
        passive_skill_attack.SetDictionaryData(res.dictionary.passive_action);
		exchange.SetDictionaryData(res.dictionary.exchange);
		memoria_dismantle_.SetDictionaryData(res.dictionary.dismantle);
		power_up_.SetDictionaryData(res.dictionary.powerup);
		evolution_.SetDictionaryData(res.dictionary.evolution);
		awake_.SetDictionaryData(res.dictionary.awake);
		rarity_level_.SetDictionaryData(res.dictionary.rarity_list);
		symbol_.SetDictionaryData(res.dictionary.symbol);
		symbol_cost_.SetDictionaryData(res.dictionary.symbol_cost);
		intimacy_rank_.SetDictionaryData(res.dictionary.character_intimacy_rank);
		chain_bonus_package_.SetDictionaryData(res.dictionary.chain_bonus_package);
		chain_bonus_.SetDictionaryData(res.dictionary.chain_bonus);
		arena_rank_.SetDictionaryData(res.dictionary.arena);
		magic_number_.SetDictionaryData(res.dictionary.magic_num);
        skill_growth_.SetDictionaryData(res.dictionary.skill_growth);
		enemy_avatar_.SetDictionaryData(res.dictionary.enemy_avatar);
	}
	//デバッグ用バトル用ロード
	public bool DebugBattleLoadDictionary(){
		// Loads only the subset of tables named below and starts no LoadEnd, so is_end and is_load
		// are not updated by this call.
		bool result = true;

        result = skill_attack.LoadDictionary();
		result = character_.LoadDictionary();
		result = weapon_.LoadDictionary();
		result = costume_.LoadDictionary();
		result = costumeset_.LoadDictionary();
		result = accessory_.LoadDictionary();
        result = dialog_.LoadDictionary();
		result = ability_.LoadDictionary();
		result = accessory_.LoadDictionary();

        result = chain_bonus_package_.LoadDictionary();
        result = chain_bonus_.LoadDictionary();
		result = magic_number_.LoadDictionary();

		// As in LoadDictionary, the value returned is only the last load's result, here
		// magic_number_.
		return result;
	}

}
