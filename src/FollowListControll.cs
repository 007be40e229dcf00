/*
 * Drives a recycled scroll list of user rows and maps each row's button taps back to the user that
 * row shows. Initialize must come first: it stores the three callbacks and the list type, sets up
 * the element controller, and then calls UpdateList, which copies the users and sizes the scroll
 * range. Rows get their buttons in OnSpawnPlate and their user in OnInitializeItem. A tap comes
 * back as an index, and Call turns that index into the user from the current copy. Either an
 * element controller or a bare scroll can be assigned; when both are set, the controller is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolled list of users (FollowPlate rows on an EndlessScroll). Each row's buttons hand the
/// row's user to the callbacks given in Initialize (a null callback hides that button); with no
/// users the empty message shows.
/// </summary>
public class FollowListControll : MonoBehaviour
{
	public enum FollowListType
	{
		Following,
		Recommended,
	}

	[SerializeField]
	private Common.UI.EndlessScroll scroll_;

	[SerializeField]
	private Common.UI.EndlessScrollElementController element_controller_;

	[SerializeField]
	private UILabel empty_label_;

	//ボタンの文字(リスト種別ごと)
	[SerializeField]
	private string detail_text_key_ = "follow_detail";
	[SerializeField]
	private string unfollow_text_key_ = "follow_release";
	[SerializeField]
	private string follow_text_key_ = "follow_add";
	[SerializeField]
	private string third_text_key_ = string.Empty;

	/// <summary>
	/// This is a private copy of the shown users. Tap indices are looked up here, so it must match
	/// the scroll range.
	/// </summary>
	private List<FollowAPI.FollowCommonData> users_ = new List<FollowAPI.FollowCommonData>();
	private Action<FollowAPI.FollowCommonData> on_button1_;
	private Action<FollowAPI.FollowCommonData> on_button2_;
	private Action<FollowAPI.FollowCommonData> on_button3_;
	private FollowListType type_ = FollowListType.Following;
	private string empty_message_ = string.Empty;

	public FollowListType type { get { return type_; } }
	public List<FollowAPI.FollowCommonData> users { get { return users_; } }

	public void Initialize(List<FollowAPI.FollowCommonData> users, string empty_message,
	                       Action<FollowAPI.FollowCommonData> on_button1, Action<FollowAPI.FollowCommonData> on_button2,
	                       Action<FollowAPI.FollowCommonData> on_button3, FollowListType type)
	{
		on_button1_ = on_button1;
		on_button2_ = on_button2;
		on_button3_ = on_button3;
		type_ = type;
		// A null message is stored as empty, so the label never receives null.
		empty_message_ = empty_message ?? string.Empty;

		if (element_controller_ != null)
		{
			// The controller is cleared before it is given this object's spawn and fill handlers,
			// so a repeated Initialize starts from a clean controller.
			element_controller_.Clear();
			element_controller_.Initialize(OnInitializeItem, OnSpawnPlate, string.Empty);
		}
		UpdateList(users);
	}

	/// <summary>
	/// Shows users (a copy is kept).
	/// </summary>
	public void UpdateList(List<FollowAPI.FollowCommonData> users)
	{
		// Because this is a copy, later edits to the caller's list do not reach the rows until
		// UpdateList runs again.
		users_ = users != null ? new List<FollowAPI.FollowCommonData>(users) : new List<FollowAPI.FollowCommonData>();
		if (empty_label_ != null)
		{
			empty_label_.text = empty_message_;
			empty_label_.gameObject.SetActive(users_.Count == 0);
		}
		if (element_controller_ != null)
		{
			// The controller path sizes the range directly. Only without a controller is the bare
			// scroll wired and refreshed here.
			element_controller_.SetRange(0, users_.Count);
		}
		else if (scroll_ != null)
		{
			scroll_.onInitializeItem = OnInitializeItem;
			scroll_.minIndex = 0;
			// With no users, maxIndex becomes -1, one below minIndex 0, which leaves no items to
			// show.
			scroll_.maxIndex = users_.Count - 1;
			scroll_.ForceUpdateItem();
		}
	}

	/// <summary>
	/// Scrolls to user index.
	/// </summary>
	public void WarpTo(int index)
	{
		// The directly assigned scroll is used first, then the controller's scroll; with neither,
		// the call does nothing.
		Common.UI.EndlessScroll s = scroll_ != null ? scroll_ : (element_controller_ != null ? element_controller_.scroll : null);
		if (s != null) s.WarpTo(index);
	}

	private void OnSpawnPlate(GameObject go)
	{
		FollowPlate plate = go.GetComponent<FollowPlate>();
		if (plate == null) return;
		// Following lists put the unfollow text on the second button, and recommended lists put
		// the follow text there.
		bool following = type_ == FollowListType.Following;
		UIScrollView scroll_view = go.GetComponentInParent<UIScrollView>();
		// Whether a button gets a handler depends on the callbacks held at spawn time. Rows
		// spawned before a later Initialize keep that earlier choice, but their taps reach the
		// current callbacks.
		plate.InitializeInstance(scroll_view,
			on_button1_ != null ? (Action<int>)OnButton1 : null,
			on_button2_ != null ? (Action<int>)OnButton2 : null,
			on_button3_ != null ? (Action<int>)OnButton3 : null,
			detail_text_key_, following ? unfollow_text_key_ : follow_text_key_, third_text_key_);
	}

	private void OnInitializeItem(GameObject go, int wrap_index, int real_index)
	{
		// Indices outside the copied list are ignored, and the row is left as it was.
		if (real_index < 0 || real_index >= users_.Count) return;
		FollowPlate plate = go.GetComponent<FollowPlate>();
		if (plate != null) plate.UpdateInformation(users_[real_index], real_index);
	}

	private void OnButton1(int index) { Call(on_button1_, index); }
	private void OnButton2(int index) { Call(on_button2_, index); }
	private void OnButton3(int index) { Call(on_button3_, index); }

	private void Call(Action<FollowAPI.FollowCommonData> action, int index)
	{
		// An index past the end of the current copy, for example after UpdateList shrank the list,
		// does nothing.
		if (action == null || index < 0 || index >= users_.Count) return;
		action(users_[index]);
	}
}
