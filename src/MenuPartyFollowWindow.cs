/*
 * Shows the list of followed users in a popup, with a follow counter, a follow toggle for each
 * user and detail views. Open pulls the follow list and count from the menu system and passes the
 * list control three handlers for each entry. A follow or unfollow request stores the target's
 * friend code, turns buttons off and shows loading. Its response callback restores the buttons and
 * opens a result popup, whose OK handler EndFollow flips that user's is_follow flag and redraws
 * the list. Detail requests fetch the user's costume and weapon and pass them to call_back_ or to
 * the character window.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuPartyFollowWindow : PopupBase
{
	/// <summary>
	/// Friend code from the last follow or unfollow request; EndFollow uses it to find the entry to
	/// flip, so a newer request replaces it.
	/// </summary>
	private string target_data_;

	[SerializeField]
	private UILabel follow_count_;

	[SerializeField]
	private FollowListControll follow_list_;

	[SerializeField]
	private CharacterWindowManager chara_window_;

	public IconWindowCallBack call_back_;

	public System.Action cancel_call_back_;

	/// <summary>
	/// Follow cap for the user's rank, read once in Awake.
	/// </summary>
	private int num_follow_max_;

	public int num_following
	{
		get
		{
			return num_following_;
		}
		set
		{
			num_following_ = value;
			// Rewrites the counter label on every set, using the cap from Awake, so a set before
			// Awake shows 0 as the cap; N0 adds group separators for the current culture, e.g.
			// 1234 of 1500 shows 1,234 / 1,500.
			follow_count_.text = "フォロー " + num_following_.ToString("N0") + " / " + num_follow_max_.ToString("N0");
		}
	}

	private FollowAPI.FollowUserAPI follow_user_api_ = new FollowAPI.FollowUserAPI();

	private FollowAPI.UnfollowUserAPI un_follow_user_api_ = new FollowAPI.UnfollowUserAPI();

	private int num_following_;

	public override void Awake()
	{
		// Both APIs share OnFollowFailed, so a failed unfollow shows the same popup as a failed
		// follow.
		follow_user_api_.on_succeeded += OnFollowSucceeded;
		follow_user_api_.on_failed += OnFollowFailed;
		un_follow_user_api_.on_succeeded += OnUnFollowSucceeded;
		un_follow_user_api_.on_failed += OnFollowFailed;
		int level = GameSystem.instance.data_system.user_param.level;
		// The cap is the friend field of the rank entry looked up by the user's level.
		DictionaryUserRank userRankDictionary = GameSystem.instance.data_system.dictionary_data_system.GetUserRankDictionary(level);
		num_follow_max_ = userRankDictionary.friend;
		base.Awake();
	}

	public override void Open()
	{
		// Setting through the property also redraws the counter label.
		num_following = GameSystem.instance.data_system.menu_system.follow_num_;
		// Passes the empty-list message and the detail, follow toggle and open-detail handlers in
		// the order the list control takes them.
		follow_list_.Initialize(GameSystem.instance.data_system.menu_system.follow_list, "フォローしているユーザがいません", DetailCommunication, FollowUser, OpenDetailCommunication, FollowListControll.FollowListType.Following);
		// SetPopupCallBack runs as the open callback and restores the button state one frame
		// later.
		Open(SetPopupCallBack);
	}

	private void FollowUser(FollowAPI.FollowCommonData in_target_data)
	{
		target_data_ = in_target_data.friend_code;
		// is_follow holds the current state, so a followed user is unfollowed and an unfollowed
		// one is followed.
		if (!in_target_data.is_follow)
		{
			follow_user_api_.Request(in_target_data.friend_code);
		}
		else
		{
			un_follow_user_api_.Request(in_target_data.friend_code);
		}
		// Buttons stay off and loading stays on until a success or failure callback ends them.
		button_system.state = ButtonState.Off;
		GameSystem.instance.loading.play();
	}

	public void OnFollowSucceeded(WebClient.API.follow.addUserResponse response)
	{
		GameSystem.instance.loading.end();
		button_system.state = ButtonState.Window;
		PopupParam popupParam = new PopupParam();
		popupParam.popup_mode_ = PopupMode.Normal;
		// EndFollow changes the local list only after the user confirms this popup.
		popupParam.ok_call_back_ = EndFollow;
		popupParam.header_text_key_ = "follow_result_title";
		popupParam.popup_text_key_ = "follow_result_success";
		GameSystem.instance.popup_system.param_ = popupParam;
		GameSystem.instance.popup_system.OpenWindow();
	}

	public void OnFollowFailed(WebClient.API.ErrorClass response)
	{
		GameSystem.instance.loading.end();
		button_system.state = ButtonState.Window;
		PopupParam popupParam = new PopupParam();
		popupParam.popup_mode_ = PopupMode.Normal;
		// Failure only closes the popup; the local list and its entries stay unchanged.
		popupParam.ok_call_back_ = GameSystem.instance.popup_system.Close;
		popupParam.header_text_key_ = "follow_result_title";
		popupParam.popup_text_key_ = "follow_max_followable";
		GameSystem.instance.popup_system.param_ = popupParam;
		GameSystem.instance.popup_system.OpenWindow();
	}

	public void OnUnFollowSucceeded(WebClient.API.follow.releaseUserResponse response)
	{
		GameSystem.instance.loading.end();
		button_system.state = ButtonState.Window;
		PopupParam popupParam = new PopupParam();
		popupParam.popup_mode_ = PopupMode.Normal;
		popupParam.ok_call_back_ = EndFollow;
		popupParam.header_text_key_ = "unfollow_result_title";
		popupParam.popup_text_key_ = "unfollow_result_success";
		GameSystem.instance.popup_system.param_ = popupParam;
		GameSystem.instance.popup_system.OpenWindow();
	}

	public void EndFollow()
	{
		GameSystem.instance.popup_system.Close();
		// Flips only the first entry whose friend code matches; if none matches, nothing changes,
		// but the list is still redrawn.
		foreach (FollowAPI.FollowCommonData follow in GameSystem.instance.data_system.menu_system.follow_list)
		{
			if (follow.friend_code == target_data_)
			{
				follow.is_follow = !follow.is_follow;
				break;
			}
		}
		follow_list_.UpdateList(GameSystem.instance.data_system.menu_system.follow_list);
	}

	public void SetPopupCallBack()
	{
		StartCoroutine(WaitSatate());
	}

	private System.Collections.IEnumerator WaitSatate()
	{
		// Waits one frame, so the Window state is set after the rest of this frame's work.
		yield return null;
		GameSystem.instance.button_system.state = ButtonState.Window;
	}

	public void PushCancel()
	{
		cancel_call_back_();
	}

	private void SelectCommunication(FollowAPI.FollowCommonData argument)
	{
		GameSystem.instance.loading.play();
		// A new API object for each request, so handlers added for one request never fire for
		// another.
		FollowAPI.FriendMainMemoriaAPI friendMainMemoriaAPI = new FollowAPI.FriendMainMemoriaAPI();
		friendMainMemoriaAPI.on_succeeded += OnSelectSucceeded;
		friendMainMemoriaAPI.on_failed += OnFailed;
		// The chosen friend code is stored in the menu system before the request is sent.
		GameSystem.instance.data_system.menu_system.follow_id_ = argument.friend_code;
		friendMainMemoriaAPI.Request(argument.friend_code);
	}

	private void DetailCommunication(FollowAPI.FollowCommonData argument)
	{
		GameSystem.instance.loading.play();
		GameSystem.instance.data_system.menu_system.follow_id_ = argument.friend_code;
		FollowAPI.FriendMainMemoriaAPI friendMainMemoriaAPI = new FollowAPI.FriendMainMemoriaAPI();
		friendMainMemoriaAPI.on_succeeded += OnDetailSucceeded;
		friendMainMemoriaAPI.on_failed += OnFailed;
		friendMainMemoriaAPI.Request(argument.friend_code);
	}

	private void OpenDetailCommunication(FollowAPI.FollowCommonData argument)
	{
		GameSystem.instance.loading.play();
		GameSystem.instance.data_system.menu_system.follow_id_ = argument.friend_code;
		FollowAPI.FriendMainMemoriaAPI friendMainMemoriaAPI = new FollowAPI.FriendMainMemoriaAPI();
		friendMainMemoriaAPI.on_succeeded += OnOpenDetailSucceeded;
		friendMainMemoriaAPI.on_failed += OnFailed;
		friendMainMemoriaAPI.Request(argument.friend_code);
	}

	private void OnSelectSucceeded(WebClient.API.follow.getFriendMainResponse res)
	{
		GameSystem.instance.loading.end();
		List<UserEquipParam> list = new List<UserEquipParam>();
		// List order is costume first, then weapon.
		list.Add(new UserEquipParam(res.costume));
		list.Add(new UserEquipParam(res.weapon));
		if (call_back_ != null)
		{
			call_back_(list);
		}
	}

	private void OnDetailSucceeded(WebClient.API.follow.getFriendMainResponse res)
	{
		GameSystem.instance.loading.end();
		List<UserEquipParam> list = new List<UserEquipParam>();
		list.Add(new UserEquipParam(res.costume));
		list.Add(new UserEquipParam(res.weapon));
		if (call_back_ != null)
		{
			call_back_(list);
		}
	}

	private void OnOpenDetailSucceeded(WebClient.API.follow.getFriendMainResponse res)
	{
		GameSystem.instance.loading.end();
		List<UserEquipParam> list = new List<UserEquipParam>();
		// Sets both instance ids to -1 before wrapping them.
		res.costume.instance_id = -1L;
		res.weapon.instance_id = -1L;
		list.Add(new UserEquipParam(res.costume));
		list.Add(new UserEquipParam(res.weapon));
		// Index 1 is the weapon and index 0 the costume, passed to the window in that order.
		chara_window_.SetWindowData(list[1], list[0], null);
	}

	private void OnClosed()
	{
	}

	private void OnFailed(WebClient.API.ErrorClass error)
	{
		// Only hides loading; no popup opens and the button state is left as it is.
		GameSystem.instance.loading.end();
	}
}
