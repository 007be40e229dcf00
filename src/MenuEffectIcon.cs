/*
 * Effect icon. The id overload fetches the user's effect entry and hands it to the data overload.
 * That overload takes the sprite from the effect dictionary and shows rarity, level and an
 * unequipped mark.
 */
using UnityEngine;

/// <summary>
/// エフェクトアイコンクラス（エフェクトメニュー）
/// </summary>
public class MenuEffectIcon : MenuEquipIconBase {
	public UISprite		icon_;
	private DictionaryEffect costume_data_;

	public override void InitIcon(UserEquipParam data)
	{
		base.InitIcon(data);
		data_system_ = GameSystem.instance.data_system;
		costume_data_ = data_system_.dictionary_data_system.GetEffectDictionary(data.id);
		icon_.spriteName = costume_data_.icon_name;
		SetRare(data.rare);
		SetLevel(data.level);
		SetEquip(false);
	}
	public override void InitIcon(int id,int chara_id=0)
	{
		data_system_ = GameSystem.instance.data_system;
		InitIcon(data_system_.user_param.get_effect_data(id));
	}
}
