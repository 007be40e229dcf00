/*
 * Shows one save slot: a no-data or has-data group, a load button greyed and unclickable when the
 * slot is empty, up to four character thumbnails, the save time and an edit marker. SetPlateParam
 * binds the plate to a slot index and refreshes it. Its save and load buttons call the manager's
 * callbacks with that index minus one.
 */
using Common.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuViewDressUpDataPlate : MonoBehaviour
{
	//親から押された時の処理
	public Action<int> save_button_event_;
	public Action<int> load_button_event_;

	[SerializeField]
	private BoxCollider load_button_collider;

	[SerializeField]
	public GameObject no_data_group_;//データが前無い時

	[SerializeField]
	public GameObject have_data_group_;//データがある時

	[SerializeField]
	private UISprite load_button_sprite_;//ロードボタンスプライト

	[SerializeField]
	private ExternalizedUILabel slot_num_text_;//番号

	[SerializeField]
	private ExternalizedUILabel date_text_;//日付

	[SerializeField]
	private Transform spawn_chara_icon_;//生成用キャラアイコン

	[SerializeField]
	private Transform chara_icon_parent_;//生成用キャラアイコンの親

	[SerializeField]
	private GameObject edit_icon_;//编辑中的表示

	private int index_;
	private bool is_editing_;

	private List<MenuCommonIcon> icon_list_ = new List<MenuCommonIcon>();

	public void SetPlateParam(MenuViewDressUpDataPlate data, int index)
	{
		Debug.Log(index.ToString());
		if (GameSystem.instance.data_system.user_param.view_mode_avatar_save_data[index].save_data.Count == 0)
		{
			no_data_group_.SetActive(true);
			have_data_group_.SetActive(false);
			load_button_sprite_.color = Color.gray;//ボタンの色を変える
			load_button_collider.enabled = false;//データなし
			load_button_sprite_.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		}
		else
		{
			no_data_group_.SetActive(false);
			have_data_group_.SetActive(true);

			load_button_sprite_.color = Color.white;//ボタンの色を変える
			load_button_collider.enabled = true;//データあり
		}

		// Edit state comes from the given plate, which may be this one.
		is_editing_ = data.is_editing_;
		SetEditActive(is_editing_);
		index_ = index;
		// Index 3 shows "03", while 12 shows "012".
		slot_num_text_.text = "0" + index.ToString();

		// The four thumbnail slots are created once per plate and reused whenever it is rebound.
		if (icon_list_.Count <= 0)
		{
			//データが存在していないとき
			for(int i = 0; i < 4; ++i)
			{
				SpawnCharaIcon(i);
			}
		}

		UpdateCharaIcon();
	}

	public void SpawnCharaIcon(int index)
	{
		Transform t = GameSystem.instance.pool_system.Spawn(PoolCategory.Menu.ToString(),
			spawn_chara_icon_,
			Vector3.zero,
			Quaternion.identity,
			chara_icon_parent_.transform);

		// Thumbnails sit 156 units apart, so slot 3 is at x 468.
		int interval = 156;
		t.localPosition = new Vector3(interval*index,0.0f,0.0f);
		t.localScale = Vector3.one;
		t.name = spawn_chara_icon_.name + index.ToString();

		icon_list_.Add(t.GetComponent<MenuCommonIcon>());
	}

	public void UpdateCharaIcon()
	{
		// Reads the slot through the index property, so the plate must be bound by SetPlateParam
		// first.
		var load_list = GameSystem.instance.data_system.user_param.view_mode_avatar_save_data[index].save_data;

		// アイコンリストにセットする
		for (int i = 0; i < load_list.Count; i++)
		{
			icon_list_[i].SetIcon(load_list[i].save_data.character_id,false);
		}

		//無効なら非表示
		for( int i = 0 ; i < 4 ; i++)
		{
			// Shows the first load_list.Count of the four thumbnails and hides the rest.
			var icon = icon_list_[i].gameObject;
			if(load_list.Count > i)
			{
				icon.SetActive(true);
			}
			else
			{
				icon.SetActive(false);
			}
		}
	}

	public void UpdateTimeStamp(System.DateTime time)
	{
		// Fields are not zero-padded, so five minutes past the hour shows as ":5".
		date_text_.text = time.Year.ToString() + "/" +
			time.Month.ToString() + "/" +
			time.Day.ToString() + " " +
			time.Hour.ToString() + ":" +
			time.Minute.ToString();
	}

	public void PushSaveButton()
	{
		//親から押された時の処理
		save_button_event_(index_ - 1);
	}

	public void PushLoadButton()
	{
		//親から押された時の処理
		load_button_event_(index_ - 1);
	}

	public void SetEditActive(bool active)
	{
		is_editing_ = active;
		edit_icon_.SetActive(active);
	}

	public int index
	{
		get
		{
			return index_;
		}
		set
		{	
			index_ = value;
		}
	}

	public bool is_editing
	{
		get
		{
			return is_editing_;
		}
		set
		{
			is_editing_ = value;
		}
	}
}
