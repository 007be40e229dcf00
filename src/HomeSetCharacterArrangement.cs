/*
 * Starts the home room character placement and moves on when it finishes. Start fades in the menu
 * music and hands EndSetCharacter to HomeMain.StartInitializeCharacter.
 * HomeMain.EndInitializeCharacter later calls it once, which advances to the next state.
 */
using UnityEngine;

public class HomeSetCharacterArrangement : MenuPrefabBase {

    //==========================================================================
	// パーツの初期化
	//==========================================================================
	public HomeSetCharacterArrangement() { /* Nothing */ }

	//==========================================================================
	// 開始処理
	//--------------------------------------------------------------------------
	// param:なし
	//--------------------------------------------------------------------------
	// return:なし
	//==========================================================================
	void Start() {
        // ついでにBGM再生
        GameSystem.instance.sound_ctrl.FadeBGMIn("bgm", "bgm/", "bgm_menu_0001", true, 15f);
        // HomeMainに配置開始を通知
        (MenuMainBase.current_scene_main as HomeMain).StartInitializeCharacter(EndSetCharacter);
	}

	//==========================================================================
	// 終了処理
	//--------------------------------------------------------------------------
	// param:なし
	//--------------------------------------------------------------------------
	// return:なし
	//==========================================================================
	public void EndSetCharacter() {
		// This runs at most once per scene because HomeMain guards EndInitializeCharacter with
		// end_initialize_.
		NextState();
	}
}
