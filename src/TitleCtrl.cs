/*
 * Drives the title screen. init picks one title voice at random; play starts an animation,
 * optionally fades in and stops the loading tips and loading member displays, starts the title BGM
 * and waits for a start press or a 14.5 second timeout, then plays the chosen voice, swaps the
 * animation for the static title, shows the version, ID and menu items and sets is_end. playLeave
 * plays a sound, fades to black, hides those items and sets is_left. Callers poll is_end and
 * is_left, and init must run before play for the voice name to be set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Title; 
using Tutorial;

//==================================================
//  ・タイトル管理クラス.
//==================================================
public class TitleCtrl : MonoBehaviour {


	//==================================================
	//  ・メンバ変数.
	//==================================================
	
	//  ・終了フラグ.
	private bool is_end_ = false; 

	//  ・待つモード.
	private bool is_wait_ = false; 
	
	//  ・名前.
	private string voice_name_ = string.Empty; 

	//	・各ボタンへの参照.
	[SerializeField]
	private StartButton start_button_ = null; 

	[SerializeField]
	private AppVer app_ver_ = null; 

	[SerializeField]
	private UserVer user_ver_ = null; 

	[SerializeField]
	private InheritingButton inheriting_button_ = null;

	[SerializeField]
	private SupportButton support_button_ = null; 

	[SerializeField]
	private ResourceDataClearButton resource_data_clear_button_ = null; 

	[SerializeField]
	private UserDataClearButton user_data_clear_button_ = null; 

	[SerializeField]
	private MoviePlayButton movie_play_button_ = null; 

	[SerializeField]
	private ResourceLoadButton resource_load_button_ = null; 

	[SerializeField]
	private UILabel label_touch_ = null; 

	[SerializeField]
	private SkipTutorialButton skip_tutorial_button_ = null; 

	[SerializeField]
	private ClearCacheButton clear_cache_button_ = null; 

	[SerializeField]
	private Animator animator_ = null; 

	[SerializeField]
	private GameObject title_obj_ = null; 

	[SerializeField]
	private UITexture title_full_texture_ = null; 

	//==================================================
	//  ・ゲッタ.
	//==================================================
	public string voice_name { get { return voice_name_; } }
	
	public bool is_end { 
		get { return is_end_; }
	}
	
	/// <summary>
	/// Forwards to StartButton.is_push with no state of its own.
	/// </summary>
	public bool is_touch { 
		get { return start_button_.is_push; }
		set { start_button_.is_push = value ; }
	}

	//  ・フェードさせるか.
	public bool dont_fade { get; set; }

	//	・タイトル背景画像を読み込んでいるか取得.
	public bool LoadBGTexture { 
		// True while the title image holds any texture; SetTitleFullTexture fills it and
		// RemoveTitleFullTexture makes it false.
		get { return ( title_full_texture_.mainTexture != null ); }
	}

	// 退場処理が終了したか.
	public bool is_left { get; private set; }
	
	//	・リソースデータクリアボタンのゲッタ.
	public ResourceDataClearButton resource_data_clear_button { 
		get { return resource_data_clear_button_; }
	}
	
	//	・ユーザーデータクリアボタンのゲッタ.
	public UserDataClearButton user_data_clear_button { 
		get { return user_data_clear_button_; }
	}
	
	//	・動画再生ボタンのゲッタ.
	public MoviePlayButton movie_play_button { 
		get { return movie_play_button_; }
	}
	
	//	・リソース読込みボタンのゲッタ.
	public ResourceLoadButton resource_load_button { 
		get { return resource_load_button_; }
	}
	
	
	//==================================================
	//  ・内部用メンバ関数.
	//==================================================

	//  ・アイテムのアクティブをオンにする.
	private void itemActive () { 

		GameSystem game_system = GameSystem.instance; 
		UserParam user_param = game_system.data_system.user_param; 

		app_ver_.gameObject.SetActive( true ); 
		user_ver_.gameObject.SetActive( true ); 

		// 引継ぎアイコンの表示 

		// 発売時非表示にしておく.
		bool is_check = true; 
		// The inherit button is turned on only when is_review is nonzero and friend_id is not
		// empty; in any other case it is left as it was, not hidden.
		if ( GameSystem.instance.data_system.is_review == 0 ) { 
			is_check = false; 
		}

		// 未登録ならば非表示.
		if ( user_param.friend_id == string.Empty ) { 
			is_check = false; 
		}

		if ( is_check ) { 
			inheriting_button_.gameObject.SetActive( true ); 
		}

		label_touch_.gameObject.SetActive( true ); 
		start_button_.gameObject.SetActive( true ); 

		support_button_.gameObject.SetActive( true ); 
		clear_cache_button_.gameObject.SetActive( true ); 

		TextManager.TextData text_touch_scr = game_system.text_manager.GetTextData( "common_title_start" );
		// Falls back to the literal start when GetTextData returns null for the key.
		label_touch_.text = ( text_touch_scr == null ) ? "start" : text_touch_scr.text;

		// IDの表示.
		DataSystem data_system = game_system.data_system; 
		user_ver_.label.text = "ID " + string.Format( "{0:D12}", data_system.user_param.friend_id ); 
		app_ver_.label.text = "Ver " + game_system.app_version; 

	}
	
	//  ・待機コルーチン.
	private IEnumerator waitCoroutine () { 
		
		is_wait_ = false; 
		
		// If no press comes within 14.5 seconds, is_wait_ lets playCoroutine go on as if started.
		yield return new WaitForSeconds( 14.5f );
		
		is_wait_ = true; 
		
	}

	//  ・再生コルーチン.
	private IEnumerator playCoroutine () {

		GameSystem game_system = GameSystem.instance; 
		SoundCtrl sound_ctrl = game_system.sound_ctrl; 
		
		is_end_ = false; 
		
		// The static title stays hidden while the animated one plays; the two are swapped at the
		// end.
		title_obj_.SetActive( false ); 
		animator_.gameObject.SetActive( true ); 

		// アニメ更新の開始.
		animator_.Rebind(); 
		// Rebind and enabling the animator come before Play so title3 runs on a freshly bound
		// animator each time.
		animator_.enabled = true; 
		animator_.Play( "title3" ); 

		// 通常起動の場合にはフェードイン実行してからスタート.
		if ( !dont_fade ) { 
			
			// With dont_fade true the enclosing block is skipped, so neither loading display is
			// stopped here; a fade-in is only started when no fade is running.
			if ( !Fade.instance.is_fade ) { 
				Fade.instance.fade_in( Color.black , 0 ); 
				while ( true ) { 
					if ( Fade.instance.is_end ) { 
						break; 
					}
					yield return null; 
				}
			}

			// Tips読み込みを終了させる.
			LoadingTipsCtrl loadingTipsCtrl = GameSystem.instance.loading_tips_ctrl; 
			if ( loadingTipsCtrl.is_play ) { 
				loadingTipsCtrl.stop(); 
				while ( true ) { 
					if ( !loadingTipsCtrl.is_play ) { 
						break; 
					}
					yield return null; 
				}
			}

			// ローディング終了する.
			LoadingMemberCtrl loadingMemberCtrl = GameSystem.instance.loading_member_ctrl; 
			if ( loadingMemberCtrl.is_play ) { 
				// The member display is stopped by a flag, not a call, and its end is read from
				// is_end rather than is_play.
				loadingMemberCtrl.is_stop = true; 
				while (true) { 
					if ( loadingMemberCtrl.is_end ) { 
						break; 
					}
					yield return null; 
				}
			}
		}
		
		// タイトルのBGMを再生.
		sound_ctrl.FadeBGMIn( "bgm" , "bgm/" , "bgm_title_0001" , true , 15f ); 
		
		// The timer runs beside the loop below; a start press or the timeout, whichever is first,
		// ends the wait.
		StartCoroutine( waitCoroutine() ); 
		while ( true ) { 
			if ( start_button_.is_push ) { 
				break; 
			}
			if ( is_wait_ ) { 
				break; 
			}
			yield return null; 
		}
		StopCoroutine( waitCoroutine() ); 

		// Appends _00001 to the voice picked in init, so vo_title_0003 plays vo_title_0003_00001;
		// without init the name is just _00001.
		sound_ctrl.PlayVoice( voice_name_ + "_00001" ); 
		
		title_obj_.SetActive( true ); 

		// One frame passes with both the title object and the animator active, before the animator
		// object is hidden.
		yield return null; 

		animator_.gameObject.SetActive( false ); 
		
		itemActive(); 
		
		// Clears the press so the next reader of is_touch starts from false.
		start_button_.is_push = false; 
		
		is_end_ = true; 

	}
	
	//  ・出る際の処理のコルーチン.
	private IEnumerator playLeaveCoroutine(){ 
		
		is_left = false; 
		
		GameSystem.instance.sound_ctrl.PlaySE( "se_mm_0003" ); 
		
		Fade.instance.fade_out( Color.black , 1000 ); 
		while ( true ) { 
			if ( Fade.instance.is_end ) { 
				break; 
			}
			yield return null; 
		}
		
		// Items are hidden only after the fade is complete, so they never vanish on screen.
		app_ver_.gameObject.SetActive( false ); 
		user_ver_.gameObject.SetActive( false ); 
		inheriting_button_.gameObject.SetActive( false );
		support_button_.gameObject.SetActive( false ); 
		clear_cache_button_.gameObject.SetActive( false ); 
		skip_tutorial_button_.gameObject.SetActive( false ); 

		is_left = true; 
		
	}


	//==================================================
	//  ・外部用メンバ関数.
	//==================================================

	public void play () { 
		StartCoroutine( playCoroutine() ); 
	}
	
	//  ・出る際の処理の開始.
	public void playLeave () { 
		StartCoroutine( playLeaveCoroutine() ); 
	}
	
	//  ・初期化.
	public void init(){ 
	
		string[] voice_name_array = { 
			"vo_title_0001" , 
			"vo_title_0002" , 
			"vo_title_0003" , 
			"vo_title_0004" , 
			"vo_title_0005" , 
			"vo_title_0006" , 
			"vo_title_0009" , 
			"vo_title_0010" , 
			"vo_title_0011" , 
			"vo_title_0012" , 
			"vo_title_0013" , 
			"vo_title_0014" , 
			"vo_title_0015" , 
			"vo_title_0016" , 
			"vo_title_0017" , 
			"vo_title_0018" , 
			"vo_title_0019" , 
			"vo_title_all" , 
		}; 

		// Random.Range with ints excludes the upper bound, so index runs 0 to 17 for these 18
		// names.
		int index = Random.Range( 0, voice_name_array.Length ); 

		voice_name_ = voice_name_array[index]; 
	
	}

	//	・タイトル背景画像をセット.
	public void SetTitleFullTexture ( AssetsDataLoad.AssetsData asset ) {
		// as yields null for an asset that is not a Texture2D, which empties the image and makes
		// LoadBGTexture false.
		title_full_texture_.mainTexture = asset.assets as Texture2D; 
		// 利用済みなのでリストを消して解放.
		asset.assets_list.Clear(); 
	}

	//	・タイトル背景画像を読込み中止やデリート時に消去.
	public void RemoveTitleFullTexture () { 
		title_full_texture_.mainTexture = null; 
	}


}
