/*
 * Accessory icon. The UserEquipParam overload finds accessory data in avatar dictionary 1 by item
 * id and shows its icon. The id overload shows text_obj_ and back_ instead of an icon when id is
 * zero or less, and always starts unselected.
 */
using UnityEngine;

/// <summary>
/// アクセサリアバターアイコンクラス(衣装メニュー)
/// </summary>
public class MenuAccessorieIcon : MenuViewModeIconBase
{
	public int				avatar_id_		= 0;
	public AvatarEquipment	avatar_data_	= null;

	#region インスペクタ参照
	[SerializeField]
	protected	UnityEngine.GameObject		icon_obj_;
	[SerializeField]
	protected	UnityEngine.GameObject		text_obj_;
	#endregion

	public override void InitIcon(UserEquipParam data)
	{
		base.InitIcon(data);
		data_system_ = GameSystem.instance.data_system;

		// データを転送
		ResourcesAvatar ra=data_system_.resources_data_system.GetCharacterAvatarDictionary(1);
		avatar_data_= ra.accessory_data_list_data_dictionary[data.id];
		SetIcon(avatar_data_.id);
	}
	public override void InitIcon(int id,int chara_id=0)
	{
		avatar_id_ = id;
		if (id<=0) {
			text_obj_.SetActive(true);
			back_.SetActive(true);
		}else{
			text_obj_.SetActive(false);
			back_.SetActive(false);
			SetIcon(id);
		}
		SetIconActive (false);
	}
}
