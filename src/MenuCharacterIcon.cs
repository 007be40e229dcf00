/*
 * Character icon that looks up a DictionaryCharacter by character id, keeps it in chara_data (also
 * read through data_), and calls SetIcon with that entry's id.
 */
using UnityEngine;


public class MenuCharacterIcon : MenuCharacterIconBase {

	public DictionaryCharacter chara_data;
	public DictionaryCharacter data_ {
		get { return chara_data; }
	}

	public void InitIcon(UserCharacterParam data)
	{
		data_system_ = GameSystem.instance.data_system;
		chara_data = data_system_.dictionary_data_system.GetCharacterDictionary( data.character_id );
		SetIcon ( chara_data.id, false );
	}


	public override void InitIcon( int id, int chara_id = 0 )
	{
		data_system_ = GameSystem.instance.data_system;
		chara_data = data_system_.dictionary_data_system.GetCharacterDictionary ( id );
		SetIcon ( chara_data.id, false );
	}
}
