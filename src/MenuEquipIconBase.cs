/*
 * Setters for the parts of an equipment icon: the level or skill-level label, rarity number and
 * star sprites, equipped, new and selection markers. They also build the wear-status sub icons
 * that a SwitchingSprite cycles through. is_piece_ turns the level and rarity displays off.
 * SetRare reads equip_data_, so the icon's equip param must be stored before it is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuEquipIconBase : MenuIconBase
{
	/// <summary>
	/// Marks a piece; when set, SetLevel and SetRare hide their displays.
	/// </summary>
	public bool is_piece_ ;

	//レアリティを左右する際はレアリティオブジェクトをフリップで処理する
	#region EditorParam
    [SerializeField]
    protected UISprite piece_sprite_;
    [SerializeField]
    protected UISprite symbol_sprite_;
	[SerializeField]
	protected UISprite rarity_number_sprite_;
	[SerializeField]
	protected UISprite rarity_star_sprite_;
	/// <summary>
	/// Formats for the rarity number sprite name; the rarity is inserted as argument {0}.
	/// </summary>
	[SerializeField]
	protected string rarity_sprite_format_yellow_;
	[SerializeField]
	protected string rarity_sprite_format_pink_;
	[SerializeField]
	protected string rarity_star_format_yellow_;
	[SerializeField]
	protected string rarity_star_format_pink_;
	[SerializeField]
	protected UISprite equip_icon_;
	[SerializeField]
	protected GameObject ok_icon_;
	[SerializeField]
	protected GameObject new_icon_;
	[SerializeField]
	protected SwitchingSprite sub_icon_;
    [SerializeField]
    protected UILabel select_label_;

	/// <summary>
	/// Widgets for the two wear slots; SetSubIcon uses entries 0 and 1, so statuses 2, 4 and 5 need
	/// both present.
	/// </summary>
	[SerializeField]
	private List<UIWidget> sub_icom_list_ = new List<UIWidget>();
	#endregion

    public void SetLevel(int level)
    {
        if (is_piece_)
        {
            icon_text_.gameObject.SetActive(false);
            return;
        }
        icon_text_.gameObject.SetActive( true );
        icon_text_.text = "Lv" + level.ToString();
    }

    public void SetRare(int rare)
    {
		if( rarity_number_sprite_ == null )
		{
			return;
		}
		if (is_piece_)
		{
			rarity_star_sprite_.gameObject.SetActive(false);
			rarity_number_sprite_.gameObject.SetActive(false);
			return;
		}

        DictionaryEquipBase dic = equip_data_.GetDictionaryData();
        // An equip whose id differs from its dictionary entry's parent_id uses the pink formats,
        // otherwise the yellow ones.
        bool is_limit_delete = dic.parent_id != equip_data_.id;
        if (!is_limit_delete)
        {
            rarity_number_sprite_.spriteName = string.Format(rarity_sprite_format_yellow_, rare);
            rarity_star_sprite_.spriteName = rarity_star_format_yellow_;
        }
        else
        {
            rarity_number_sprite_.spriteName = string.Format(rarity_sprite_format_pink_, rare);
            rarity_star_sprite_.spriteName = rarity_star_format_pink_;
        }
		rarity_star_sprite_.gameObject.SetActive(true);
		rarity_number_sprite_.gameObject.SetActive(true);
    }

    public void SetSkillLv(int level)
    {
        icon_text_.gameObject.SetActive(true);
        icon_text_.text = level.ToString();
	}

	public void SetEquip(bool equip )
	{
		equip_icon_.enabled = equip;
	}

	public void SetNewIcon( bool new_flag )
	{
		new_icon_.SetActive(new_flag);
	}

	/// <summary>
	/// Status 3 turns on the new marker, and 4, 2 and 5 select the first, the second or both sub
	/// icons; any other status leaves their active states untouched but the switcher list empty.
	/// </summary>
	public void SetSubIcon( int status )
	{
	//アイコンの状態とサブアイコンの状態は別物
		new_icon_.SetActive( status == 3 );
		//サブアイコンだけすべて表示に戻しておく
		sub_icon_.widget_list_.Clear();
		//1段目の着用(装備中)
		if(status == 4)
		{
			sub_icom_list_[0].gameObject.SetActive(true);
			sub_icom_list_[1].gameObject.SetActive(false);
			sub_icon_.widget_list_.Add(sub_icom_list_[0]);
		}
		else if( status == 2 )
		{//2段目の着用(換装)
			sub_icom_list_[0].gameObject.SetActive(false);
			sub_icom_list_[1].gameObject.SetActive(true);
			sub_icon_.widget_list_.Add(sub_icom_list_[1]);
		}else if( status == 5 )
		{//両方着用
			sub_icom_list_[0].gameObject.SetActive(true);
			sub_icom_list_[1].gameObject.SetActive(true);
			sub_icon_.widget_list_.Add(sub_icom_list_[0]);
			sub_icon_.widget_list_.Add(sub_icom_list_[1]);
		}
		// Restarting the switcher makes it pick up the rebuilt widget list.
		sub_icon_.Start();
	}

    public void SetSelectLabel(bool active, int count)
    {
        select_label_.gameObject.SetActive(active);
        // A positive count deactivates any MenuSelectUnit on the same object, and the label text
        // only changes while the label is active.
        MenuSelectUnit unit = gameObject.GetComponent<MenuSelectUnit>();
        if( unit != null && count > 0)
        {
            unit.SetActive(false);
        }
        if( active )
        {
            select_label_.text = count.ToString();
        }
    }
}
