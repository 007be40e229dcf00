using UnityEngine;
using UnityChan;
/// <summary>
/// ViewModeでの使用できるモーションコントロールクラス
/// </summary>
public class ViewMotionControl : MotionControlBase {
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(){
		// Passes false to the base setup.
		Initialization(false);
	}
}
