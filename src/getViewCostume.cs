/*
 * Standalone loader, not built on MenuAPIBase, that fetches a character's displayable costumes,
 * accessories and poses and caches them in UserParam. Init must be called first to attach the
 * success and failure handlers. Request then sets is_start and sends the character id with the
 * stored session id. Success replaces the cached costume and accessory lists for that character,
 * creating entries when none exist. It also replaces the shared pose list and raises call_back_ if
 * one is set.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using tm.Extensions;
using WebClient;
using WebClient.API.character;
using WebClient.Struct;

// キャラクターの表示情報を取得する
public class getViewCostume
{
    public System.Action call_back_;

	private int character_id_;				// キャラクターID

	private bool is_end_;					// 完了したか
	private bool is_start_;					// 開始したか
	private bool is_error_;					// エラーが出たか
    private getPauseDataAPI API_ = new getPauseDataAPI();
    private string session_id_ = string.Empty;

    public bool is_end { get { return this.is_end_; } }
	public bool is_error { get { return this.is_error_; } }
	public bool is_start { get { return this.is_start_; } }

	public void Init()
	{
		API_.success_handler = new APIRequest<getPauseDataResponse>.SuccessHandle(Success);
		API_.failure_handler = new APIRequest<getPauseDataResponse>.FailureHandle(Failure);

		this.is_start_ = false;
		this.is_end_ = false;
		this.is_error_ = false;
    }

    /// <summary>
	/// リクエスト
	/// </summary>
    public void Request(int character_id)
	{
		is_start_ = true;
		this.session_id_ = GameSystem.instance.data_system.user_param.session_id;

		this.character_id_ = character_id;

		API_.Request(session_id_, this.character_id_);

	}

    /// 成功したら処理を行う
	public void Success(getPauseDataResponse res)
	{
		if(res.result == 0)
		{
			Debug.Log("データにエラーがありそうです");
		}

		// Existing entries are cleared and reused, so repeated loads keep one entry per character
		// in view_costume_list and view_accessorie_list.
		ViewCostumeParam view_costume_param = GameSystem.instance.data_system.user_param.get_view_costume_data(character_id_);
		if( view_costume_param == null)
		{
			view_costume_param = new ViewCostumeParam();
			view_costume_param.character_id = character_id_;
			view_costume_param.costume_id = new List<int>();
			GameSystem.instance.data_system.user_param.view_costume_list.Add(view_costume_param);

		}
		else
		{
			view_costume_param.costume_id.Clear();
		}
		foreach( int costume_id in  res.costume_list)
		{
			view_costume_param.costume_id.Add(costume_id);
		}
		
		ViewCostumeParam view_accessorie_param = GameSystem.instance.data_system.user_param.get_view_accessorie_data(character_id_);
		if( view_accessorie_param == null)
		{
			view_accessorie_param = new ViewCostumeParam();
			view_accessorie_param.character_id = character_id_;
			view_accessorie_param.costume_id = new List<int>();
			GameSystem.instance.data_system.user_param.view_accessorie_list.Add(view_accessorie_param);
		}
		else
		{
			view_accessorie_param.costume_id.Clear();
		}

		foreach( int accesarie_id in  res.accesary_list)
		{
			view_accessorie_param.costume_id.Add(accesarie_id);
		}

		// The pose list is not kept per character; each load overwrites it with this character's
		// poses.
		GameSystem.instance.data_system.user_param.pose_list.Clear();
		foreach( CharacterPauseData pauseData in  res.pause_list)
		{			
			GameSystem.instance.data_system.user_param.pose_list.Add(pauseData.pause_id);
		}

		this.is_end_ = true;
		this.is_start_ = false;
		this.is_error_ = false;
        if (call_back_ != null) call_back_();
    }

    /// <summary>
    /// Marks the load as ended with an error, then immediately sends the same request again. That
    /// sets is_start back to true, while is_end and is_error stay true until a later success resets
    /// them.
    /// </summary>
    public void Failure(WebClient.API.ErrorClass in_error)
    {
        Debug.Log("error".Red());
        this.is_error_ = true;
        this.is_end_ = true;

        Request(character_id_);
    }
	
}
