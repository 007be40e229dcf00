/*
 * Inspector-set settings for the follow screen: the window position, the page size for list
 * requests, and localization text keys grouped by screen area. The states reach them through
 * FollowMain.follow_settings once the settings object is spawned.
 */
using UnityEngine;

namespace Follow
{
	/// <summary>
	/// Read-only accessors over inspector fields, so code can read the groups but not reassign
	/// them.
	/// </summary>
	public class FollowSettings : MonoBehaviour
	{
		[SerializeField]
		private UISettings ui_settings_;
		public UISettings ui_settings { get { return ui_settings_; } }
		[SerializeField]
		private ApiSettings api_settings_;
		public ApiSettings api_settings { get { return api_settings_; } }
		[SerializeField]
		private TextKeys text_keys_;
		public TextKeys text_keys { get { return text_keys_; } }
	}

	[System.Serializable]
	public class UISettings
	{
		/// <summary>
		/// Local position given to the spawned tab window in ConstructUI.
		/// </summary>
		public Vector3 main_window_coord_;
	}

	[System.Serializable]
	public class ApiSettings
	{
		/// <summary>
		/// Number of entries asked for per request, for both the following and the recommended
		/// lists.
		/// </summary>
		public int following_list_unit_;
	}

	/// <summary>
	/// Each nested class groups the string keys for one area; the states assign these strings as
	/// text keys on popups, not as display text.
	/// </summary>
	[System.Serializable]
	public class TextKeys
	{
		[System.Serializable]
		public class Common
		{
			public string follow_;
		}
		[SerializeField]
		Common common_keys_;
		public Common common { get { return common_keys_; } }


		[System.Serializable]
		public class Window
		{
			public string message_no_following_;
			public string message_no_recommended_;
			public string following_list_;
			public string recommended_list_;
		}
		[SerializeField]
		Window window_keys_;
		public Window window { get { return window_keys_; } }


		[System.Serializable]
		public class Plate
		{
			public string last_login_;
			public string rank_;
			public string detail_;
			public string do_follow_;
			public string do_unfollow_;
		}
		[SerializeField]
		Plate plate_keys_;
		public Plate plate { get { return plate_keys_; } }

		[System.Serializable]
		public class FindTab
		{
			public string your_id_;
			public string find_by_code_;
			public string start_finding_;
		}
		[SerializeField]
		FindTab find_tab_keys_;
		public FindTab find_tab { get { return find_tab_keys_; } }


		
		[System.Serializable]
		public class Follow
		{
			public string follow_agreement_title_;
			public string follow_agreement_body_;

			/// <summary>
			/// Used by the follow state's success popup.
			/// </summary>
			public string follow_result_title_;
			public string follow_succeeded_;

			public string follow_failed_;
			public string follow_failed_max_following_;
			public string follow_failed_unfound_;
			public string follow_failed_already_followed_;
		}
		[SerializeField]
		Follow follow_keys_;
		public Follow follow { get { return follow_keys_; } }


		[System.Serializable]
		public class Unfollow
		{
			/// <summary>
			/// The agreement pair fills the confirmation popup; result_title_ heads both the
			/// success and the failure popups.
			/// </summary>
			public string agreement_title_;
			public string agreement_body_;

			public string result_title_;
			public string succeeded_;

			public string failed_;
			public string failed_unfound_;
			public string failed_already_unfollowed_;
		}
		[SerializeField]
		Unfollow unfollow_keys_;
		public Unfollow unfollow { get { return unfollow_keys_; } }


		/// <summary>
		/// Has no fields, so detail_keys_ carries no keys.
		/// </summary>
		[System.Serializable]
		public class Detail
		{
		}
		[SerializeField]
		Detail detail_keys_;
		public Detail detail { get { return detail_keys_; } }

		[System.Serializable]
		public class Finding
		{
			public string result_title_;
			public string user_was_found_;
			public string user_was_not_found_;
		}
		[SerializeField]
		Finding finding_keys_;
		public Finding finding { get { return finding_keys_; } }
	}
}
