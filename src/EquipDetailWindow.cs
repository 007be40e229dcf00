using System;
using System.Collections;
using System.Collections.Generic;
using UIParameter;
using UnityEngine;
using MenuMemoria;
using MemoriaAPI;
using WebClient.API.memoria;
using Save;

/// <summary>
/// Detail window for one equipment item; Open must be called after Start has built the skill
/// plates, since SetData indexes all four of them.
/// </summary>
public class EquipDetailWindow : MonoBehaviour
{
    public System.Action end_call_back_;

    /// <summary>
    /// Button state captured on Open and restored by EndWindow, so the caller's screen gets back
    /// the mode it had before the window opened.
    /// </summary>
    ButtonState state = ButtonState.All;
    [SerializeField]
    private List<LabelParamObjectType> params_of_label_toggle_0_;       //ENがついているのはENバージョンです。
    [SerializeField]
    private List<LabelParamObjectType> params_of_label_toggle_1_;       //ENに消さないで

    //エレクトロン処理
    [SerializeField]
    private GameObject skill_info_;
    [SerializeField]
    private GameObject status_info_;

    /// <summary>
    /// Shared by both API success handlers; each sets its own text key before opening the popup.
    /// </summary>
    PopupParam popup_param_ = new PopupParam();
    SetMainMemoriaAPI set_main_api_ = new SetMainMemoriaAPI();
    SetFavoriteAPI set_favorite_api_ = new SetFavoriteAPI();

    [SerializeField]
    BattleSkillInformationPlate PlatePrefab;
    [SerializeField]
    List<string> tab_sprite_name_ = new List<string>();
    [SerializeField]
    List<UISprite> tab_sprite_list_ = new List<UISprite>();
    [SerializeField]
    List<ExternalizedUILabel> tab_label_list_ = new List<ExternalizedUILabel>();
    /// <summary>
    /// Filled by CreatePlate with exactly four plates; SetData reads indexes 0 to 3 without a
    /// bounds check.
    /// </summary>
    List<BattleSkillInformationPlate> skill_plate_list = new List<BattleSkillInformationPlate>();
    [SerializeField]
    List<string> attribute_icon_name_ = new List<string>();

    public UserEquipParam equip_param_;
    //ステータス変数
    [SerializeField]
    public MemoriaModelInitializer character_;
    [SerializeField]
    public UILabel equip_name_;           //武器名
    [SerializeField]
    public UILabel equip_char_;           //キャラ名
    [SerializeField]
    public UILabel rate_text_;            //レア
    [SerializeField]
    public UILabel equip_lv_;             //レベル
    [SerializeField]
    public UILabel rack_lv_;              //錬成レベル
    [SerializeField]
    private UILabel hp_text_;             //HP
    [SerializeField]
    private UILabel atk_text_;            //攻撃力
    [SerializeField]
    private UILabel def_text_;            //物防
    [SerializeField]
    private UILabel spd_text_;            //素早さ
    [SerializeField]
    private UILabel crt_rate_text_;       //クリ率
    [SerializeField]
    private UILabel crt_power_text_;      //クリ威力
    [SerializeField]
    private UILabel en_hp_text_;          //HP
    [SerializeField]
    private UILabel en_atk_text_;         //攻撃力
    [SerializeField]
    private UILabel en_def_text_;         //物防
    [SerializeField]
    private UILabel en_spd_text_;         //素早さ
    [SerializeField]
    private UILabel en_crt_rate_text_;    //クリ率
    [SerializeField]
    private UILabel en_crt_power_text_;   //クリ威力
    //エンブレム変数
    [SerializeField]
    public GameObject emblem_detail_;     //エンブレムの詳細
    [SerializeField]
    public UILabel emblem_name_;          //エンブレムの名前
    [SerializeField]
    public UILabel emblem_text_;          //エンブレムの説明文
    [SerializeField]
    public UILabel emblem_lv_;            //エンブレムのレベル
    [SerializeField]
    public MenuCommonIcon emblem_icon_;   //装備中のエンブレムアイコン
    [SerializeField]
    public GameObject emblem_not_set_;    //エンブレム未装備時の表示

    //スキル変数
    [SerializeField]
    public UIGrid skill_grid_;
    [SerializeField]
    private UISprite main_button_;
    [SerializeField]
    private UISprite favorite_button_;

    [SerializeField]
    private Transform skill_detail_popup_prefab_;
    private SkillDetailWindow skill_detail_popup_;

    [SerializeField]
    private UISprite attribute_icon_;

    [SerializeField]
    protected UISprite rarity_number_sprite_;
    [SerializeField]
    protected UISprite rarity_star_sprite_;
    [SerializeField]
    protected string rarity_sprite_format_yellow_;
    [SerializeField]
    protected string rarity_sprite_format_pink_;
    [SerializeField]
    protected string rarity_star_format_yellow_;
    [SerializeField]
    protected string rarity_star_format_pink_;

    // Use this for initialization
    public void Start()
    {
        character_.Init();

        CreatePlate();
        popup_param_.header_text_key_ = "news";
        popup_param_.popup_mode_ = PopupMode.Normal;
    }

    /// <summary>
    /// Shows the window at zero scale so nothing is visible until StartWindow scales it to 1 after
    /// the fade finishes.
    /// </summary>
    public void Open(UserEquipParam param, Action end_call_back = null)
    {
        state = GameSystem.instance.button_system.state;

        transform.localScale = new Vector3(0, 0, 0);
        gameObject.SetActive(true);

        //黒塗り用フェード
        GameSystem.instance.fade.fade_out();

        end_call_back_ = end_call_back;

        equip_param_ = param;

        // Resets the tabs to the skill-window layout on every open, so the previous tab choice is
        // not kept.
        SetSkillWindow();

        GameSystem.instance.coroutine_manager.Run(StartWindow());
    }

    /// <summary>
    /// Input is switched off for the one-second fade so no button can act on a half-shown window;
    /// data is filled only after the window becomes visible.
    /// </summary>
    IEnumerator StartWindow()
    {
        GameSystem.instance.button_system.state = ButtonState.Off;

        //黒塗り用フェード
        GameSystem.instance.fade.fade_out();

        yield return new WaitForSeconds(1.0f);

        GameSystem.instance.button_system.state = ButtonState.Window;
        transform.localScale = new Vector3(1, 1, 1);

        //黒塗り用フェード
        GameSystem.instance.fade.fade_in();

        SetData();

        GameSystem.instance.button_system.back_key.enabled = true;
        // The back key handler is pushed here and popped in PushBackButton; the two must stay
        // paired or the back key stack drifts.
        GameSystem.instance.button_system.back_key.Push(PushBackButton);
    }

    /// <summary>
    /// Refills every label from equip_param_; it is also run again after a main or favourite API
    /// success to show the new status.
    /// </summary>
    public void SetData()
    { 
        //お気に入りの表示
        if (equip_param_.instance_id > 0)
        {
            // Status 4 and 5 both show the favourite mark and 2 and 5 both show the lock mark, so
            // 5 means both are set.
            if (equip_param_.status == 4 ||
                equip_param_.status == 5)
            {
                //アイコンをお気に入りマークに
                main_button_.spriteName = "memoria_button_favorite_icon_on";
            }
            else
            {
                //元に戻す
                main_button_.spriteName = "memoria_button_favorite_icon_off";
            }
            if (equip_param_.status == 2 ||
                equip_param_.status == 5)
            {
                //アイコンをロックマークにする
                favorite_button_.spriteName = "memoria_button_lock_icon_on";
            }
            else
            {
                //元に戻す
                favorite_button_.spriteName = "memoria_button_lock_icon_off";
            }
            main_button_.gameObject.SetActive(true);
            favorite_button_.gameObject.SetActive(true);
        }
        else
        {
            main_button_.gameObject.SetActive(false);
            favorite_button_.gameObject.SetActive(false);
        }

        GameSystem.instance.button_system.state = ButtonState.Window;

        DictionaryEquipBase dictionary = null;

        character_.Load(equip_param_);

        if (equip_param_.kind_ == MemoriaKind.Weapon)
        {
            dictionary = GameSystem.instance.data_system.dictionary_data_system.GetWeaponDictionary(equip_param_.id);
            SetAttribute(GameSystem.instance.data_system.dictionary_data_system.GetWeaponDictionary(equip_param_.id).attribute);

            DictionaryWeapon dw = equip_param_.GetDictionaryData() as DictionaryWeapon;
            // The key takes the kind's name: weapon_kind Spear (3) gives "common_weapon_kind_Spear".
            string kind_key = "common_weapon_kind_" + dw.weapon_kind.ToString();
            Debug.Log(kind_key);
            equip_char_.text = GameSystem.instance.text_manager.GetTextData(kind_key).text;
        }
        else if (equip_param_.kind_ == MemoriaKind.Costume)
        {
            SetAttribute(Attribute.Non);       // コスチュームという属性は無いのでNon
            dictionary = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary(equip_param_.id);
            var character_id = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary(equip_param_.id).character_id_.ToString();
            // Drops the first six digits of the character id to build the text key; a character id
            // shorter than six characters throws here.
            var key = "character_full_name_" + character_id.Substring(6);
            Debug.Log(key);
            equip_char_.text = GameSystem.instance.text_manager.GetTextData(key).text;
        }

        // スキル
        EquipSkillList skill_equip_list = new EquipSkillList(equip_param_);

        //スキル
        List<SkillStatus> skill = skill_equip_list.all_skills_but_dummy;

        // Always fills all four plates: unlocked skills get text, locked ones show their unlock
        // rarity, and missing slots get -1.
        for (int i = 0; i < 4; i++)
        {
            BattleSkillInformationPlate plate = skill_plate_list[i];

            if (i < skill.Count)
            {
                SkillStatus s = skill[i];

                if (s.is_unlocked == true)
                {
                    plate.SetText(s.skill_master_id, s.skill_level, OpenSkillDetail, ButtonState.Window);
                }
                else
                {
                    plate.SetEmpty(s.unlock_rarity);
                }
            }
            else
            {
                plate.SetEmpty(-1);
            }
        }

        equip_name_.text = Utility.GetName(dictionary.weapon_id);          //名前
        SetRare(equip_param_.rare);                                         //レア
        equip_lv_.text = equip_param_.level.ToString();                     //レベル表示
        rack_lv_.text = equip_param_.rack.ToString();                       //錬成レベル表示

        //　もろもろ

        CalculatedEquipParam bep = new CalculatedEquipParam(equip_param_, CalculatedEquipParam.CalculationType.Rack);
        int hp = bep.hp;
        hp_text_.text = hp.ToString();                                      //HP
        int atk = bep.attack;
        atk_text_.text = atk.ToString();                                    //攻撃力
        int def = bep.defence;
        def_text_.text = def.ToString();                                    //物防
        int spd = bep.speed;
        spd_text_.text = spd.ToString();                                    //素早さ
        int crt = bep.critical_rate;
        crt_rate_text_.text = crt.ToString();                               //クリ率
        int crtpow = bep.critical_power;
        crt_power_text_.text = crtpow.ToString();                           //クリ威力

        CalculatedEquipParam en_bep = new CalculatedEquipParam(equip_param_, CalculatedEquipParam.CalculationType.RackSymbol);
        int en_hp = en_bep.hp;
        en_hp_text_.text = en_hp.ToString();                                //EN_HP
        int en_atk = en_bep.attack;
        en_atk_text_.text = en_atk.ToString();                              //EN_攻撃力
        int en_def = en_bep.defence;
        en_def_text_.text = en_def.ToString();                              //EN_物防
        int en_spd = en_bep.speed;
        en_spd_text_.text = en_spd.ToString();                              //EN_素早さ
        int en_crt = en_bep.critical_rate;
        en_crt_rate_text_.text = en_crt.ToString();                         //EN_クリ率
        int en_crtpow = en_bep.critical_power;
        en_crt_power_text_.text = en_crtpow.ToString();                     //EN_クリ威力

        //エンブレム
        if (equip_param_.symbol.Count != 0)
        {
            emblem_detail_.SetActive(true);
            emblem_not_set_.SetActive(false);
            emblem_name_.text = Utility.GetName(equip_param_.symbol[0].master_id);
            emblem_text_.text = Utility.GetFlavor(equip_param_.symbol[0].master_id, 0);
            emblem_lv_.text = equip_param_.symbol[0].level.ToString();
            emblem_icon_.gameObject.SetActive(true);
            emblem_icon_.SetIcon(equip_param_.symbol[0].master_id);
        }
        else
        {
            emblem_detail_.SetActive(false);
            emblem_icon_.gameObject.SetActive(false);
            emblem_not_set_.SetActive(true);
        }
    }

    /// <summary>
    /// A base item, whose parent_id equals its own id, uses the yellow sprites; an evolved item
    /// uses the pink ones. The format strings need a {0} slot for the rarity number.
    /// </summary>
    public void SetRare(int rare)
    {
        DictionaryEquipBase d = equip_param_.GetDictionaryData();
        //進化前
        if (d.parent_id == equip_param_.id)
        {
            rarity_number_sprite_.spriteName = string.Format(rarity_sprite_format_yellow_, rare.ToString());
            rarity_star_sprite_.spriteName = rarity_star_format_yellow_;

        }
        //進化後
        else
        {
            rarity_number_sprite_.spriteName = string.Format(rarity_sprite_format_pink_, rare.ToString());
            rarity_star_sprite_.spriteName = rarity_star_format_pink_;
        }
        rarity_star_sprite_.gameObject.SetActive(true);
        rarity_number_sprite_.gameObject.SetActive(true);
    }

    /// <summary>
    /// Input stays off until EndWindow restores the saved state, so the back key cannot fire twice
    /// during the closing fade.
    /// </summary>
    void PushBackButton()
    {
        GameSystem.instance.button_system.back_key.Pop();
        GameSystem.instance.button_system.back_key.enabled = false;
        GameSystem.instance.button_system.state = ButtonState.Off;

        GameSystem.instance.coroutine_manager.Run(EndWindow());
    }

    IEnumerator EndWindow()
    {
        //黒塗り用フェード
        GameSystem.instance.fade.fade_out();

        yield return new WaitForSeconds(1.0f);

        // The model is released and the callback is run while the screen is faded out, so the
        // caller's changes are not seen mid-transition.
        character_.Release();

        if (end_call_back_ != null)
            end_call_back_();

        GameSystem.instance.fade.fade_in();

        GameSystem.instance.button_system.state = state;
        GameSystem.instance.button_system.back_key.enabled = true;
        gameObject.SetActive(false);
    }

    void CreatePlate()
    {
        Transform sp = skill_grid_.transform;
        ResetPlate();

        for (int i = 0; i < 4; i++)
        {
            BattleSkillInformationPlate tmp_plate = Instantiate(PlatePrefab, Vector3.zero, Quaternion.identity) as BattleSkillInformationPlate;
            tmp_plate.gameObject.transform.SetParent(sp);
            tmp_plate.gameObject.transform.localPosition = Vector3.zero;
            tmp_plate.gameObject.transform.localScale = new Vector3(1, 1, 1);

            skill_plate_list.Add(tmp_plate);
        }

        skill_grid_.enabled = true;
    }

    /// <summary>
    /// Destroys any plates already made, so running CreatePlate again never leaves more than four.
    /// </summary>
    void ResetPlate()
    {
        foreach (BattleSkillInformationPlate bsip in skill_plate_list)
        {
            Destroy(bsip.gameObject);
        }
        skill_plate_list.Clear();
    }

    /// <summary>
    /// Switches the tab sprites, the colliders and the label parameter sets together; only the tab
    /// that is not active stays clickable.
    /// </summary>
    void SetStatusWindow()
    {
        skill_info_.SetActive(true);
        status_info_.SetActive(false);

        tab_sprite_list_[0].spriteName = tab_sprite_name_[0];
        tab_sprite_list_[1].spriteName = tab_sprite_name_[1];

        tab_sprite_list_[0].gameObject.GetComponent<BoxCollider>().enabled = false;
        tab_sprite_list_[1].gameObject.GetComponent<BoxCollider>().enabled = true;

        tab_label_list_[0].param_objects_ = params_of_label_toggle_0_;
        tab_label_list_[0].ReflectParam();
        tab_label_list_[1].param_objects_ = params_of_label_toggle_1_;
        tab_label_list_[1].ReflectParam();
    }

    void SetSkillWindow()
    {
        skill_info_.SetActive(false);
        status_info_.SetActive(true);

        tab_sprite_list_[0].spriteName = tab_sprite_name_[1];
        tab_sprite_list_[1].spriteName = tab_sprite_name_[0];

        tab_sprite_list_[0].gameObject.GetComponent<BoxCollider>().enabled = true;
        tab_sprite_list_[1].gameObject.GetComponent<BoxCollider>().enabled = false;


        tab_label_list_[0].param_objects_ = params_of_label_toggle_1_;
        tab_label_list_[0].ReflectParam();
        tab_label_list_[1].param_objects_ = params_of_label_toggle_0_;
        tab_label_list_[1].ReflectParam();
       
    }

    void OpenSkillDetail(int id, int level)
    {
        PoolSystem pool = GameSystem.instance.pool_system;

        // The popup is parented under this window and starts at y scale 0, so its own Open
        // controls how it appears.
        Transform t = pool.Spawn("Menu", skill_detail_popup_prefab_, Vector3.zero, Quaternion.identity, transform);
        t.localScale = new Vector3(1, 0, 1);
        t.localPosition = Vector3.zero;

        skill_detail_popup_ = t.GetComponent<SkillDetailWindow>();
        skill_detail_popup_.Open(id, level);

        // The model is hidden while the popup is open and shown again in CloseSkillDetail.
        character_.gameObject.SetActive(false);

        // The handler is added again on every open; the popup is a pooled object that can be
        // reused.
        skill_detail_popup_.close_callback += CloseSkillDetail;
    }

    private void CloseSkillDetail()
    {
        PoolSystem pool = GameSystem.instance.pool_system;

        character_.gameObject.SetActive(true);

        if (skill_detail_popup_ != null)
        {
            pool.Despawn("Menu", skill_detail_popup_.transform);
            skill_detail_popup_ = null;
        }
    }

    void PushMain()
    {
        GameSystem.instance.button_system.state = ButtonState.Off;
        GameSystem.instance.loading.play();

        set_main_api_ = new SetMainMemoriaAPI();
        set_main_api_.Request(equip_param_);
        set_main_api_.on_succeeded += MainSuccee;
        // on_end runs EndAPI, which sets input back to Window whether or not the request
        // succeeded.
        set_main_api_.on_end += (EndAPI);
    }

    void MainSuccee(setMainResponse res)
    {
        popup_param_.popup_text_key_ = "set_support";
        popup_param_.ok_call_back_ = PushPopupButton;
        GameSystem.instance.popup_system.param_ = popup_param_;
        GameSystem.instance.popup_system.OpenWindow();

        SetData();
    }

    void PushFavorite()
    {
        GameSystem.instance.button_system.state = ButtonState.Off;
        GameSystem.instance.loading.play();

        set_favorite_api_ = new SetFavoriteAPI();
        set_favorite_api_.Request(equip_param_);
        set_favorite_api_.on_succeeded += FavoriteSuccee;
        set_favorite_api_.on_end += (EndAPI);
    }

    void FavoriteSuccee(setFavoriteResponse res)
    {
        popup_param_.popup_text_key_ = "set_lock";
        popup_param_.ok_call_back_ = PushPopupButton;
        GameSystem.instance.popup_system.param_ = popup_param_;
        GameSystem.instance.popup_system.OpenWindow();

        SetData();
    }

    void EndAPI()
    {
        GameSystem.instance.loading.end();
        GameSystem.instance.button_system.state = ButtonState.Window;
    }
    // ポップアップから呼ばれる
    public void PushPopupButton()
    {
        GameSystem.instance.popup_system.Close();
    }

    /// <summary>
    /// Attribute values start at 1 for the first icon name, so attribute N uses
    /// attribute_icon_name_[N-1]. Example: value 2 uses index 1.
    /// </summary>
    void SetAttribute(Attribute attribute, Attribute sub_attribute = Attribute.Non)
    {
        if (attribute_icon_ == null)
        {
            Debug.Log("AttributeIconNULL!! [" + gameObject.name + "]");
            return;
        }

        int tmp_attribute_index = (int)attribute - 1;

        // If there is no icon name for the attribute, the icon is left as it was.
        if (attribute_icon_name_.Count <= tmp_attribute_index)
        {
            return;
        }

        if ((int)attribute == (int)Attribute.Non)
        {
            attribute_icon_.enabled = false;
            return;
        }

        attribute_icon_.enabled = true;
        attribute_icon_.spriteName = attribute_icon_name_[(int)attribute - 1];
    }
}
