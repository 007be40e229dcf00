/*
 * Defines serializable debug entries: a named boolean flag, a named cycle of status strings, and a
 * container grouping both kinds. Each entry can notify Action subscribers with its current value.
 * A status list's count property is a wrapping cursor into its strings, and status reads the
 * string at that cursor.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
//=========================
//	デバッグ入力システム
//=========================
public class DebugInputSystem : MonoBehaviour {
	/*デバッグスキン用*/
	public GUISkin skin;

	/*デバッグフラグ*/
	[Serializable]
	public class DebugFlag {
		public string	tag_;		/*	デバッグフラグ名	*/
		public bool		flag_;		/*	デバッグフラグ		*/
			
		/*フラグ変更時に使用するコールバック処理 (Delegate)*/
		public event Action<bool>	call_back_;
		
		/*フラグ変更時のコールバックの呼び出し*/
		public void CallBack(){if(call_back_ != null ) call_back_(flag_);}
		
		/*コールバックを全刷除外*/
		public void DeleteCallBack() { call_back_ = null;}
	}
	
	/*デバッグステータスリスト*/
	[Serializable]
	public class DebugStatusList {
		public string				tag_;			/*	デバッグステータスリスト名*/
		public List<string>			status_list_ = new List<string>();	/*	デバッグステータスリストの配列 */
		private int					count_;			/*	現在のステータスリストカウント */

		/*ステータス変更時に使用するコールバック処理(Delegate)*/
		public event Action<string>	call_back_;

		//=========================
		//	count 設定処理(Property)
		//=========================
		public int count{
			get{ return count_; }		/*get関数*/
			set{								/*set関数*/
				count_ = value;				
				// Wraps to the start at or past the end. With three statuses, setting count to 3
				// gives 0, so count++ cycles 0, 1, 2, 0. On an empty list any non-negative value
				// becomes 0.
				if(count_ >= status_list_.Count) { count_ = 0; }	/*リストの個数を超えていたら0に戻す*/
			}							
		}

		//=========================
		//	count 取得(Property)
		//=========================
		public string status {
			get {
				// An empty list returns NONE instead of being indexed.
				if( status_list_.Count > 0 ) {
					return status_list_[count];
				}
				return "NONE";
			}
		}
		
		//=========================
		//	ステータス変更時のコールバックの呼び出し
		//=========================
		public void CallBack(){ if( call_back_ != null ) call_back_(status); }
		
		//=========================
		//　コールバックを全刷除外
		//=========================
		public void DeleteCallBack() { call_back_ = null; }
	}
	
	[Serializable]
	//デバッグ用パラメータ
	public class DebugParameterList {
		public List<DebugStatusList>	debug_status = new List<DebugStatusList>();
		/// <summary>
		/// NonSerialized keeps these lists out of Unity serialization, so they are not saved and
		/// start as the empty lists created here.
		/// </summary>
		[NonSerialized]
		public List<DebugStatusList>	deactive_debug_status = new List<DebugStatusList>();	//リストが非アクティブになっている時の検知用のリスト
		public List<DebugFlag>			debug_flag = new List<DebugFlag>();
		[NonSerialized]
		public List<DebugFlag>			deactive_debug_flag   = new List<DebugFlag>();			//リストが非アクティブになっている時の検知用リスト
	}

	public bool GetDebugFlag(string tag_name) {
		bool ret = false;
		
		return ret;
	}
	
	public string GetDebugStatus(string tag_name) {
		string ret = "NONE";
	
		return ret;
	}
	
	public void SetDebugFlag(string tag_name, bool set_flag) {}
	
	public void SetDebugStatusList(string tag_name, string status_name) {}
	
	public void DeleteDebugStatusList(string tag_name, string status_name) {}
	
	public void SetCallBackDebugFlag(string tag_name, Action<bool> call_back = null) {}
	
	public void SetCallBackDebugStatus(string tag_name, Action<string> call_back = null) {}
	
	public void DeleteCallBackDebugStatus(string tag_name, Action<string> call_back = null) {}
	
	public void DeleteDebugFlag(string tag_name) {}
	
	public void DeleteDebugStatus(string tag_name) {}
}
