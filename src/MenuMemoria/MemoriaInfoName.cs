/*
 * Fills a memoria's name header: the name, a category line, an attribute icon, and rarity sprites.
 * Costumes show no attribute and use the character's full name as category. All other kinds read
 * the weapon dictionary for attribute and weapon kind. The rarity group shown depends on whether
 * the memoria is an awakened form.
 */
using System;

using UnityEngine;

namespace MenuMemoria
{
	public class MemoriaInfoName : MemoriaInfoBase
	{
		#region Inspector
		[SerializeField]
		private ExternalizedUILabel memoria_name_label_ = null;
		[SerializeField]
		private LocalizeUILabel memoria_category_label_ = null;

		/// <summary>属性アイコン</summary>
		[SerializeField]
		private UISprite attribute_icon_ = null;
		[SerializeField]
		private string attribute_icon_name_format_ = null;

		[SerializeField]
		private GameObject rarity_objects_normal_ = null;
		[SerializeField]
		private GameObject rarity_objects_awaken_ = null;
		[SerializeField]
		private UISprite rarity_number_sprite_yellow_ = null;
		[SerializeField]
		private UISprite rarity_number_sprite_pink_ = null;

		[SerializeField]
		private string rarity_sprite_format_yellow_ = null;
		[SerializeField]
		private string rarity_sprite_format_pink_ = null;
		#endregion
		#region Methods
		protected override void UpdateUI(UserEquipParam equip)
		{
			memoria_name_label_.text = Utility.GetName(equip.id);

			if (equip.kind_ == MemoriaKind.Costume)
			{
				SetAttribute(Attribute.Non);
				memoria_category_label_.SetText(Utility.GetCharaFullName(equip.id));
			}
			else
			{
				// Every non-costume kind is read through the weapon dictionary here.
				DictionaryWeapon dict = equip.GetDictionaryData() as DictionaryWeapon;
				SetAttribute(dict.attribute);
				memoria_category_label_.Key = "common_weapon_kind_" + dict.weapon_kind;
			}

			DictionaryEquipBase dict_data = equip.GetDictionaryData();
			// A memoria counts as awakened when its dictionary parent_id differs from its own id.
			// For example, parent 100 with id 101 shows the awakened rarity group.
			bool is_awake_memoria = dict_data.parent_id != equip.id;
			rarity_objects_normal_.SetActive(!is_awake_memoria);
			rarity_objects_awaken_.SetActive(is_awake_memoria);

			// Both number sprites are updated whichever group is active, so both groups stay
			// current.
			rarity_number_sprite_pink_.spriteName = string.Format(rarity_sprite_format_pink_, equip.rare);
			rarity_number_sprite_yellow_.spriteName = string.Format(rarity_sprite_format_yellow_, equip.rare);
		}

		private void SetAttribute(Attribute attribute)
		{
			// Attribute.Non hides the icon and leaves its sprite name unchanged. Other attributes
			// format the sprite name with the enum's integer value.
			bool icon_should_be_displayed = attribute != Attribute.Non;
			attribute_icon_.enabled = icon_should_be_displayed;

			if (icon_should_be_displayed == false)
			{
				return;
			}

			attribute_icon_.spriteName = string.Format(attribute_icon_name_format_, (int)attribute);
		}
		#endregion

	}
}
