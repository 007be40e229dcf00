/*
 * Fills one mission banner plate and cycles its boost texts. The SetData coroutine sets the
 * banner, remaining time, open state, status badge and boost list from lists matched against
 * index_, then sets set_end_. OnSpawned starts FlashBoost, which waits for that flag; OnDespawned
 * stops it and clears the flag. OnPush reports the tapped plate through callBack_tap, or -1 for a
 * closed plate or an unhandled kind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

public class MissionEventPlate : MonoBehaviour
{
	public Action<int> callBack_tap = null;

	[SerializeField]
	private AssetBundleSprite asset;

	[SerializeField]
	private UITexture close_sprite_;

	[SerializeField]
	private UILabel time;

	/// <summary>
	/// Assigned index_ only when a release status matches; OnPush treats a value of 0 or less as
	/// having no kind.
	/// </summary>
	public int plte_index_;

	[SerializeField]
	private UILabel boost_label_;

	[SerializeField]
	private MenuAlphaAnimationLabel alpha_animation_;

	private bool open_;

	private bool set_end_;

	[SerializeField]
	private List<GameObject> status_plate_ = new List<GameObject>();

	private List<BoostData> boost_list_ = new List<BoostData>();

	private Coroutine flash_boost_;

	public void OnSpawned()
	{
		flash_boost_ = StartCoroutine(FlashBoost());
	}

	public void OnDespawned()
	{
		// Stops the FlashBoost run started in OnSpawned.
		if (flash_boost_ != null)
		{
			StopCoroutine(flash_boost_);
			flash_boost_ = null;
		}
		// Cleared so that the FlashBoost started by the next OnSpawned waits for that spawn's
		// SetData.
		set_end_ = false;
	}

	public IEnumerator SetData(List<ReleaseStatus> mission_status, List<MissionResource> resources, int index_, List<MissionInfo> info)
	{
		List<BoostData> boost = new List<BoostData>();
		boost_list_.Clear();
		bool[] label_kind = new bool[4];
		close_sprite_.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		open_ = false;
		int id = 0;
		foreach (MissionInfo event_ in info)
		{
			int mission_id = event_.mission_id;
			// Compares the first seven digits of each mission_id with index_, and a later match
			// overwrites the time text. Ids shorter than seven digits make Substring throw.
			id = int.Parse(mission_id.ToString().Substring(0, 7));
			if (id == index_)
			{
				time.text = Utility.ConvertUnixTimeToTime(event_.remain_time, Utility.TextPattern.Remained);
				time.gameObject.SetActive(value: true);
			}
		}
		foreach (GameObject item in status_plate_)
		{
			item.SetActive(value: false);
		}
		foreach (MissionResource resource in resources)
		{
			if (index_ == resource.target_id)
			{
				// Uses the first resource whose target_id equals index_; kind 3 always gets the
				// fixed speedrun banner.
				if (int.Parse(index_.ToString().Substring(2, 1)) == 3)
				{
					asset.LoadTexture("AssetBundle/Banner/", "eventmission", "banner_event_speedrun");
				}
				else
				{
					asset.LoadTexture("AssetBundle/Banner/", "eventmission", resource.banner_name);
				}
				break;
			}
		}
		foreach (ReleaseStatus item2 in mission_status)
		{
			// Kind 3 matches on the first five digits of released_id, other kinds on the first
			// seven.
			if (int.Parse(index_.ToString().Substring(2, 1)) == 3)
			{
				int released_id = item2.released_id;
				id = int.Parse(released_id.ToString().Substring(0, 5));
			}
			else
			{
				int released_id2 = item2.released_id;
				id = int.Parse(released_id2.ToString().Substring(0, 7));
			}
			if (id != index_)
			{
				continue;
			}
			plte_index_ = index_;
			close_sprite_.color = Color.white;
			open_ = true;
			if (item2.status == 0)
			{
				label_kind[0] = true;
			}
			else if (item2.status == 1)
			{
				label_kind[1] = true;
			}
			else if (item2.status == 2)
			{
				label_kind[2] = true;
			}
			else if (item2.status == 3)
			{
				label_kind[3] = true;
			}
		}
		// Checked in the order 0, 1, 2, 3. Status 1 keeps all badges hidden, so statuses 1 and 2
		// together show no badge.
		if (label_kind[0])
		{
			status_plate_[0].SetActive(value: true);
		}
		else if (label_kind[1])
		{
			status_plate_[0].SetActive(value: false);
			status_plate_[1].SetActive(value: false);
			status_plate_[2].SetActive(value: false);
		}
		else if (label_kind[2])
		{
			status_plate_[1].SetActive(value: true);
		}
		else if (label_kind[3])
		{
			status_plate_[2].SetActive(value: true);
		}
		string kind = index_.ToString().Substring(2, 1);
		string boost_id_count = string.Empty;
		boost = GameSystem.instance.data_system.mission_system.GetKindBoost(kind);
		foreach (BoostData data in boost)
		{
			int target_id = data.target_id;
			boost_id_count = target_id.ToString();
			// A three-digit target_id applies to the whole kind. A five-digit one applies only
			// when its last two digits equal digits four and five of index_: 12304 matches 1230456
			// on "04". Other lengths are ignored.
			switch (boost_id_count.Length)
			{
			case 3:
				boost_list_.Add(data);
				break;
			case 5:
				if (boost_id_count.Substring(3, 2) == index_.ToString().Substring(3, 2))
				{
					boost_list_.Add(data);
				}
				break;
			}
		}
		set_end_ = true;
		yield return null;
	}

	public void OnPush()
	{
		if (!GameSystem.instance.button_system.isButtonState(ButtonState.Normal))
		{
			return;
		}
		int mission_kind = 0;
		// Kind is the third digit of plte_index_, or -1 while it is 0 or less. Only kinds 3, 2 and
		// 0 on an open plate report the index; anything else reports -1 with no sound.
		mission_kind = ((plte_index_ > 0) ? int.Parse(plte_index_.ToString().Substring(2, 1)) : (-1));
		if (mission_kind == 3 && open_)
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
			callBack_tap(plte_index_);
		}
		else if (mission_kind == 2 && open_)
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
			callBack_tap(plte_index_);
		}
		else if (mission_kind == 0 && open_)
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
			callBack_tap(plte_index_);
		}
		else
		{
			callBack_tap(-1);
		}
	}

	/// <summary>
	/// Ends at once when no boost applies. Otherwise it shows each boost type's text for two
	/// seconds and fades. It then moves to the next entry, wrapping to 0 at the end, and reverses
	/// the fade a second later.
	/// </summary>
	private IEnumerator FlashBoost()
	{
		int count = 0;
		string text = string.Empty;
		TextManager manager = GameSystem.instance.text_manager;
		while (!set_end_)
		{
			yield return null;
		}
		// Checked once SetData has finished filling the list.
		if (boost_list_.Count != 0)
		{
			boost_label_.alpha = 1f;
			alpha_animation_.reset();
			while (true)
			{
				if (set_end_)
				{
					break;
				}
				yield return null;
			}
			while (true)
			{
				text = "boost_type_";
				text += boost_list_[count].type;
				boost_label_.text = manager.GetTextData("menu_mission", text).text;
				yield return new WaitForSeconds(2f);
				alpha_animation_.play();
				count++;
				if (boost_list_.Count <= count)
				{
					count = 0;
				}
				yield return new WaitForSeconds(1f);
				alpha_animation_.reverse();
				while (true)
				{
					if (!alpha_animation_.isEnd())
					{
						break;
					}
				}
				yield return null;
			}
		}
		yield return null;
	}
}
