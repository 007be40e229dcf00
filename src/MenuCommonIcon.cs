/*
 * Shows one icon for a dictionary id and opens a detail popup when asked. SetIcon maps the id's
 * dictionary kind to a bundle name and an element name. It also records the icon kind and the
 * attribute sprite, then issues a TextureRequest through the inherited Request method. OnLoaded
 * later swaps the background placeholder for the loaded texture. The SetIcon overloads that take
 * equip or skill data store that data after the id-based call, and OpenDetail uses icon_kind_ plus
 * that data to choose which pooled window to spawn. EndWindow returns the window to the "Menu"
 * pool and clears detail_window_, which lets OpenDetail open another.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuCommonIcon : TextureRequestorBase {
    public System.Action on_load_call_back_;
    /// <summary>
    /// Invoked at the start of OpenDetail whenever no window is open, before the kind checks, so it
    /// fires even when no window ends up spawned.
    /// </summary>
    public System.Action open_detail_call_back_;
    /// <summary>
    /// Invoked by the base EndWindow just before the window is despawned.
    /// </summary>
    public System.Action close_detail_call_back_;

	/// <summary>
	/// Last id passed to SetIcon, with 0 meaning the icon is cleared; the item popup in OpenDetail
	/// is opened with it.
	/// </summary>
	int master_id_;
    /// <summary>
    /// Rarity read from the costume or weapon dictionary in SetIcon; it is only written for those
    /// kinds, so other kinds keep the previous value.
    /// </summary>
    int rare_;

    [SerializeField]
    private Common.UI.LongPressNotifier long_press_notifier_;
    [SerializeField]
    protected UITexture ui_texture_;
    [SerializeField]
    protected AssetBundleIcon icon_sprite_;
    [SerializeField]
    protected BoxCollider box_collider_;

    /// <summary>
    /// Non-null while a detail window spawned by this icon is open; OpenDetail will not open a
    /// second one until EndWindow clears it.
    /// </summary>
    protected Transform detail_window_;
    protected UserEquipParam equip_data_ = null;
    /// <summary>
    /// Reset to null by every SetIcon(int) call, so SetIcon(SkillStatus) has to assign it
    /// afterwards.
    /// </summary>
    protected SkillStatus skill_data_ = null;
    /// <summary>
    /// Chosen in SetIcon and used by OpenDetail: OTHER opens the equipment window, SKILL the skill
    /// window, ITEM the item popup, and any other kind opens nothing.
    /// </summary>
    protected IconKind icon_kind_ = IconKind.OTHER;

    [SerializeField]
    protected Transform detail_window_prefab_;
    [SerializeField]
    protected Transform item_detail_window_prefab_;
    [SerializeField]
    protected Transform skill_detail_window_prefab_;

    /// <summary>
    /// Called with this icon at the very end of EndWindow, after the window has been despawned.
    /// </summary>
    public DetailCallBack detail_call_back_ = null;

    /// <summary>
    /// Placeholder that SetIcon shows while the texture is loading and while the id is 0; OnLoaded
    /// hides it.
    /// </summary>
    [SerializeField]
    protected GameObject back_;

    /// <summary>
    /// Prefers the serialized UITexture and falls back to the one owned by icon_sprite_, so either
    /// can be wired in the prefab.
    /// </summary>
    protected UITexture ui_texture {
        get {
            return ui_texture_ ?? icon_sprite_.ui_texture;
        }
    }

    //属性DepthDepend用CharacterIcon
    [SerializeField]
    protected UISprite attribute_icon_;
    /// <summary>
    /// Sprite names indexed by attribute value minus one; SetAttribute here and in subclasses reads
    /// entry (int)attribute - 1.
    /// </summary>
    [SerializeField]
    protected List<string> attribute_icon_name_ = new List<string>();

    //Character表示以外
    public UILabel icon_text_;

    public MenuSelectUnit select_unit_;

	/// <summary>
	/// Runs with the loaded textures and uses only the first one. It hides the placeholder and the
	/// loading indicator, and enables the texture that SetIcon hid.
	/// </summary>
	protected override void OnLoaded(List<Texture2D> textures)
	{
        back_.SetActive(false);
        icon_sprite_.indicatorEnabled = false;
		ui_texture.enabled = true;
		ui_texture.mainTexture = textures[0];

	}

    /// <summary>
    /// master_idが０の時は透明とする
    /// </summary>
    /// <param name="in_master_id">In_master_id.</param>
    public void SetIcon( int in_master_id, bool sub_icon = false )
	{

        // Hidden first so the previous image does not show while the new request loads or when the
        // id is 0.
        ui_texture.enabled = false;

		back_.SetActive(true);

		// Id 0 clears the kind, the skill data and the attribute sprite, then returns before any
		// request, leaving only the placeholder visible.
		if(0 == in_master_id)
		{
            master_id_ = 0;
            skill_data_ = null;
            icon_kind_ = IconKind.OTHER;
            if (attribute_icon_ != null)
            {
                attribute_icon_.enabled = false;
            }
            return;
		}

		master_id_ = in_master_id;
        icon_sprite_.indicatorEnabled = true;

        DictionaryDataSystem dictionaryDataSystem = GameSystem.instance.data_system.dictionary_data_system;
        // The dictionary kind is derived from the id itself and selects the switch branch below.
        int type = Utility.GetDictionaryKind(in_master_id);

        skill_data_ = null;
        //属性アイコンはすべて外す(ステキャラでたまに残ったままになるので・・)
        if (attribute_icon_ != null)
        {
            attribute_icon_.enabled = false;
        }

        icon_kind_ = IconKind.OTHER;
        // Bundle name and element name; every branch that reaches the request sets both.
        string philename;
        string elementname;
        switch ((GameDefine.TYPE)type)
        {
            case GameDefine.TYPE.DICTIONARY_CHARACTER:
                {
                    philename = "charactericon";
                    // D9 zero-pads the id to nine digits, so 12345 gives ch_main_icon_000012345.
                    elementname = string.Format("ch_main_icon_{0:D9}", in_master_id);
                    break;
                }
            case GameDefine.TYPE.DICTIONARY_COSTUME:
                {
                    // Main costume icons come from a per-character bundle and mark the icon as
                    // MEMORIA with its rarity; sub icons use the avatar bundle and keep kind
                    // OTHER.
                    if( !sub_icon )
                    {
                        int id_short = Utility.GetCharacterId_Short(in_master_id);
                        // D4 pads the short character id, so 12 gives costumeicon0012.
                        philename = string.Format("costumeicon{0:D4}", id_short);

                        elementname = string.Format("cos_main_icon_{0:D9}", in_master_id);
                        icon_kind_ = IconKind.MEMORIA;
                        rare_ = dictionaryDataSystem.GetCostumeDictionary(master_id_).rare;
                    }
                    else
                    {
                        int id_short = Utility.GetCharacterId_Short(in_master_id);
                        philename = string.Format("avataricon{0:D4}", id_short);
                        
                        elementname = string.Format("cos_sub_icon_{0:D9}", in_master_id);
                    }
                    break;
                }
            case GameDefine.TYPE.DICTIONARY_WEAPON:
                {
                    philename = "weaponicon";
                    elementname = string.Format("wp_icon_{0:D9}", in_master_id);
                    icon_kind_ = IconKind.MEMORIA;
                    // Weapons also record their rarity and show the weapon's attribute sprite.
                    rare_ = dictionaryDataSystem.GetWeaponDictionary(master_id_).rare;
                    SetAttribute(dictionaryDataSystem.GetWeaponDictionary(master_id_).attribute);
                    break;

                }
            case GameDefine.TYPE.DICTIONARY_ABILITY:
                {
                    philename = "abilityicon";
                    // The ability's icon_type is stored as a string and parsed, so a non-numeric
                    // value makes int.Parse throw.
                    int icon_type = int.Parse(GameSystem.instance.data_system.dictionary_data_system.GetAbilityDictionary(in_master_id).icon_type);
                    elementname = string.Format("skill_ability_icon_{0:D4}", icon_type);
                    icon_kind_ = IconKind.SKILL;
                    break;
                }
            case GameDefine.TYPE.DICTIONARY_ITEM:
                {
                    philename = "itemicon";
                    int icon_id = dictionaryDataSystem.GetItemDictionary(in_master_id).icon_id;
                    elementname = string.Format("item_icon_{0:D5}", icon_id);
                    icon_kind_ = IconKind.ITEM;
                    break;
                }
            case GameDefine.TYPE.DICTIONARY_SKILL:
                {
                    philename = "skillicon";
                    string icon_type_string = dictionaryDataSystem.GetMotionAttackData(in_master_id).icon_type;
                    // An empty icon_type string maps to icon type 0 instead of being parsed.
                    int icon_type = ( icon_type_string == string.Empty ) ? 0 : int.Parse(icon_type_string);
                    // The dummy skill id overrides whatever icon type the dictionary gave.
                    if( in_master_id == dictionaryDataSystem.DUMMY_SKILL_ID)
                    {
                        //ダミー技なので無効アイコン
                        icon_type = 9999;
                    }
                    icon_kind_ = IconKind.SKILL;
                    elementname = string.Format("skill_command_icon_{0:D4}", icon_type);

                    break;
                }
            case GameDefine.TYPE.DICTIONARY_ENEMY:
                {
                    philename = "enemyicon";
                    // Enemy icons are named by the enemy's original character id from its
                    // visual-stage parameters, while the attribute comes from its attack-stage
                    // parameters.
                    int char_id = dictionaryDataSystem.GetEnemyParam(in_master_id, BattleParam.WriteParamStage.Visual).OriginalCharacterID;
                    elementname = string.Format("enemy_main_icon_{0:D9}", char_id);
                    SetAttribute(dictionaryDataSystem.GetEnemyParam(in_master_id, BattleParam.WriteParamStage.Attack).attribute_attack_);
                    break;
                }
            //ユニットの場合はIDになっていないので抽出する
            case GameDefine.TYPE.DICTIONARY_UNIT:
                {
                    philename = "enemyicon";
                    elementname = string.Format("enemy_main_icon_{0:D9}", in_master_id);
                    // The last decimal digit of the id is used as the attribute value, so id 10023
                    // gives attribute value 3.
                    SetAttribute((Attribute)(in_master_id % 10));
                    break;
                }
            case GameDefine.TYPE.DICTIONARY_PASSIVE_ACTION:
                {
                    philename = "passiveicon";
                    int icon_type = int.Parse(GameSystem.instance.data_system.dictionary_data_system.GetPassiveActionMotion(in_master_id).icon_type);
                    elementname = string.Format("skill_passive_icon_{0:D4}", icon_type);
                    icon_kind_ = IconKind.SKILL;
                    break;
                }

            case GameDefine.TYPE.DICTIONARY_SYMBOL:
                {
                    philename = "symbolicon";
                    // Symbol icons are keyed by the symbol's set effect type, so symbols sharing
                    // that type share an icon.
                    int color_type = dictionaryDataSystem.GetSymbolDictionary(in_master_id).symbol.set_effect_type;
                    elementname = string.Format("emblem_icon_{0:D4}", color_type);
                    break;
                }
            case GameDefine.TYPE.DICTIONARY_PACKAGE:
                {
                    philename = "packageicon";
                    elementname = string.Format("package_icon_{0:D9}", in_master_id);
                    break;
                }
            case GameDefine.TYPE.DICTIONARY_ACCESSORY:
                {
                    philename = "accessoryicon";
                    // The first four characters of the id's string are dropped with no padding, so
                    // 123456789 gives ac_icon_56789; an id string shorter than four characters
                    // makes Substring throw.
                    elementname = string.Format("ac_icon_" + in_master_id.ToString().Substring(4));
                    break;
                }
            case GameDefine.TYPE.DICTIONARY_PACKLIST:
                {
                    philename = "packlisticon";
                    elementname = string.Format("packlist_icon_{0:D9}", in_master_id);
                    break;
                }
            default:
                {
                    // Unhandled kinds log a warning and return before any request, so the texture
                    // stays hidden and the placeholder stays visible.
                    Debug.LogWarning("DEFAULT BOOOOBOOO");
                    return;
                }
        }

        // The bundle path is fixed to AssetBundle/Icon/, and the request goes through the
        // inherited Request method.
        TextureRequest request = new TextureRequest("AssetBundle/Icon/", philename, elementname, true, true);
		Request( request );
    }

	public void SetIcon(UserEquipParam in_param)
	{
		// SetIcon(int) never touches equip_data_, so storing it afterwards keeps it.
		SetIcon(in_param.id);
		equip_data_ = in_param;
	}

    public void SetIcon(SkillStatus in_param)
    {
        // Order matters here: SetIcon(int) resets skill_data_ to null, so assigning it first would
        // lose it.
        SetIcon(in_param.skill_master_id);
        skill_data_ = in_param;
    }

    /// <summary>
    /// テキストで表示させる場合はこの関数
    /// </summary>
    /// <param name="in_text_key"></param>
    public void SetText(string in_text_key)
    {
        // Looks the key up in the game's text manager and writes the resolved text to icon_text_.
        TextManager textManager = GameSystem.instance.text_manager;
        TextManager.TextData textData = textManager.GetTextData(in_text_key);
        icon_text_.text = textData.text;
    }

    public void SetBoxCollider( bool flag )
    {
        box_collider_.enabled = flag;
    }

    public virtual void OpenDetail()
    {
        // Only one detail window per icon at a time; calling again while one is open does nothing.
        if( detail_window_ != null )
        {
            return;
        }
        if( open_detail_call_back_ != null )
        {
            open_detail_call_back_();
        }
        // The equipment path needs stored equip data whose kind is not MemoriaKind.Other, plus a
        // wired prefab; otherwise nothing opens.
        if( icon_kind_ == IconKind.OTHER )
        {
            //装備はこれ
            if( equip_data_ == null )
            {
                return;
            }
            if( equip_data_.kind_ != MemoriaKind.Other )
            {
                if( detail_window_prefab_ != null )
                {
                    // Spawned from the Menu pool under the scene object named UICenter, then
                    // placed at the parent's origin at unit scale.
                    detail_window_ = 
                        GameSystem.instance.pool_system.Spawn(
                                "Menu",
                                detail_window_prefab_,
                                Vector3.zero,
                                Quaternion.identity,
                                GameObject.Find("UICenter").transform);
                    detail_window_.localPosition = Vector3.zero;
                    detail_window_.localScale = Vector3.one;
                    WeaponWindowManager manager = detail_window_.GetComponent<WeaponWindowManager>();
                    // Start is called by hand before the window is filled, and EndWindow is
                    // registered so closing the window despawns it through this icon.
                    manager.Start();
                    manager.SetCallBack(EndWindow);
                    if (equip_data_ != null)
                    {
                        manager.SetWindowData(equip_data_);
                    }
                    else
                    {
                        manager.SetWindowData(ResetEquipParam(master_id_,rare_));
                    }
                }
            }
        }
        else if( icon_kind_ == IconKind.SKILL )
        {
            // Skill details need the data stored by SetIcon(SkillStatus); skill icons set by id
            // alone open nothing.
            if( skill_data_ == null )
            {
                return;
            }
            if( skill_detail_window_prefab_ != null )
            {
                detail_window_ = 
                    GameSystem.instance.pool_system.Spawn(
                            "Menu",
                            skill_detail_window_prefab_,
                            Vector3.zero,
                            Quaternion.identity,
                            GameObject.Find("UICenter").transform);
                detail_window_.localPosition = Vector3.zero;
                detail_window_.localScale = Vector3.one;
                SkillDetailWindow manager = detail_window_.GetComponent<SkillDetailWindow>();
                //Start()内にはスキルリストのSetするようなものが入ってるようなので次のRenewの関係で呼ばない
                manager.close_callback += EndWindow;
                // Opens at the stored skill's own level.
                manager.Open(skill_data_.skill_master_id, skill_data_.skill_level);
            }
        }
        else if( icon_kind_ == IconKind.ITEM )
        {
            // Item popups need only the prefab and are opened with master_id_ from the last
            // SetIcon.
            if( item_detail_window_prefab_ != null )
            {
                detail_window_ = 
                    GameSystem.instance.pool_system.Spawn(
                            "Menu",
                            item_detail_window_prefab_,
                            Vector3.zero,
                            Quaternion.identity,
                            GameObject.Find("UICenter").transform);
                detail_window_.localPosition = Vector3.zero;
                detail_window_.localScale = Vector3.one;
                ItemInformationPopup manager = detail_window_.GetComponent<ItemInformationPopup>();
                manager.close_callback += EndWindow;
                manager.Open(master_id_);
            }

        }
        else
        {
            return;
        }
    }

    public virtual void EndWindow()
    {
        // With no window open there is nothing to close, so the callbacks below do not fire.
        if( detail_window_ == null )
        {
            return;
        }
        if( close_detail_call_back_ != null )
        {
            close_detail_call_back_();
        }

        // Only the equipment window gets DeSpawnWindow before the pool despawn; skill and item
        // windows go straight back to the pool.
        if( icon_kind_ == IconKind.OTHER )
        {
            detail_window_.GetComponent<WeaponWindowManager>().DeSpawnWindow();
        }
        GameSystem.instance.pool_system.Despawn("Menu", detail_window_, 0f);
        // Clearing the reference lets OpenDetail open a window again.
        detail_window_ = null;

        if( detail_call_back_ !=  null )
        {
            detail_call_back_(this);
        }

    }

    public void SetIconDepth( int set_depth )
    {
        // Logs a warning on every call but still applies the depth.
        Debug.LogWarning("OBSOLETE");
        ui_texture.depth = set_depth;
    }

    public void SetIconScale( int set_width, int set_height )
    {
        Debug.LogWarning("OBSOLETE");
        ui_texture.width = set_width;
        ui_texture.height = set_height;
    }

	public void SetColor(Color color, bool recursive = false)
	{
        // Only the main texture is tinted.
        ui_texture.color = color;		
	}

    private UserEquipParam ResetEquipParam( int master_id, int rare )
    {
        // Builds a minimal equip parameter holding just the id and the rarity, as data for the
        // equipment window.
        UserEquipParam equip_param = new UserEquipParam();
        equip_param.id = master_id;
        equip_param.rare = rare;
        return equip_param;
    }

    public virtual void SetButtonState(ButtonState in_state)
    {
        // The long-press notifier is optional; without it this call changes nothing here.
        if (long_press_notifier_ != null)
        {
            long_press_notifier_.state_ = in_state;
        }
    }

    public UserEquipParam GetEquipData()
    {
        return equip_data_;
    }

    public virtual void SetAttribute(Attribute attribute, Attribute sub_attribute = Attribute.Non)
    {
        // Icons without an attribute sprite log the object's name and return.
        if (attribute_icon_ == null)
        {
            Debug.Log("AttributeIconNULL!! [" + gameObject.name + "]");
            return;
        }
        // Sprite names are indexed from the attribute value minus one, so value 3 uses entry 2; an
        // index at or past the end of the list leaves the sprite unchanged.
        int attribute_index = (int)attribute - 1;
        if (attribute_icon_name_.Count <= attribute_index)
        {
            return;
        }
        //属性なし＝透明
        if (attribute == Attribute.Non)
        {
            attribute_icon_.enabled = false;
        }
        else
        {
            attribute_icon_.enabled = true;
            attribute_icon_.spriteName = attribute_icon_name_[(int)attribute - 1];
        }
    }
}
