/*
 * Holds groups of debug flags and status lists keyed by a caller tag, and edits a status list
 * found by caller tag and list tag. Each lookup takes the first group and the first list whose tag
 * matches, and does nothing when either is missing. A group's Delete clears the callbacks on all
 * of its flags and status lists but leaves the entries in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
//=========================
//	デバッグ入力管理クラス
//=========================
public class DebugInputList : MonoBehaviour {
	/*各呼び出し先の管理パラメータリスト*/
	[System.Serializable]
	public class DebugInputParam {
		public string				tag_			= string.Empty;		/*	呼び出し先のタグ */
		public DebugInputSystem.DebugParameterList	parameter_		= null;	/*	管理パラメータ	 */
		
		//=========================
		//デバッグフラグの削除
		//=========================
		public void Delete() {
			// parameter_ must be assigned before Delete is called; a null value throws here.
			foreach(var data in parameter_.debug_flag) {
				data.DeleteCallBack();
			}
			
			foreach(var data in parameter_.debug_status) {
				data.DeleteCallBack();
			}
		}
	}
	
	/* デバッグリスト */
	public List<DebugInputParam> debug_input_list_ = new List<DebugInputParam>();

	//=========================
	//	ゲームオブジェクト追加時に呼ばれる
	//=========================
	public void SetTag(string target_tag) {}

	//=========================
	//	ゲームオブジェクト削除時に呼ばれる
	//=========================
	public void DeleteTag(string target_tag) {}
	
	//=========================
	//	デバッグフラグを取得する
	//=========================
	public bool GetDebugFlag(string manager_tag, string tag_name) {
		return false;
	}
	
	//=========================
	//	デバッグフラグ時にコールバック使用
	//=========================
	public void SetCallBackDebugFlag(string manager_tag, string tag_name, Action<bool> call_back = null) {}

	//=========================
	//	デバッグステータスリストを追加
	//=========================
	public void AddDebugStatus(string manager_tag, string tag_name, string status) {
		// Example: AddDebugStatus("A", "B", "x2") appends "x2" to list B of group A. A repeated
		// call appends a second copy, because duplicates are not checked.
		DebugInputParam param = debug_input_list_.Find(item=>item.tag_ == manager_tag);
		if(param != null) {
			DebugInputSystem.DebugStatusList data = param.parameter_.debug_status.Find(item=>item.tag_ == tag_name );
			if(data != null) {
				data.status_list_.Add(status);
			}
		}
	}
	
	//=========================
	//	デバッグステータスを初期化
	//=========================
	public void ClearDebugStatus(string manager_tag, string tag_name) {
		DebugInputParam param = debug_input_list_.Find(item=>item.tag_ == manager_tag);
		if(param != null) {
			DebugInputSystem.DebugStatusList data = param.parameter_.debug_status.Find(item=>item.tag_ == tag_name );
			if(data != null) {
				// Only the strings are removed and count_ is kept; status then reports NONE
				// because the list is empty.
				data.status_list_.Clear();
			}
		}
	}
	
	//=========================
	//	デバッグステータスに対してコールバックを使う
	//=========================
	public void SetCallBackDebugStatus(string manager_tag, string tag_name, Action<string> call_back = null) {}
	
	//=========================
	//	デバッグステータスを取得する
	//=========================
	public string GetDebugStatus(string manager_tag, string tag_name) {
		return "NONE";
	}
}
