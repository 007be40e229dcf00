/*
 * Fills one challenge row from a ChallengeDisplayData and routes its two taps back to the owner.
 * SetPlateData stores the data and tap callback and refreshes every label and marker. The claim
 * callback is set separately through SetGetItemCallback, so refilling the row keeps it. Awake
 * registers PushPlate and PushGetItemButton by name as the button messages, and Clear drops
 * everything so a reused row fires nothing.
 */
using System;
using UnityEngine;

/// <summary>
/// One challenge in the list: title, progress, reward, time left and a new mark. A tap on the
/// plate asks for its detail; the receive button (shown while the reward waits, status 3)
/// claims it.
/// </summary>
public class ChallengePlate : MonoBehaviour
{
	//達成済み・未受取
	public const int kStatusAchieved = 3;
	//受取済み
	public const int kStatusReceived = 4;

	[SerializeField] private UILabel title_label_;
	[SerializeField] private UILabel progress_label_;
	[SerializeField] private UILabel reward_label_;
	[SerializeField] private MenuCommonIcon reward_icon_;
	[SerializeField] private MenuCountDown count_down_;
	[SerializeField] private GameObject new_icon_;
	[SerializeField] private GameObject received_mark_;
	[SerializeField] private Common.UI.ButtonObj plate_button_;
	[SerializeField] private Common.UI.ButtonObj get_item_button_;

	private ChallengeDisplayData data_;
	private Action<ChallengePlate, ChallengeDisplayData> push_callback_;
	private Action<ChallengePlate, ChallengeDisplayData> get_item_callback_;

	public ChallengeDisplayData data { get { return data_; } }

	void Awake()
	{
		if (plate_button_ != null) plate_button_.SetDefaultMessage(gameObject, "PushPlate");
		if (get_item_button_ != null) get_item_button_.SetDefaultMessage(gameObject, "PushGetItemButton");
	}

	public void SetPlateData(ChallengeDisplayData data, Action<ChallengePlate, ChallengeDisplayData> push_callback, float received_time)
	{
		data_ = data;
		push_callback_ = push_callback;
		// With null data the texts from the last fill stay, but both taps do nothing because the
		// handlers check data_.
		if (data == null) return;

		if (title_label_ != null) title_label_.text = data.title_;
		// Progress is capped at the goal, so 7 points toward a 5-point goal shows 5/5.
		if (progress_label_ != null) progress_label_.text = Mathf.Min(data.current_point_, data.need_point_) + "/" + data.need_point_;
		if (reward_label_ != null) reward_label_.text = Utility.GetName(data.item_id_) + " x" + data.item_count_;
		if (reward_icon_ != null) reward_icon_.SetIcon(data.item_id_, false);
		if (count_down_ != null)
		{
			// The countdown is hidden when no time remains and is started only for a positive
			// remaining time, with received_time passed through.
			count_down_.gameObject.SetActive(data.remain_time_ > 0);
			if (data.remain_time_ > 0) count_down_.SetStartCountDown(data.remain_time_, received_time);
		}
		if (new_icon_ != null) new_icon_.SetActive(data.is_new_ == 1);
		if (received_mark_ != null) received_mark_.SetActive(data.status_ == kStatusReceived);
		// Only status 3 shows the claim button; status 4 shows the received mark instead.
		if (get_item_button_ != null) get_item_button_.gameObject.SetActive(data.status_ == kStatusAchieved);
	}

	public void SetGetItemCallback(Action<ChallengePlate, ChallengeDisplayData> callback)
	{
		get_item_callback_ = callback;
	}

	public void RemoveNewIcon()
	{
		// The flag is also cleared on the shared data object, so refilling from that same object
		// keeps the icon hidden.
		if (data_ != null) data_.is_new_ = 0;
		if (new_icon_ != null) new_icon_.SetActive(false);
	}

	/// <summary>
	/// Forgets the challenge and the callbacks.
	/// </summary>
	public void Clear()
	{
		data_ = null;
		push_callback_ = null;
		get_item_callback_ = null;
	}

	public void PushPlate()
	{
		if (data_ != null && push_callback_ != null) push_callback_(this, data_);
	}

	public void PushGetItemButton()
	{
		// Status is checked again at tap time, so a row whose data has left status 3 claims
		// nothing.
		if (data_ != null && data_.status_ == kStatusAchieved && get_item_callback_ != null) get_item_callback_(this, data_);
	}
}
