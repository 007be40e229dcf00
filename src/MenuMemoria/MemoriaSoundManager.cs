/*
 * Static sound helpers over GameSystem's sound controller. They start the menu BGM, load and
 * release the menu SE bank and play fixed effects. LoadVoice records each common voice bank it
 * loads in voice_list_, so ReleaseVoice clears exactly those banks. PlayVoice builds a voice name
 * from a costume's character id and falls back to the select SE when there is none.
 */
using System.Collections.Generic;

namespace MenuMemoria
{
	public class MemoriaSoundManager
	{
		/// <summary>
		/// Static, so it lives across menu visits. A second LoadVoice without ReleaseVoice in
		/// between adds every title again.
		/// </summary>
		private static List< string > voice_list_ = new List< string >() ;
	
		public static void PlayBgm() 
		{
			GameSystem.instance.sound_ctrl.FadeBGMIn( "bgm" , "bgm/" , "bgm_menu_0001" , true , 15.0f );
		}
		
		public static void LoadSe() 
		{
			GameSystem.instance.sound_ctrl.SoundDataLoadList( "se/" , "sound_menu" , null );
		}

		public static void ReleaseSe()
		{
			GameSystem.instance.sound_ctrl.SoundDataClear( "sound_menu" ) ;
		}

		public static void PlaySeSelect() 
		{
			GameSystem.instance.sound_ctrl.PlaySE( "se_co_0001" , false ) ;
		}
		
		public static void PlaySeCancel() 
		{
			GameSystem.instance.sound_ctrl.PlaySE( "se_co_0003" , false ) ;
		}

		public static void PlaySeBeep() 
		{
			GameSystem.instance.sound_ctrl.PlaySE( "se_co_0005" , false ) ;
		}
		
		public static void PlaySeTraining() 
		{
			GameSystem.instance.sound_ctrl.PlaySE( "se_mm_0044" , false );
		}

		public static void PlaySeEvolution() 
		{
			GameSystem.instance.sound_ctrl.PlaySE( "se_mm_0008" , false );
		}

        public static void PlaySeArosal()
		{
            GameSystem.instance.sound_ctrl.PlaySE( "se_mm_0032" , false );
            // The follow-up SE runs through the global coroutine manager, because this static
            // class has no MonoBehaviour to start a coroutine on.
            GameSystem.instance.coroutine_manager.Run( PlaySeArosalCoroutine() , null , null );
        }

        private static System.Collections.IEnumerator PlaySeArosalCoroutine() 
        {
            // The second arousal SE plays 1.8 seconds after the first.
            yield return new UnityEngine.WaitForSeconds( 1.8f );
			GameSystem.instance.sound_ctrl.PlaySE( "se_mm_0033" , false );
        }

		public static void PlaySeSkill() 
		{
			GameSystem.instance.sound_ctrl.PlaySE( "se_mm_0034" , false );
		}

		public static void PlaySeEmblemSuccess()
		{
			GameSystem.instance.sound_ctrl.PlaySE( "se_mm_0010" , false );
		}

		public static void PlaySeEmblemFailure()
		{
			GameSystem.instance.sound_ctrl.PlaySE( "se_mm_0011" , false );
		}
		
		/// <summary>
		/// Loads common voice banks 0001 to 0020 and records each bank title for release
		/// later.
		/// </summary>
		public static void LoadVoice()
		{
			for( int i = 0; i < 20; ++i ) 
			{
				// Zero-padded to four digits: i = 0 gives "0001", so the title is
				// "vo_common_0001"; the last, i = 19, gives "vo_common_0020".
				var no_str = string.Format("{0:D4}", 1 + i);
				var key = "voice/common/";
				var title = "vo_common_" + no_str;
				GameSystem.instance.sound_ctrl.SoundDataLoadList( key , title , null );
				voice_list_.Add( title );
			}
		}

		public static void ReleaseVoice()
		{
			foreach( var voice_key in voice_list_ ) 
			{
				GameSystem.instance.sound_ctrl.SoundDataClear( voice_key ) ;
			}
			// Emptied after clearing, so a later LoadVoice starts a fresh record.
			voice_list_.Clear() ;
		}

		/// <summary>
		/// キャラクターボイス再生
		/// </summary>
		/// <param name="master_id">Master identifier.</param>
		/// <param name="voice_id">Voice identifier.</param>
		public static void PlayVoice( int master_id , int voice_id )
		{
			var id = 0 ;
			// キャラクター取得
			var master_data_type = Utility.GetDictionaryKind( master_id );
			switch( master_data_type ) 
			{
			case 2:
				var dictionary_data_system = GameSystem.instance.data_system.dictionary_data_system;
				var dic = dictionary_data_system.GetCostumeDictionary(master_id);
				// Keeps the last two digits of the character id: 1203 gives 3.
				id = dic.character_id_ % 100 ;
				break ;
			default:
				break;
			}
			// Non-costume ids, and character ids ending in 00, leave id at 0 and play the select
			// SE instead of a voice.
			if( id == 0 ) 
			{
				// 未選択
				PlaySeSelect() ;
				return ;
			}
			var no_str = string.Format("{0:D4}", id ) ;
			var no_str2 = string.Format("{0:D5}", voice_id) ;
			// With id 3 and voice_id 12, the name is "vo_common_0003_00012", voice_id padded to
			// five digits.
			GameSystem.instance.sound_ctrl.PlayVoice( "vo_common_" + no_str + "_" + no_str2 , false ) ;
		}
	}
}
