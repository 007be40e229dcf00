/*
 * Runs the result panel sequence on the ResultCtrl assigned through result_ctrl: open, play, a
 * one-second wait, then close. Each step starts only after the previous step's flag turns true,
 * and is_end turns true after close finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// リザルトシーン.
/// </summary>
public class ResultScene : MonoBehaviour
{	
	#region プロパティ
	/// <summary>
	/// 次のシーン.
	/// </summary>
	public string next_scene{ get{ return next_scene_;}set{ next_scene_ = value;}}
	private string next_scene_ = string.Empty;
	
	/// <summary>
	/// 終わったか.
	/// </summary>
	public bool is_end{ get{return is_end_;} }
	private bool is_end_ = false;

	/// <summary>
	/// コントロール.
	/// </summary>
	public ResultCtrl result_ctrl{ get{return result_ctrl_;}set{result_ctrl_ = value;} }
	private ResultCtrl result_ctrl_ = null;
	#endregion
	
	#region Publicファンクション
	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init( bool is_quest )
	{
	}	
	#endregion
	
	#region コルーチン
	/// <summary>
	/// 再生コルーチン.
	/// </summary>
	private IEnumerator playCoroutine()
	{
		is_end_ = false;

		result_ctrl_.open();
		while(true)
		{
			if (result_ctrl_.is_open) { break; }				
			
			yield return null;			
		}

		// One extra frame passes between steps after each flag turns true.
		yield return null;

		result_ctrl_.play();
		while(true)
		{
			if (result_ctrl_.is_play) { break; }				
			
			yield return null;			
		}

		yield return null;

		// The wait ends after one second or on a push, whichever comes first.
		result_ctrl_.wait(1f);
		while(true)
		{
			if (result_ctrl_.is_wait) { break; }				
			
			yield return null;			
		}

		yield return null;
		
		result_ctrl_.close();
		while(true)
		{
			if (result_ctrl_.is_close) { break; }				
			
			yield return null;			
		}

		yield return null;

		// is_end is the only sign to callers that the whole sequence is over.
		is_end_ = true;
		
		yield return null;
	}
	#endregion
	
	#region Publicファンクション
	/// <summary>
	/// プレイ開始.
	/// </summary>
	public void play()
	{
		StartCoroutine(playCoroutine());
	}
	
	public void init()
	{
	}
	#endregion		
	
}
