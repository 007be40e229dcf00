/*
 * View-mode character icon that loads the character's dictionary entry and shows its selection
 * marker when that character is active on stage.
 */
using UnityEngine;

public class ViewCharacterIcon : MenuViewModeIconBase {

	private CharacterViewMain main_;

	private DictionaryCharacter chara_data;
	public DictionaryCharacter data_
	{
		get{ return chara_data; }
	}

	/// <summary>
	/// This overload sets the icon without touching the selection marker.
	/// </summary>
	public void InitIcon(UserCharacterParam data)
	{
		data_system_ = GameSystem.instance.data_system;

		chara_data = data_system_.dictionary_data_system.GetCharacterDictionary(data.character_id);

		SetIcon(	chara_data.id, false);
	}

	public override void InitIcon(int id,int chara_id = 0)
	{
		// CharacterViewMain is looked up once and cached.
		if(main_ == null)
		{
			main_ = GameObject.Find("CharacterViewMain").GetComponent<CharacterViewMain>();
		}
		data_system_ = GameSystem.instance.data_system;

		chara_data = data_system_.dictionary_data_system.GetCharacterDictionary(id);

		SetIcon(	chara_data.id ,false);
		SetIconActive(false);

		if(main_.change_character_.chara_active_dictionary_[id])
		{
			SetIconActive(true);
		}
	}
}
