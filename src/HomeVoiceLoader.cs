/*
 * Loads a character's first voice and model in parallel. is_load becomes true only after both the
 * voice callback and the character coroutine have finished.
 */
using UnityEngine;
using System.Collections;

public class HomeVoiceLoader : MonoBehaviour
{
	public int character_id;

	bool is_voice_load_;
	bool is_chara_load_;

	CharacterResourcesManager resources_manager_;

	//ロードが完了しているか
	public bool is_load
	{
		get{ return is_voice_load_ && is_chara_load_; }
	}

	public void load( HomeMain main )
	{
		//キャラのIDからvo_firstを読み込む IDの短縮を行わなければここに入ってくるので登録OK
		is_chara_load_ = false;
		is_voice_load_ = false;
		// Only the last seven digits of the ID are used, padded to at least four: 10000012 gives
		// vo_first_0012.
		string se_name = "vo_first_" + ( character_id % 10000000 ).ToString( "D4" );
		GameSystem.instance.sound_ctrl.SoundDataLoadList("voice/first/", se_name, EndVoiceLoadCallBack );

		//キャラ読み込みリソースマネージャーのインスタンス化
		resources_manager_ = this.gameObject.AddComponent<CharacterResourcesManager>();
		StartCoroutine( CharacterLoad() );
	}

	private IEnumerator CharacterLoad()
	{
		resources_manager_.SetTagName("introduce");
		StartCoroutine( resources_manager_.loadCoroutine( character_id , CharacterResourcesManager.ControlType.Normal ) );
		while( resources_manager_.is_load == false )
		{
			yield return null;
		}
		resources_manager_.CharacterInitialize( CharacterResourcesManager.ControlType.Normal , true );
		yield return null;
		// The model is initialized, kept for one frame, then despawned before is_chara_load_ is
		// set.
		resources_manager_.CharacterDespawn();

		is_chara_load_ = true;
	}

	private void EndVoiceLoadCallBack()
	{
		is_voice_load_ = true;
	}
}
