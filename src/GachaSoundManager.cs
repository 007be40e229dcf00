/*
 * Wraps the shared sound controller reached through GameSystem.instance, so gacha screens play and
 * stop effects by method call rather than by cue name. Each Play method sends one fixed cue,
 * except PlaySEGachaRarityUp, which picks one of four cues from a rarity value. StopAllSE stops a
 * fixed list of cues that includes the capsule, opening and rarity cues played here.
 */
using UnityEngine;

// ガシャで使用するSEを管理する予定でした
public class GachaSoundManager
{
	/// <summary>
	/// SE：選択
	/// </summary>
	public void PlaySESelect() {
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
	}

	/// <summary>
	/// SE：キャンセル
	/// </summary>
	public void PlaySECancel() {
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
	}
	
	public void PlaySEDecide() {
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
	}
	
	public void PlaySECapsuleCreate() {
		GameSystem.instance.sound_ctrl.PlaySE("se_mm_0012");
	}
	
	public void PlaySECapsuleShot() {
		GameSystem.instance.sound_ctrl.PlaySE("se_mm_0013");
	}

	public void PlaySEGachaOpenCapsule() {
		GameSystem.instance.sound_ctrl.PlaySE("se_mm_0015");
	}

	public void PlaySEGachaRarityUp(int in_rarity) {
		// The cues are ordered by rising rarity, and num indexes this array, so num must stay
		// within 0 to 3.
		string[] cue_sheets = {"se_mm_0020", "se_mm_0021", "se_mm_0022", "se_mm_0023"};
		int num = 0;
		// Rarity 5 or more maps to index 3, 4 maps to 2 and 3 maps to 1. Anything lower, including
		// zero or negatives, maps to 0. For example, rarity 4 gives num 2 and plays se_mm_0022.
		if (in_rarity >= 5) {
			num = 3;
		} else if (in_rarity >= 4) {
			num = 2;
		} else if (in_rarity >= 3) {
			num = 1;
		} else {
			num = 0;
		}

		GameSystem.instance.sound_ctrl.PlaySE(cue_sheets[num]);
	}

	/// <summary>
	/// 全てのSEを止める
	/// </summary>
	public void StopAllSE() {
		// Cues are stopped by name one at a time, so a cue that is not named here keeps playing.
		GameSystem.instance.sound_ctrl.StopSE("se_mm_0012");
		GameSystem.instance.sound_ctrl.StopSE("se_mm_0013");
		GameSystem.instance.sound_ctrl.StopSE("se_mm_0015");
		GameSystem.instance.sound_ctrl.StopSE("se_mm_0016");
		GameSystem.instance.sound_ctrl.StopSE("se_mm_0018");
		GameSystem.instance.sound_ctrl.StopSE("se_mm_0020");
		GameSystem.instance.sound_ctrl.StopSE("se_mm_0021");
		GameSystem.instance.sound_ctrl.StopSE("se_mm_0022");
		GameSystem.instance.sound_ctrl.StopSE("se_mm_0023");
	}
}
