/*
 * Wraps one status icon: its turn label text, the label's depth and its local position under the
 * parent that HPGaugeControl assigns.
 */
using UnityEngine;

//! バトルシステム第2世代 アイコン用コントロール
public class BuffIconControl : MonoBehaviour
{
	#region SerializeField
	//! 上についている数字
	[SerializeField]
	public UILabel				turn_number_label_;
	#endregion

	//! 上についている数字
	public string   turn_number_label {
		get { return turn_number_label_.text; }
		set { turn_number_label_.text = value; }
	}

	//! アイコン画像などなどのデプスを取得
	public int   SetDepth{
		// Reads and writes only the label's depth; the icon sprite's own depth is set separately
		// by its creator.
		get { return turn_number_label_.depth; }
		set { turn_number_label_.depth = value; }
	}

	//!  アイコン画像の座標を設定する
	public void SetIconPosition (Vector3 set_position) {
		transform.localPosition = set_position;
	}
}
