/*
 * Builds a confirmation dialog that compares the emblem on the party leader's equipped costume or
 * weapon with a new emblem given by id. init fills the before side from the equipped item,
 * including up to three sub-effect rows, and the after side from the symbol dictionary with level
 * and rarity both fixed at 1. open plays the scale and alpha animations together, then activates
 * and refreshes both icon objects. close reverses the animations and hides body and mask. The
 * entry and cancel flags are set by push_entry and push_cancel and are read or cleared by callers
 * through public setters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultEmblemInfoCtrl : MonoBehaviour
{
    //エフェクト系
    private bool is_entry_;         //画面が押されたか
    private bool is_cancel_;        //画面が押されたか

    //オブジェクト
    [SerializeField]
    private ScaleAnimation scale_anime_;
    [SerializeField]
    private AlphaAnimation alpha_anime_;
    [SerializeField]
    private GameObject body_;
    [SerializeField]
    private GameObject mask_;

    [SerializeField]
    private UILabel mesage00_;
    [SerializeField]
    private UILabel mesage01_;
    [SerializeField]
    private UILabel mesage02_;
    [SerializeField]
    private UILabel num_;
    [SerializeField]
    private UILabel warning_;

    [SerializeField]
    private List<GameObject> icon_prefab_list_;

    /// <summary>
    /// Both flags start true, so a caller polling them before the first open or close is not
    /// blocked.
    /// </summary>
    private bool is_open_ = true;   //開く終了チェック：True開き終わった
    private bool is_close_ = true;  //閉じる終了チェック：True閉じ終わった


    /// <summary>
    /// Holds the widgets for one side of the comparison. It is serializable so the labels and
    /// objects can be wired in the inspector.
    /// </summary>
    [System.Serializable]
    public class EmblemInfo {
        public GameObject emblem_detail;
        public GameObject emblem_not_set;
        public UILabel name_;
        public UILabel info_;
        public UILabel status_name_;
        public UILabel status_num_;

        public GameObject param00_obj_;
        public UILabel param00_name_;
        public UILabel param00_num_;

        public GameObject param01_obj_;
        public UILabel param01_name_;
        public UILabel param01_num_;
        
        public GameObject param02_obj_;
        public UILabel param02_name_;
        public UILabel param02_num_;

        public LocalizeUILabel level_localizer_;
        public ExternalizedUILabel rarity_label_;

        public GameObject icon_;
        /// <summary>
        /// openCoroutine activates and refreshes icon_data_.obj, so obj must be assigned for both
        /// sides before open runs.
        /// </summary>
        public IconData icon_data_;
    };
    [SerializeField]
    private EmblemInfo emblem_before_=new EmblemInfo();
    [SerializeField]
    private EmblemInfo emblem_after_=new EmblemInfo();

    /// <summary>
    /// SetIcon chooses the component by dictionary kind: symbol and costume ids use MenuEquipIcon
    /// filled from equip, and any other kind uses MenuCommonIcon with the id.
    /// </summary>
    [System.Serializable]
    public class IconData
    {
        public GameObject obj;
        public int id;
        public UserEquipParam equip = new UserEquipParam();

        /// <summary>
        /// 見た目の反映
        /// </summary>
        public void SetIcon()
        {
            int kind = Utility.GetDictionaryKind(id);
            switch (kind)
            {
                case (int)CommonConst.DATA_KIND.SYMBOL:
                    MenuEquipIcon equip_icon_s = obj.GetComponent<MenuEquipIcon>();
                    equip_icon_s.InitIcon(equip);
                    break;

                case (int)CommonConst.DATA_KIND.EQUIP_COSTUME:
                    MenuEquipIcon equip_icon_c = obj.GetComponent<MenuEquipIcon>();
                    equip_icon_c.InitIcon(equip);
                    break;

                default:
                    MenuCommonIcon icon = obj.GetComponent<MenuCommonIcon>();
                    icon.SetIcon(id, false);
                    break;
            }
        }
    };

    /// <summary>
    /// アイコン生成
    /// </summary>
    /// <param name="in_icon_id"></param>
    /// <param name="in_root"></param>
    /// <returns></returns>
    private IconData CreateIcon(int in_icon_id, GameObject in_root)
    {
        GameSystem game_system = GameSystem.instance;
        // The prefab is chosen by kind: costume uses index 1, symbol uses index 2, and any other
        // kind uses index 0. icon_prefab_list_ therefore needs at least three entries whenever a
        // symbol id is passed.
        int kind = Utility.GetDictionaryKind(in_icon_id);
        int prefab_type = 0;
        switch (kind)
        {
            case (int)CommonConst.DATA_KIND.EQUIP_COSTUME: prefab_type = 1; break;
            case (int)CommonConst.DATA_KIND.SYMBOL: prefab_type = 2; break;
        }

        GameObject obj = game_system.pool_system.Spawn("QuestResult",
            icon_prefab_list_[prefab_type].transform, Vector3.zero, Quaternion.identity, null).gameObject;
        obj.transform.parent = in_root.transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(1, 1, 1);
        Utility.SetLayerAll(obj.transform, LayerMask.NameToLayer("UIMain"));
        // Panel depth is raised by 100 for this overload; the equip-based overload below uses 350.
        Utility.AddPanelDepth(obj.transform, 100);
        // The icon is spawned inactive and stays hidden until something activates it.
        obj.SetActive(false);

        IconData icon_data = new IconData();
        icon_data.obj = obj;
        icon_data.id = in_icon_id;

        // The id-based icon gets placeholder equip values: no instance, level 1, rarity 1, rack 0,
        // no skill levels and status 0.
        icon_data.equip.instance_id = 0;
        icon_data.equip.id = in_icon_id;
        icon_data.equip.level = 1;
        icon_data.equip.rare = 1;
        icon_data.equip.rack = 0;
        icon_data.equip.skill_level = null;
        icon_data.equip.status = 0;

        return icon_data;
    }

    private IconData CreateIcon(UserEquipParam in_equip, GameObject in_root)
    {
        GameSystem game_system = GameSystem.instance;
        int kind = Utility.GetDictionaryKind(in_equip.id);
        int prefab_type = 0;
        switch (kind)
        {
            case (int)CommonConst.DATA_KIND.EQUIP_COSTUME: prefab_type = 1; break;
            case (int)CommonConst.DATA_KIND.SYMBOL: prefab_type = 2; break;
        }

        GameObject obj = game_system.pool_system.Spawn("QuestResult",
            icon_prefab_list_[prefab_type].transform, Vector3.zero, Quaternion.identity, null).gameObject;
        obj.transform.parent = in_root.transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(1, 1, 1);
        Utility.SetLayerAll(obj.transform, LayerMask.NameToLayer("UIMain"));
        Utility.AddPanelDepth(obj.transform, 350);
        obj.SetActive(false);

        IconData icon_data = new IconData();
        icon_data.obj = obj;
        icon_data.id = in_equip.id;
        // Unlike the id overload, this keeps the equip passed in rather than building placeholder
        // values.
        icon_data.equip = in_equip;

        return icon_data;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void init( int in_equip_id, int in_symbol_id )
    {
        GameSystem game_system = GameSystem.instance;
        UserParam user_param = game_system.data_system.user_param;
        // leader_id is used as an index into member_id of the selected party, and that member's
        // character record is then looked up.
        int party_no = user_param.party_data[user_param.select_party_id].leader_id;
        UserCharacterParam user_chara = user_param.get_character_data(user_param.party_data[user_param.select_party_id].member_id[party_no]);
        UserEquipParam user_equip;
        // A value of exactly 1 selects the costume; every other value selects the weapon. The same
        // value is passed to Utility.GetLevelMax for the after side.
        if( in_equip_id == 1 )
        {
            user_equip = user_param.get_costume_instance_data(user_chara.instance_costume_id);
        }
        else
        {
            user_equip = user_param.get_weapon_instance_data(user_chara.instance_weapon_id);
        }

        //======================================================================================
        // 変更前
        //==========
        emblem_before_.name_.text = user_equip.GetSymbolName();
        emblem_before_.info_.text = user_equip.GetSymbolFlavorText();

        emblem_before_.status_name_.text = user_equip.GetMainEffectName();
        emblem_before_.status_num_.text = user_equip.GetMainEffectNum();

        // When IsSymbol is true the detail view is shown and filled; otherwise only the not-set
        // view is shown.
        if( user_equip.IsSymbol() ) 
        {
            emblem_before_.emblem_detail.SetActive(true);
            emblem_before_.emblem_not_set.SetActive(false);

            string param00_name = user_equip.GetSubEffectName( 0 );
            string param00_num = user_equip.GetSubEffectNum( 0 );
            // A row is hidden only when both its name and its value are empty. For example, an
            // empty name with a value of "+5" still shows the row.
            if( param00_name == string.Empty && param00_num == string.Empty ) emblem_before_.param00_obj_.SetActive(false);
            else
            {
                emblem_before_.param00_obj_.SetActive(true);
                emblem_before_.param00_name_.text = param00_name;
                emblem_before_.param00_num_.text = param00_num;
            }

            string param01_name = user_equip.GetSubEffectName( 1 );
            string param01_num = user_equip.GetSubEffectNum( 1 );
            if( param01_name == string.Empty && param01_num == string.Empty ) emblem_before_.param01_obj_.SetActive(false);
            else
            {
                emblem_before_.param01_obj_.SetActive(true);
                emblem_before_.param01_name_.text = param01_name;
                emblem_before_.param01_num_.text = param01_num;
            }

            string param02_name = user_equip.GetSubEffectName( 2 );
            string param02_num = user_equip.GetSubEffectNum( 2 );
            if( param02_name == string.Empty && param02_num == string.Empty ) emblem_before_.param02_obj_.SetActive(false);
            else
            {
                emblem_before_.param02_obj_.SetActive(true);
                emblem_before_.param02_name_.text = param02_name;
                emblem_before_.param02_num_.text = param02_num;
            }
        }
        else { 
            emblem_before_.emblem_detail.SetActive(false);
            emblem_before_.emblem_not_set.SetActive(true);
        }

        UserEquipParam equip;
        if( user_equip.IsSymbol() ) 
        {
            // The before icon shows the first entry in symbol, using its master id and level, with
            // rarity fixed at 1.
            emblem_before_.icon_.SetActive(true);

            equip = new UserEquipParam();
            equip.instance_id = 0;
            equip.id = user_equip.symbol[0].master_id;
            equip.level = user_equip.symbol[0].level;
            equip.rare = 1;
            equip.rack = 0;
            equip.skill_level = null;
            equip.status = 0;

            emblem_before_.icon_data_.id = equip.id;
            emblem_before_.icon_data_.equip = equip;

            // The level is passed as insert text for the localizer rather than written to a label
            // directly.
            emblem_before_.level_localizer_.InsertText = new string[]{ equip.level.ToString() };
            emblem_before_.rarity_label_.text = equip.rare.ToString();

            mesage00_.text = "装着中の紋章は、強化石に変換されます。新しい紋章を装着しますか？";
            mesage01_.text = "獲得強化石";
            mesage02_.text = string.Empty;
            // The number shown is the sell value of the first attached symbol.
            num_.text = user_equip.symbol[0].CalcSellValue().Value.ToString();
        }
        else {
            // With no current emblem, the before icon is hidden and all three messages and the
            // number are blanked.
            emblem_before_.icon_.SetActive(false);
            mesage00_.text = string.Empty;
            mesage01_.text = string.Empty;
            mesage02_.text = string.Empty;
            num_.text = string.Empty;
        }

        // The warning text is set on both branches.
        warning_.text = "変更を元に戻すことは出来ません。";

        //======================================================================================
        // 変更後
        //==========
        DictionaryDataSystem dictionary_data_system = GameSystem.instance.data_system.dictionary_data_system;
    	// The after side is built from dictionary data for in_symbol_id, not from any owned item.
    	DictionarySymbol symbol = dictionary_data_system.GetSymbolDictionary(in_symbol_id);
        emblem_after_.name_.text = symbol.GetSymbolName();
        emblem_after_.info_.text = symbol.GetSymbolFlavorText();
        emblem_after_.status_name_.text = symbol.GetMainEffectName();
        // GetMainEffectValue is given 1 and the level cap returned for in_equip_id.
        emblem_after_.status_num_.text = symbol.GetMainEffectValue(1 ,Utility.GetLevelMax( in_equip_id ) );
        // The after side's sub-effect texts are blanked, while the param objects keep whatever
        // active state they already had.
        emblem_after_.param00_name_.text = string.Empty;
        emblem_after_.param00_num_.text = string.Empty;
        emblem_after_.param01_name_.text = string.Empty;
        emblem_after_.param01_num_.text = string.Empty;
        emblem_after_.param02_name_.text = string.Empty;
        emblem_after_.param02_num_.text = string.Empty;

        // These values are written into the existing icon_data_.equip in place, with the same
        // placeholder values CreateIcon uses.
        emblem_after_.icon_data_.id = in_symbol_id;
        emblem_after_.icon_data_.equip.instance_id = 0;
        emblem_after_.icon_data_.equip.id = in_symbol_id;
        emblem_after_.icon_data_.equip.level = 1;
        emblem_after_.icon_data_.equip.rare = 1;
        emblem_after_.icon_data_.equip.rack = 0;
        emblem_after_.icon_data_.equip.skill_level = null;
        emblem_after_.icon_data_.equip.status = 0;

        emblem_after_.level_localizer_.InsertText = new string[]{ emblem_after_.icon_data_.equip.level.ToString() };
        emblem_after_.rarity_label_.text = emblem_after_.icon_data_.equip.rare.ToString();
        
    }    

    /// <summary>
    /// カーテンのOpen処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator openCoroutine()
    {
        is_open_ = false;
        body_.SetActive(true);
        mask_.SetActive(true);

        // Both animations start on the same frame, and the loop continues until both report
        // finished.
        scale_anime_.play();
        alpha_anime_.play();
        while (true)
        {
            if (scale_anime_.isEnd() && alpha_anime_.isEnd()) 
            {
                break;
            }
            yield return null;
        }

        // The icons are shown and refreshed only after the opening animation completes. Both must
        // have obj assigned, or this step fails.
        emblem_before_.icon_data_.obj.SetActive(true);
        emblem_before_.icon_data_.SetIcon();
        emblem_after_.icon_data_.obj.SetActive(true);
        emblem_after_.icon_data_.SetIcon();
        is_open_ = true;
        yield return null;
    }


    /// <summary>
    /// カーテンのClose処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator closeCoroutine()
    {
        // No reset is called before reversing, so the close starts from wherever the animations
        // currently are.
        is_close_ = false;
        scale_anime_.reverse();
        alpha_anime_.reverse();
        while (true)
        {
            if (scale_anime_.isEnd() && alpha_anime_.isEnd())
            {
                break;
            }
            yield return null;
        }

        // Body and mask are hidden only after both reverse animations have ended.
        body_.SetActive(false);
        mask_.SetActive(false);
        is_close_ = true;
        yield return null;
    }


    //**************************************************
    //**************************************************
    //
    // プロパティ
    //
    //**************************************************
    //**************************************************
    public bool is_entry { get{return is_entry_;} set{is_entry_ = value;} }
    /// <summary>
    /// Both flags are writable so a caller can clear them before reusing the dialog; nothing in
    /// this class resets them.
    /// </summary>
    public bool is_cancel { get{return is_cancel_;} set{is_cancel_ = value;} }
    public bool is_open { get { return is_open_; } }
    public bool is_close { get { return is_close_; } }


    //**************************************************
    //**************************************************
    //
    // Publicメソッド
    //
    //**************************************************
    //**************************************************
    /// <summary>
    /// カーテン開く
    /// </summary>
    public void open()
    {
        StartCoroutine(openCoroutine());
    }


    /// <summary>
    /// カーテン閉じる
    /// </summary>
    public void close()
    {
        StartCoroutine(closeCoroutine());
    }


    /// <summary>
    /// 決定ボタン押下
    /// </summary>
    public void push_entry()
    {
        // This only records the press; the caller decides what to do by polling is_entry.
        is_entry_ = true;
    }


    /// <summary>
    /// キャンセルボタン押下
    /// </summary>
    public void push_cancel()
    {
        // This only records the press; the caller decides what to do by polling is_cancel.
        is_cancel_ = true;
    }
}
