/*
 * Calls NextState with the object's own name only when that name is "AlbumButton" or
 * "CharacterEpisodeButton". It plays the tap sound for any name.
 */
using UnityEngine;

public class SpeedrunTopCharacterButton : MenuPrefabBase 
{
	public void PushButton()
	{
		switch( base.name )
		{
		case "AlbumButton":
			NextState( base.name );
			break;
		case "CharacterEpisodeButton":
			NextState( base.name );
			break;
		}
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
	}
}
