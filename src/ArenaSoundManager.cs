using UnityEngine;

/// <summary>
/// アリーナで使うサウンドマネージャクラス.
/// </summary>
public class ArenaSoundManager {

	/// <summary>
	/// 選択SE.
	/// </summary>
	public void PlaySESelect(){
		// ArenaResultPopup plays this same clip directly for its OK button.
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001", false);
	}

	/// <summary>
	/// キャンセルSE.
	/// </summary>
	public void PlaySECancel(){
		// Played by the back-key handlers of the record and reward screens.
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0003", false);
	}

	/// <summary>
	/// 決定SE.
	/// </summary>
	public void PlaySEDecide(){
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0002", false);
	}

}
