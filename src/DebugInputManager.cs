using UnityEngine;
using System.Collections.Generic;
//=========================
//	デバッグ入力管理
//=========================
public class DebugInputManager : MonoBehaviour {
	/*デバッグフラグリスト*/
	[SerializeField]
	public List<DebugInputSystem.DebugFlag>			debug_flag_list = new List<DebugInputSystem.DebugFlag>();

	/*デバッグステータスリスト*/
	public List<DebugInputSystem.DebugStatusList>	debug_status_list = new List<DebugInputSystem.DebugStatusList>();
}
