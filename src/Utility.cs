/*
 * Static helpers that read master IDs as nine-digit zero-padded decimal strings. The first two
 * digits give the dictionary kind (GameDefine.TYPE), which then picks a text key prefix, a level
 * lookup or an item kind. Other groups change NGUI panel and widget depth and layers over
 * Transform hierarchies, convert and format Unix times through TextManager entries, parse
 * leniently, split and join strings, and compare by several keys. Text and dictionary lookups go
 * through GameSystem.instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public partial class Utility
{
	/// <summary>
	/// Unix time zero in UTC; fromUnixTime counts forward from it and FromDateTime measures back to
	/// it.
	/// </summary>
	private static readonly System.DateTime UNIX_EPOCH = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

	// データ辞書の種別を取得する。
	public static int GetDictionaryKind(int in_master_id){
		
		// Padding keeps the kind in the first two characters even for short IDs: 5001234 becomes
		// "005001234", kind 0, while 123456789 gives kind 12.
		string number_str = string.Format("{0:D9}", in_master_id);
		int result = int.Parse(number_str.Substring(0,2));
		
		return result;
	}

    public static bool GetPieceFlag(int in_master_id)
    {
        string number_str = string.Format("{0:D9}", in_master_id);
        // Characters 2 and 3 of the padded ID form the subtype; only 12 and 13 count as pieces.
        int type = int.Parse(number_str.Substring(2, 2));

        bool result = false;
        if (type == 12 || type == 13)
        {
            result = true;
        }
        Debug.Log("GetPieceFlag( )------------------" + result);

        return result;
    }

	/// <summary>
	///  指定した辞書の種別をTYPEに変換する。 
	/// </summary>
	public static GameDefine.TYPE GetDictionaryKind_Enum(int in_master_id){
		// A plain cast, so a kind with no matching TYPE member still comes back holding that
		// number.
		return (GameDefine.TYPE)Utility.GetDictionaryKind(in_master_id);
	}
	

	
	/// <summary>
	/// 指定IDのスタックの可否を取得
	/// </summary>
	public static bool IsStackable( int master_id ){
		int type_dict = GetDictionaryKind( master_id );
		// Only IDs of the ITEM kind stack; ITEM_SELECT, PACKAGE and every other kind do not.
		return type_dict == (int)GameDefine.TYPE.ITEM;
	}
	
	// アイテムの種別を取得する。
	public static GameDefine.ITEM_KIND GetItemKind(int in_master_id){
		
		// Non-item IDs get ITEM_KIND_NULL instead of whatever their digits 2 and 3 hold.
		if ( GetDictionaryKind(in_master_id) != (int)GameDefine.TYPE.ITEM ){
			return GameDefine.ITEM_KIND.ITEM_KIND_NULL;
		}
		
		// The two digits right after the kind: an item ID padded as NN07xxxxx gives ITEM_KIND 7.
		string number_str = (in_master_id.ToString("D9")).Substring(2,2);
		int result = int.Parse( number_str );
		
		return (GameDefine.ITEM_KIND)result;
	}
	
	
	/// <summary>
	/// 指定タグに該当するテキストの取得
	/// </summary>
	public static string GetName(int master_id)
    {
        // A missing text entry gives an empty string rather than null, so each branch returns a
        // usable string.
        System.Func<string, string> get_str_func = ( key ) => {
            var text_data = GameSystem.instance.text_manager.GetTextData( key );
            return ( text_data == null ) ? string.Empty : text_data.text;
        };

        // The kind picks the key prefix and the unpadded decimal ID is appended, so an ITEM-kind
        // ID n looks up "item_name_n". Kinds not listed give an empty string.
        switch ( GetDictionaryKind( master_id ) ) {
            case ( int )GameDefine.TYPE.COSTUME:
                return get_str_func( "character_cos_name_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.WEAPON:
                return get_str_func( "character_wp_name_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.ITEM:
                return get_str_func( "item_name_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.ITEM_SELECT:
            // Selection and package IDs share the item name keys.
            case ( int )GameDefine.TYPE.PACKAGE:
                return get_str_func( "item_name_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.SKILL:
                return get_str_func( "skill_name_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.ABILITY:
                return get_str_func( "ability_name_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.SYMBOL:
                return get_str_func( "symbol_name_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.ACCESSORY:
                return get_str_func( "accessory_name_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.PRESENT_ITEM:
                return get_str_func( "present_pose_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.GACHA_BONUS_ITEM:
                return get_str_func( "login_item_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.PASSIVE:
                return get_str_func( "passive_name_" + master_id.ToString() );

            default:
                break;
        }

        return string.Empty;
    }
	
	/// <summary>
	/// 指定タグに該当するフレーバーの取得
	/// </summary>
	public static string GetFlavor(int master_id, int level = 0)
	{
        // Same lookup as in GetName; a missing entry gives an empty string.
        System.Func<string, string> get_str_func = ( key ) => {
            var text_data = GameSystem.instance.text_manager.GetTextData( key );
            return ( text_data == null ) ? string.Empty : text_data.text;
        };

        // For skill, passive and ability a nonzero level adds a "_level" suffix, so level 0 reads
        // the base entry; the other kinds ignore level.
        switch ( GetDictionaryKind( master_id ) ){
            case ( int )GameDefine.TYPE.COSTUME:
                return get_str_func( "character_cos_flavor_text_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.WEAPON:
                return get_str_func( "character_wp_flavor_text_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.ITEM:
                return get_str_func( "item_flavor_text_" + master_id.ToString() );

            case ( int )GameDefine.TYPE.SKILL:
                if ( level != 0 ) {
                    return get_str_func( "skill_flavor_text_" + master_id.ToString() + "_" + level.ToString() );
                }else{
                    return get_str_func( "skill_flavor_text_" + master_id.ToString() );
                }

            case ( int )GameDefine.TYPE.PASSIVE:
                if ( level != 0 ) {
                    return get_str_func( "passive_flavor_text_" + master_id.ToString() + "_" + level.ToString() );
                }else{
                    return get_str_func( "passive_flavor_text_" + master_id.ToString() );
                }

            case ( int )GameDefine.TYPE.ABILITY:
                if ( level != 0 ) {
                    return get_str_func( "ability_flavor_text_" + master_id.ToString() + "_" + level.ToString() );
                }else{
                    return get_str_func( "ability_flavor_text_" + master_id.ToString() );
                }

            case ( int )GameDefine.TYPE.SYMBOL:
                return get_str_func( "symbol_flavor_text_" + master_id.ToString() );

            default:
                return string.Empty;
		}

	
	}
	
	//スキルのフレーバーを取得
	public static string GetSkillFlavor( int master_id, int skill_level )
	{
        System.Func<string, string> get_str_func = ( key ) => {
            var text_data = GameSystem.instance.text_manager.GetTextData( key );
            return ( text_data == null ) ? string.Empty : text_data.text;
        };

        switch ( GetDictionaryKind( master_id ) ) {
            case ( int )GameDefine.TYPE.SKILL:
                // Unlike GetFlavor, the suffix is added for every level, so level 0 asks for a key
                // ending in "_0".
                return get_str_func( "skill_flavor_text_" + master_id.ToString() + "_" + skill_level.ToString() );

            case ( int )GameDefine.TYPE.PASSIVE:
                return get_str_func( "passive_flavor_text_" + master_id.ToString() + "_" + skill_level.ToString() );

            case ( int )GameDefine.TYPE.ABILITY:
                return get_str_func( "ability_flavor_text_" + master_id.ToString() + "_" + skill_level.ToString() );

            default:
                return string.Empty;
		}
	}
	
	//フルネームを取得
	public static string GetCharaFullName( int master_id )
	{
		// Only costume IDs carry a character; other kinds give an empty string.
		if( GetDictionaryKind( master_id ) != (int)GameDefine.TYPE.COSTUME ){
			return string.Empty;
		}
		
		int chara_id = GetCharacterId_Short(master_id);
		TextManager text_manager = GameSystem.instance.text_manager;
		// The short ID is padded to two digits: 7 looks up "character_full_name_07", 23 gives
		// "_23", and 123 stays three digits.
		TextManager.TextData text_data = text_manager.GetTextData( "character_full_name_" + chara_id.ToString("D2") );
		return ((text_data == null)? string.Empty : text_data.text);
	}
	
	/// <summary>
	/// レベルの最大値を取得する
	/// </summary>
	public static int GetLevelMax(int master_id){
		
		DictionaryDataSystem dict_data_system	= GameSystem.instance.data_system.dictionary_data_system;
		// Kinds other than symbol, skill, passive and ability keep this default of 1.
		int result = 1;
		
		int type_dict = GetDictionaryKind( master_id );
		switch (type_dict){
		case (int)GameDefine.TYPE.SYMBOL:
			DictionaryRarityLevel rarity_lv_dict = dict_data_system.GetRarityLevelDictionary(type_dict);
			DictionarySymbol symbol_dict = dict_data_system.GetSymbolDictionary(master_id);
			// Rarity indexes the per-kind max-level list from 1: rarity 3 reads max_level[2]. A
			// rarity above the list length keeps the default 1.
			if( symbol_dict.symbol.rarity <= rarity_lv_dict.max_level.Count ){
				result = rarity_lv_dict.max_level[symbol_dict.symbol.rarity - 1];
			}
			break;
		case (int)GameDefine.TYPE.SKILL:
            result = dict_data_system.GetMotionAttackData(master_id).max_level_;
        break;
        
        case ( int )GameDefine.TYPE.PASSIVE:
            result = dict_data_system.GetPassiveActionMotion( master_id ).max_level_;
        break;
        
        case (int)GameDefine.TYPE.ABILITY:
            result = dict_data_system.GetAbilityDictionary(master_id).max_level;
        break;
        }

        return result;
    }

	///変換方法の決定
	public enum TextPattern
	{
		Remained,
		Before
	}
	
	/// <summary>
	/// unix時間を変換して返す。
	/// </summary>
	public static string ConvertUnixTimeToTime(int time, TextPattern pattern)
	{
		TextManager text_manager = GameSystem.instance.text_manager;
		TextManager.TextData text_data = null;
			
		string min_str   = string.Empty;
		string hour_str  = string.Empty;
		string day_str   = string.Empty;
		string other_str = string.Empty;
		
		// Unit thresholds in seconds: 60, 3600 and 86400.
		int min  = 60;
		int hour = min  * 60;
		int day  = hour * 24;

		switch (pattern){
		case TextPattern.Remained:
			min_str   = "convert_min_pattern_remained";
			hour_str  = "convert_hour_pattern_remained";
			day_str   = "convert_day_pattern_remained";
			other_str = "convert_other_pattern_remained";
			break;
		case TextPattern.Before:
			min_str   = "convert_min_pattern_before";
			hour_str  = "convert_hour_pattern_before";
			day_str   = "convert_day_pattern_before";
			other_str = "convert_other_pattern_before";
			break;
		}

		// The largest unit that fits wins and the count is truncated: 90000 seconds gives 1 day,
		// 7199 gives 1 hour. Under 60 uses the other text with no number. The day, hour and minute
		// texts are format strings whose {0} receives the count; pattern chooses which key set is
		// used.
		if( time >= day){
			text_data = text_manager.GetTextData( day_str );
			return string.Format( text_data.text, time / day );
		}else if( time >= hour ){
			text_data = text_manager.GetTextData( hour_str );
			return string.Format( text_data.text, time / hour );
		}else if( time >= min ){
			text_data = text_manager.GetTextData( min_str );
			return string.Format( text_data.text, time / min );
		}else{
			text_data = text_manager.GetTextData( other_str );
			return text_data.text;
		}
	}

	/// <summary>
	/// unix時間を日本語を使って表示する
	/// </summary>
	public static string ConvertUnixTimeToDate(int time)
	{
		TextManager text_manager = GameSystem.instance.text_manager;
		// Only month and day are shown, each followed by its localized suffix text; year and time
		// of day are dropped.
		System.DateTime convert_time = fromUnixTime(time);
		string return_string = string.Empty;

        //月日のみとします
        return_string += convert_time.Month.ToString() + text_manager.GetTextData("month").text;
        return_string += convert_time.Day.ToString() + text_manager.GetTextData("day").text;

        return return_string;
    }

	/// <summary>
	/// Unix時間をDateTimeで返す
	/// </summary>
	public static System.DateTime fromUnixTime(long in_unix_time)
	{
		System.DateTime return_date_time = UNIX_EPOCH;
		// Input is seconds. The result is the UTC instant plus nine hours with Kind still Utc, so
		// its fields read as wall-clock time at that offset.
		return return_date_time.AddSeconds(in_unix_time).AddHours(9);
	}
	
	/// <summary>
	/// DateTimeをUnix時間へ変換する
	/// </summary>
	public static int FromDateTime(System.DateTime dateTime)
	{
		// Fractional seconds are truncated by the int cast.
		double unixTime = (dateTime.ToUniversalTime() - UNIX_EPOCH).TotalSeconds;
		return (int)unixTime;
	}
	
	//WebViewのローカルHTMLのURLを作成
	public static string MakeWebViewURL( string file_name )
	{
		// Root is the resource path plus the fixed webview/ja folder. file_name may carry a query
		// string, as OpenInformationWebView passes.
		string root_path = GameSystem.instance.assets_data_load.getResourcePath(false) + "webview/ja/";
		return System.IO.Path.Combine(root_path,file_name);
	}
	/// <summary>
	/// コスチュームマスターIDからキャラクターIDを取得
	/// </summary>
	/// <returns>The character identifier.</returns>
	/// <param name="equip_param">Equip parameter.</param>
	public static int GetCharacterId_Full( UserEquipParam equip_param )
	{
			DictionaryDataSystem dictionary_data_system = GameSystem.instance.data_system.dictionary_data_system;
			// The full character ID comes from the costume dictionary entry for the equipped ID,
			// not from the ID's digits.
			DictionaryCostume cos = dictionary_data_system.GetCostumeDictionary (equip_param.id); // コスチュームのデータ辞書
			return cos.character_id_;
	}
	/// <summary>
	/// データ辞書から短いキャラクターIDを取得（経験値用）
	/// </summary>
	/// <returns>The character identifier.</returns>
	public static int GetCharacterId_Short( DictionaryCostume dict_data_costume )
	{
		// Keeps the last two decimal digits of the full character ID, so 1023 gives 23.
		return dict_data_costume.character_id_ % 100;
	}
	
	/// <summary>
	/// コスチュームマスターIDから短いキャラクターIDを返す（経験値用）
	/// </summary>
	/// <returns>The character identifier.</returns>
	/// <param name="equip_param">Equip parameter.</param>
	public static int GetCharacterId_Short( UserEquipParam equip_param )
	{
		return GetCharacterId_Full( equip_param ) % 100;
	}
	
	/// <summary>
	/// コスチュームマスターIDから短いキャラクターIDを返す（経験値用）
	/// </summary>
	public static int GetCharacterId_Short( int costume_master_id )
	{
		// 9桁文字列にする
		string id_str = string.Format("{0:D9}", costume_master_id);
		// キャラID部分を抜き出してintにする
		string character_id_str = id_str.Substring(3,3);
		// Digits 3 to 5 of the padded ID: 101023000 gives "023", so 23. The other overloads
		// instead take the dictionary's character ID modulo 100.
		int character_id = int.Parse(character_id_str);
		
		// 経験値がプレイヤーが持つキャラIDで紐づいてるのでその他の情報が欲しい時は仕様を踏まえて変換する必要がある
		
		return character_id;
	}

	public static List<GameObject> RootObjectsOfScene{
		// Builds a new list on each access, holding only the active scene's root objects.
		get{ return new List<GameObject>( UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects() ); }
	}


	/**
	 *	再帰的に deptu をつける.
	 */
	public static void SetPanelDepth(Transform in_trans, int in_depth){

		// Sets this transform's panel and every descendant's to the same depth; transforms without
		// a UIPanel are only walked through.
		UIPanel uiPanel = in_trans.GetComponent<UIPanel>();

		if (uiPanel != null) {
			uiPanel.depth = in_depth;
		}

		foreach( Transform child_trans in in_trans)
		{
			SetPanelDepth( child_trans, in_depth );
		}
	}


	//再帰的に depth を足し込む.
	public static void AddPanelDepth(Transform in_trans, int in_depth){
		
		// Shifts every panel by the same amount, so their relative order holds: depths 1 and 4
		// plus 10 become 11 and 14.
		UIPanel uiPanel = in_trans.GetComponent<UIPanel>();
		
		if (uiPanel != null) {
			uiPanel.depth += in_depth;
		}
		
		foreach( Transform child_trans in in_trans)
		{
			AddPanelDepth( child_trans, in_depth );
		}
	}
	
	/**
	 *	再帰的に 渡されたクラスの深度をつける
	 */
	public static void SetWidgetDepth<T_Widget>(Transform in_trans, int in_depth) 
             where T_Widget : UIWidget
	{
		// GetComponentsInChildren includes in_trans itself but by default skips inactive objects.
		// The panel versions above walk inactive children too.
		T_Widget[] widget_list = in_trans.GetComponentsInChildren<T_Widget>();
		
		foreach (T_Widget widget in widget_list) {
			widget.depth = in_depth;
		}
	}

	//再帰的に渡されたクラスの深度を足す
	public static void AddWidgetDepth<T_Widget>(Transform in_trans, int in_additional_depth) 
             where T_Widget : UIWidget
	{
		T_Widget[] widget_list = in_trans.GetComponentsInChildren<T_Widget>();
		
		foreach (T_Widget widget in widget_list) {
			widget.depth += in_additional_depth;
		}
	}



    /**
	 *	子Transformのレイヤーを再帰的に変更
	 */
	public static void SetLayerAllChildren(Transform trans, int layer)
	{
		// The root's own layer is left unchanged; descendants at every depth are set.
		foreach(Transform child in trans)
		{
			child.gameObject.layer = layer;
			SetLayerAllChildren( child, layer );
		}
	}

	/**
	 *	自Transform＋子TransformのレイヤーをClildren分だけ変更 
	 */
	public static void SetLayerChildrens(Transform trans, int layer)
	{
		// Sets the root and its direct children only; grandchildren keep their layer.
		trans.gameObject.layer = layer;
		
		foreach(Transform child in trans){
			child.gameObject.layer = layer;
		}
	}

	//再帰的にレイヤーを変更
	public static void SetLayerAll(Transform trans, int layer){
		// Sets the root first, then every descendant by recursion.
		trans.gameObject.layer = layer;
		
		foreach( Transform child_trans in trans){
			SetLayerAll( child_trans, layer );
		}
	}


	/**
	 *	指定した名前のトランスフォームを返す。（存在しない場合は NULL）
	 */
	public static Transform GetChildTrans(Transform in_trans, string in_name){
		
		// 初めはルートから始まる。
		if (in_trans.name == in_name) {
			return in_trans;
		}
		
		// After the root itself, each child subtree is searched depth-first in child order, so the
		// first match in that order wins. null means no match anywhere below.
		foreach (Transform child_trans in in_trans) {
			
			// 見つかればそれを返す
			Transform ret_trans = GetChildTrans(child_trans, in_name);
			if (ret_trans != null) {
				return ret_trans;
			}
			
		}
		
		return null;
	}

	//array 用のキーワードでも分解できるように parse用 static メンバを定義
	public static int intParse(string in_str)
	{
		// Any parse failure, null input included, is logged and yields 0.
		int	result = 0;
		try{
			result = int.Parse(in_str);
		}catch(System.Exception exception){
			Debug.Log( exception.Message );
		}
		return	result;
	}
	
	public static float floatParse(string in_str)
	{
		float	result = 0f;
		try{
			result = float.Parse(in_str);
		}catch(System.Exception exception){
			Debug.Log( exception.Message);
			result = 0f;
		}
		return	result;
	}
	
	public static bool boolParse(string in_str)
	{
		// Starts at true, so any string other than "true" or "false" (case ignored) gives true
		// after logging.
		bool	result = true;
		try{
			result = bool.Parse(in_str);
		}catch(System.Exception exception){
			Debug.Log( exception.Message);
		}
		return result;
	}
	//任意の型への変換分解
	public static bool EnumTryParse<T>(string in_str, out T result)
		where T : System.IConvertible
	{
		result = default(T);
		// A non-enum T yields false, with result left at its default.
		if(typeof(T).IsEnum == false)
		{
			return false;
		}
		
		System.Array values = System.Enum.GetValues(typeof(T));
		foreach(var val in values)
		{
			// Matches member names exactly, case included; numeric strings never match.
			if( in_str == val.ToString())
			{
				result = (T)val;
				return true;
			}
		}
		return false;
	}

	//引数のcriterionからfirstまでの距離がsecondまでの距離より近いかどうかを返す
	public static bool IsFirstVectorCloser(Vector3 criterion, Vector3 first, Vector3 second)
	{
		var	vec1 = first - criterion;
		var	vec2 = second - criterion;

		// Squared lengths keep the order without a square root; equal distances return false.
		return vec1.sqrMagnitude < vec2.sqrMagnitude;
	}

	public static void FindSetShader( Transform trans )
	{
	}
	
	//親から子までのパス取得
	public static string GetRelativePass( Transform transform ,Transform target )
	{
		// Collects the names of ancestors strictly between transform and target, each with a
		// leading slash and target's own name left out. For A/B/C/D, GetRelativePass(A, D)
		// recurses up to B and returns "/B/C". If transform is not an ancestor, the walk continues
		// to the scene root.
		if(target.parent==null || target.parent==transform)
		{
			return string.Empty;
		}
		return GetRelativePass(  transform, target.parent ) + "/" + target.parent.name;
	}

    /// <summary>
    /// UILabelに色がついている文字を渡す
    /// </summary>
    public static string BBCode_ColoredText(string text, string color_hexaDecimal)
    {
        // NGUI colour tag: ("abc", "FF0000") gives "[FF0000]abc[-]", where [-] ends the colour.
        return string.Format("[{0}]{1}[-]", color_hexaDecimal, text);
    }
    public static List<string> SplitByString(string original, string separator )
    {
        // Empty pieces are kept: "a,,b" split on "," gives three entries.
        string[]    str_list    = original.Split(new string[]{ separator }, System.StringSplitOptions.None);
        return new List<string>( str_list );
    }

    public static List<string> SplitByLength(string original, int count)
    {
        var str_list    = new List<string>();
        // Chunks of count characters, with a shorter last one: "abcdefg" by 3 gives "abc", "def",
        // "g". An empty string gives an empty list.
        for( var i = 0; i * count < original.Length; i ++ ){
            str_list.Add( original.Substring( i * count, System.Math.Min( count, original.Length - i * count ) ) );
        }
        return str_list;
    }

    public static string ToCsvStr<T>(List<T> source){
        var str_list    = new List<string>( source.Count );
        foreach( var item in source ){
            str_list.Add( item.ToString() );
        }

        // Items are joined with bare commas and no quoting.
        return string.Join( ",", str_list.ToArray() );
    }

    public static string ToCsvStr<T>(List<T> source, System.Func<T,string> to_string){
        var str_list    = new List<string>( source.Count );
        foreach( var item in source ){
            str_list.Add( to_string( item ) );
        }

        return string.Join( ",", str_list.ToArray() );
    }

    public static int CountUnit(int num_total, int num_unit)
    {
        int quotient        = num_total / num_unit;
        // Ceiling division: 10 by 3 is 3 plus 1 for the remainder, giving 4; 9 by 3 gives 3. A
        // zero unit throws DivideByZeroException.
        int additional_unit = ( num_total - num_unit * quotient ) == 0 ? 0 : 1;
        return quotient + additional_unit;
    }

    /// <summary>
    /// グループからコンポーネントを取得する
    /// </summary>
    public static T GetComponentInGroup<T>( IEnumerable<GameObject> target_group ) where T : Component
    {
        // Returns the component from the first object in enumeration order that has one, or null.
        foreach( var go in target_group )
        {
            var component   =  go.GetComponent<T>();
            if( component != null ){
                return component;
            }
        }
        return null;
    }

    public static List<T> GetComponentsInGroup<T>( IEnumerable<GameObject> target_group ) where T : Component
    {
        var components  = new List<T>();
        foreach( var go in target_group )
        {
            var component   =  go.GetComponent<T>();
            if( component != null ){
                components.Add( component );
            }
        }
        return components;
    }

    /// <summary>
    /// 指定された文字列をクリップボードへ格納
    /// </summary>
    public static void SetNativeCopyBuffer(string in_str)
    {
        // Android only. It reaches the current activity through the Unity player class and sets
        // the clipboard on the Android UI thread, as a plain-text clip labelled "simple text".
        AndroidJavaClass unityPlayer    = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
        var unitCurrentActivity       = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        unitCurrentActivity.Call ("runOnUiThread", new AndroidJavaRunnable (()=>{
            AndroidJavaObject androidClipboard = unitCurrentActivity.Call<AndroidJavaObject>( "getSystemService", "clipboard" );

            AndroidJavaClass clipdata = new AndroidJavaClass ("android.content.ClipData");
            AndroidJavaObject setData = clipdata.CallStatic<AndroidJavaObject> ("newPlainText", "simple text", in_str );
            androidClipboard.Call("setPrimaryClip", setData );
            return;
        }));
    }

    //HTMLにアチェスするためのアクセス
    public static void OpenInformationWebView()
    {
        GameSystem system = GameSystem.instance;

        // The list page path gets the user's session id as a query parameter. MakeWebViewURL then
        // prefixes the local resource root before the web view opens.
        string info_list_url_tag = "information/list/";

        //セッションIDもつける
        info_list_url_tag += "?session_id=" + system.data_system.user_param.session_id;

        //ＵＲＬ生成
        system.web_view_system.url_ = MakeWebViewURL(info_list_url_tag);

        //オープン
        system.web_view_system.Open(true);
    }



    // ミッション関連の拡張クラス
	public static class Mission
	{
		// Mission.IDから、IDの種別数字を取り出す。
		public static int ReturnTypeNumber(int mission_id)
		{
			// Takes the third character of the unpadded decimal ID, so 1234567 gives 3. IDs under
			// three digits throw.
			int type = int.Parse( mission_id.ToString().Substring( 2, 1 ) );
			return type;
		}
	}

    /// <summary>
    /// Tries each comparer in order and returns the first nonzero result, so earlier conditions
    /// take priority.
    /// </summary>
    public class MultiConditionComparer<T> : IComparer<T>
    {
        private List<System.Func<T,T,int>> comparers;

        public MultiConditionComparer( IEnumerable<System.Func<T,T,int>> comparers )
        {
            this.comparers  = comparers.ToList();
        }

        public MultiConditionComparer( params System.Func<T,T,int>[] comparers )
        {
            this.comparers  = comparers.ToList();
        }

        /// <summary>
        /// Each key selector becomes an ascending comparison by subtracting the two keys.
        /// </summary>
        public MultiConditionComparer( IEnumerable<System.Func<T,int>> key_selector )
        {
            comparers  = ( from key in key_selector
                          select CreateComparer( key ) ).ToList();
        }

        public MultiConditionComparer( params System.Func<T,int>[] key_selectors )
        {
            comparers  = ( from key in key_selectors
                          select CreateComparer( key ) ).ToList();
        }
        
        public int Compare( T x, T y )
        {
            // With keys (rarity, level), x = (3, 5) and y = (3, 2) tie on rarity; then 5 − 2 = 3
            // sorts x after y. No conditions, or all tied, give 0.
            foreach( var comparer in comparers ){
                var diff    = comparer( x, y );
                if( diff != 0 ){
                    return diff;
                }
            }

            return 0;
        }

        private System.Func<T,T,int> CreateComparer( System.Func<T, int> key_selector ){
            return ( x, y ) => key_selector( x ) - key_selector( y );
        }

    }
}
