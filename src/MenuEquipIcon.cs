/*
 * Equipment icon that fills itself from a UserEquipParam: image, rarity, level, wear-status sub
 * icons, and the symbol and piece markers. The overloads that take raw values or an instance id
 * build or look up the param and pass it to the same InitIcon. For an instance id that is not
 * found, they show a bare placeholder instead. SetIconTextType rewrites the label to the stat the
 * list is sorted by. OpenDetail and EndWindow replace the base versions, opening an item popup or
 * the equipment window.
 */
using UnityEngine;

public class MenuEquipIcon : MenuEquipIconBase {
    public UILabel debug_label_;
	/// <summary>
	/// When false, OpenDetail does nothing.
	/// </summary>
	public bool is_detail_ = true;

	public override void InitIcon( UserEquipParam data )
	{
        // The base stores equip_data_ first; SetRare reads the dictionary entry from it, so this
        // call must come before SetRare.
        base.InitIcon(data);
		SetIcon(data.id);
		SetRare(data.rare);
		SetLevel(data.level);

		//サブアイコンを描画
		SetSubIcon( data.status );
        // The symbol marker is shown only when the param lists at least one symbol.
        symbol_sprite_.gameObject.SetActive(data.symbol.Count != 0);
        piece_sprite_.gameObject.SetActive(is_piece_ );
	}

	public void InitIcon(int master_id, int level, int rarity)
	{
        // Builds a param from raw values; every other field is left as the constructor leaves it.
        UserEquipParam data = new UserEquipParam
        {
            id = master_id,
            level = level,
            rare = rarity,
        };

        InitIcon(data);
    }

	public override void InitIcon(int instance_id, int chara_id = 0)
	{
		// data_system_ is cached in MenuIconBase.Awake, so this overload needs Awake to have run.
		UserEquipParam data = data_system_.user_param.get_memoria_instance_data( instance_id );
		if (data != null)
		{
            InitIcon(data);
			return;
		}
        // With no instance found, a placeholder with id 0 and the requested instance id is kept,
        // so SetIconTextType and OpenDetail still have data to read.
        equip_data_ = new UserEquipParam();
        equip_data_.id = 0;
        equip_data_.instance_id = instance_id;

        //二つ目のサブアイコンを非表示
        sub_icon_.widget_list_.Clear();
        // Clearing the list and restarting the switcher leaves it with no sub icons to cycle.
        sub_icon_.Start();


        rarity_star_sprite_.gameObject.SetActive(false);
        rarity_number_sprite_.gameObject.SetActive(false);
        icon_text_.gameObject.SetActive(false);
		// The instance id itself is passed as the icon id, so its dictionary kind picks the
		// texture.
		SetIcon(instance_id);
        symbol_sprite_.gameObject.SetActive(false);
        piece_sprite_.gameObject.SetActive(false);
    }

    public override void SetIconTextType(SortType type)
    {
        // The base stats are fetched for every sort type, even those that only show the level.
        BattleParam.EquipmentParam param = equip_data_.GetBaseParam();
        switch (type)
        {
            // Rare and Lv sorts both show the level; any other unlisted sort type leaves the
            // current text unchanged.
            case SortType.Rare:
            case SortType.Lv:
                icon_text_.text = "Lv" + equip_data_.level.ToString();
                break;
            case SortType.HP:
                icon_text_.text = param.max_hp_.ToString();
                break;
            case SortType.Atk:
                icon_text_.text = param.attack_.ToString();
                break;
            case SortType.Def:
                icon_text_.text = param.defense_.ToString();
                break;
            case SortType.Spd:
                icon_text_.text = param.speed_.ToString();
                break;
            case SortType.CriticalRate:
                // Critical values get a percent sign, so 15 is shown as 15%.
                icon_text_.text = param.critical_rate_.ToString() + "%";
                break;
            case SortType.CriticalPower:
                icon_text_.text = param.critical_power_.ToString() + "%";
                break;
            default:
                break;
        }
    }
    public void Push()
    {
        Debug.Log("Push!!");
    }

    /// <summary>
    /// Unlike the base, this neither checks for an open window nor fires open_detail_call_back_; it
    /// branches on the dictionary kind of the instance id.
    /// </summary>
    public override void OpenDetail() 
    {
        if (is_detail_)
        {
            Debug.Log("OpenDetail");
            // Item-type ids open the item popup keyed by the instance id, with the popup's Start
            // called by hand before Open.
            if (Utility.GetDictionaryKind_Enum(equip_data_.instance_id) == GameDefine.TYPE.ITEM_TYPE_ITEM)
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
                manager.Start();
                manager.Open(equip_data_.instance_id);
            }
            else if (equip_data_.kind_ != MemoriaKind.Other)
            {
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
                manager.Start();
                manager.SetCallBack(EndWindow);
                manager.SetWindowData(equip_data_);
            }
        }
    }

    /// <summary>
    /// Always looks for a WeaponWindowManager on the window, so it expects the equipment window to
    /// be the open one, and it does not fire close_detail_call_back_.
    /// </summary>
    public override void EndWindow()
    {
        detail_window_.GetComponent<WeaponWindowManager>().DeSpawnWindow();
        GameSystem.instance.pool_system.Despawn("Menu", detail_window_, 0f);
        detail_window_ = null;

        if( detail_call_back_ !=  null )
        {
            detail_call_back_(this);
        }
    }
}
