using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loading screen that shows the player's members one after another. loadData() gathers
/// the members (is_load); play() shows the screen (is_play) until is_stop is set, then hides it
/// (is_end); loading() plays it for display_time_ seconds on its own (or until is_stop).
/// </summary>
public class LoadingMemberCtrl : MonoBehaviour
{
	[SerializeField]
	private GameObject body_;

	[SerializeField]
	private UILabel name_label_;

	//1人を表示する秒数
	[SerializeField]
	private float member_time_ = 1.0f;

	//loading()で表示する秒数
	[SerializeField]
	private float display_time_ = 2.0f;

	private List<int> member_list_ = new List<int>();
	private bool is_load_ = false;
	private bool is_play_ = false;
	private bool is_end_ = true;
	private Coroutine coroutine_;

	public bool is_load { get { return is_load_; } }
	public bool is_play { get { return is_play_; } }
	public bool is_end { get { return is_end_; } }

	/// <summary>
	/// Set to end the screen.
	/// </summary>
	public bool is_stop { get; set; }

	/// <summary>
	/// The character ids shown.
	/// </summary>
	public List<int> member_list { get { return member_list_; } }

	void Awake()
	{
		if (body_ != null) body_.SetActive(false);
	}

	/// <summary>
	/// Gathers the members to show.
	/// </summary>
	public void loadData()
	{
		is_load_ = false;
		member_list_.Clear();
		DataSystem data_system = GameSystem.instance.data_system;
		if (data_system != null && data_system.user_param != null && data_system.user_param.character_param != null)
		{
			foreach (UserCharacterParam param in data_system.user_param.character_param)
			{
				if (!member_list_.Contains(param.character_id)) member_list_.Add(param.character_id);
			}
		}
		is_load_ = true;
	}

	/// <summary>
	/// Shows the screen until is_stop.
	/// </summary>
	public void play()
	{
		Begin(-1.0f);
	}

	/// <summary>
	/// Shows the screen for display_time_ seconds (or until is_stop).
	/// </summary>
	public void loading()
	{
		Begin(display_time_);
	}

	private void Begin(float duration)
	{
		if (coroutine_ != null) StopCoroutine(coroutine_);
		is_stop = false;
		is_end_ = false;
		coroutine_ = StartCoroutine(PlayCoroutine(duration));
	}

	private IEnumerator PlayCoroutine(float duration)
	{
		if (body_ != null) body_.SetActive(true);
		is_play_ = true;

		float time = 0.0f;
		float member_time = 0.0f;
		int index = 0;
		ShowMember(index);
		while (!is_stop && (duration < 0.0f || time < duration))
		{
			yield return null;
			time += Time.unscaledDeltaTime;
			member_time += Time.unscaledDeltaTime;
			if (member_time >= member_time_)
			{
				member_time = 0.0f;
				index++;
				ShowMember(index);
			}
		}

		if (body_ != null) body_.SetActive(false);
		is_play_ = false;
		is_stop = false;
		is_end_ = true;
		coroutine_ = null;
	}

	private void ShowMember(int index)
	{
		if (name_label_ == null || member_list_.Count == 0) return;
		int character_id = member_list_[index % member_list_.Count];
		name_label_.text = Utility.GetName(character_id);
	}
}
