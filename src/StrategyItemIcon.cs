/*
 * Shows one item in a slot. Each public method spawns one icon prefab from the "Menu" pool under
 * parent_ and sets the count label: a common icon by id, or a weapon or costume equip icon. The
 * first call wins. Once icon_trans_ is set, later calls change neither the icon nor the count.
 */
using UnityEngine;
using WebClient.Struct;

public class StrategyItemIcon : MonoBehaviour {
	
	
	
	[SerializeField]
	private Transform				common_icon_	= null;
	
	[SerializeField]
	private Transform				weapon_icon_	= null;
	
	[SerializeField]
	private Transform				costume_icon_	= null;
	
	[SerializeField]
	private UILabel					count_label_	= null;
	
	[SerializeField]
	private Transform				parent_			= null;
	
	private Transform				icon_trans_		= null;
	
	
	
	public void SetIcon( WebClient.Struct.GetItemData data )
	{
		// Only the first call spawns an icon. Later calls, even with different data, leave the
		// icon and count unchanged.
		if( icon_trans_ == null )
		{
			MenuCommonIcon common_icon	= null;
			
			icon_trans_ = GameSystem.instance.pool_system.Spawn( "Menu", common_icon_, Vector3.zero, Quaternion.identity, parent_ );
			
			icon_trans_.localPosition = Vector3.zero;
			
			icon_trans_.localScale = Vector3.one;
			
			common_icon = icon_trans_.GetComponent<MenuCommonIcon>();
			
			common_icon.SetIcon( data.drop_id );
			
			count_label_.text = data.drop_cnt.ToString();
		}
	}
	
	/// <summary>
	/// Same as the overload above, but the id and count are passed in directly instead of being
	/// read from a GetItemData.
	/// </summary>
	public void SetIcon( int id, int cnt )
	{
		if( icon_trans_ == null )
		{
			MenuCommonIcon common_icon	= null;
			
			icon_trans_ = GameSystem.instance.pool_system.Spawn( "Menu", common_icon_, Vector3.zero, Quaternion.identity, parent_ );
			
			icon_trans_.localPosition = Vector3.zero;
			
			icon_trans_.localScale = Vector3.one;
			
			common_icon = icon_trans_.GetComponent<MenuCommonIcon>();
			
			common_icon.SetIcon( id );
			
			count_label_.text = cnt.ToString();
		}
	}
	
	// 武器アイコンを表示
	public void SetWeaponIcon( UserEquipParam equip_data, int cnt, bool is_piece )
	{
		SetIcon( equip_data, cnt, weapon_icon_, is_piece );
	}
	
	// 服アイコンを表示
	public void SetCostumeIcon( UserEquipParam equip_data, int cnt, bool is_piece )
	{
		SetIcon( equip_data, cnt, costume_icon_, is_piece );
	}
	
	// アイテムアイコンを表示
	private void SetIcon( UserEquipParam equip_data, int cnt, Transform icon_trans, bool is_piece )
	{
		// The weapon and costume paths share this method and differ only in the prefab passed in.
		// is_piece is set on the icon before InitIcon is called.
		if( icon_trans_ == null )
		{
			MenuEquipIcon equip_icon	= null;
			
			icon_trans_ = GameSystem.instance.pool_system.Spawn( "Menu", icon_trans, Vector3.zero, Quaternion.identity, parent_ );
			
			icon_trans_.localPosition = Vector3.zero;
			
			icon_trans_.localScale = Vector3.one;
			
			equip_icon = icon_trans_.GetComponent<MenuEquipIcon>();
			
			equip_icon.is_piece_ = is_piece;
			
			equip_icon.InitIcon( equip_data );
			
			count_label_.text = cnt.ToString();
		}
	}
}
