/*
 * Builds a popup listing enemies and their drops for a mission, area or floor, from pooled prefabs
 * placed under one grid. Each SetData overload appends rows to list_: a zero-scaled dummy, a
 * header line, one DropItemData plate per enemy, and another dummy when the plate count is odd.
 * Taps on plate icons go to two info popups that Start spawns through CreateInfo, so Start must
 * run before any tap. OnDisable detaches every row, so each opening starts empty, and closing
 * invokes callBack_button with this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

public class MissionDropWindow : PopupBase
{
	/// <summary>
	/// Invoked by EndClose with this popup's GameObject once closing finishes; it is called without
	/// a null check, so it must be set before the window closes.
	/// </summary>
	public Action<GameObject> callBack_button = null;

	[SerializeField]
	private Transform window_base_;

	[SerializeField]
	private Transform drop_item_line_;

	[SerializeField]
	private Transform drop_dummy_line_;

	[SerializeField]
	private GameObject drop_item_prefab_;

	[SerializeField]
	private Transform list_parent_;

	[SerializeField]
	private UIScrollView scroll_view_;

	[SerializeField]
	private UIGrid grid_;

	[SerializeField]
	private int window_width_;

	[SerializeField]
	private int window_height_;

	[SerializeField]
	private float window_height_position_;

	[SerializeField]
	private Transform out_prefab_parent;

	[SerializeField]
	private GameObject not_open_object_;

	[SerializeField]
	private ExternalizedUILabel title_label_;

	[SerializeField]
	private Transform item_information_popup_prefab_;

	[SerializeField]
	private Transform enemy_information_popup_prefab_;

	private Transform item_information_popup_;

	private Transform enemy_information_popup_;

	/// <summary>
	/// ResetPosition reads this list: if it is empty, not_open_object_ stays visible.
	/// </summary>
	private List<DictionaryEnemyInfo> enemy_list_ = new List<DictionaryEnemyInfo>();

	/// <summary>
	/// Every transform spawned into the grid, in display order, so that OnDisable can hide and
	/// detach them.
	/// </summary>
	private List<Transform> list_ = new List<Transform>();

	private DictionarySectionData mission_info_ = new DictionarySectionData();

	private void OnEnable()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0006");
	}

	private void OnDisable()
	{
		// Rows are not despawned to the pool here. They are hidden, moved under out_prefab_parent
		// and then dropped from list_.
		foreach (Transform item in list_)
		{
			item.gameObject.SetActive(value: false);
			item.SetParent(out_prefab_parent);
		}
		list_.Clear();
	}

	public void WindowClose()
	{
		Close(EndClose);
	}

	protected override void OnBackKey()
	{
		base.OnBackKey();
		WindowClose();
	}

	private void EndClose()
	{
		callBack_button(base.gameObject);
	}

	/// <summary>
	/// Spawns the window frame as a child, 15 units left of centre and at window_height_position_
	/// vertically. It is sized from the serialized width and height before the info popups are
	/// created.
	/// </summary>
	private void Start()
	{
		PoolSystem pool_system = GameSystem.instance.pool_system;
		Transform transform = null;
		MenuWindowBase menuWindowBase = null;
		transform = pool_system.Spawn("Menu", window_base_, Vector3.zero, Quaternion.identity);
		transform.parent = base.transform;
		transform.localPosition = new Vector3(-15f, window_height_position_, 0f);
		transform.localScale = Vector3.one;
		menuWindowBase = transform.GetComponent<MenuWindowBase>();
		menuWindowBase.SetSize(window_width_, window_height_);
		CreateInfo();
	}

	/// <summary>
	/// Decides not_open_object_ only from enemy_list_, so it overrides what the caller set before.
	/// The scroll view is reset every frame until the inherited is_open flag turns true, then the
	/// grid and scroll view are laid out once more.
	/// </summary>
	private IEnumerator ResetPosition()
	{
		ChangeFadeCollider(is_open: true);
		not_open_object_.SetActive(value: true);
		if (enemy_list_.Count > 0)
		{
			not_open_object_.SetActive(value: false);
		}
		grid_.Reposition();
		while (true)
		{
			scroll_view_.ResetPosition();
			if (is_open)
			{
				break;
			}
			yield return null;
		}
		grid_.Reposition();
		scroll_view_.ResetPosition();
	}

	public void SetData(DictionarySectionData data, bool need_drop_item)
	{
		PoolSystem pool_system = GameSystem.instance.pool_system;
		DropItemLine dropItemLine = null;
		Transform transform = null;
		if (data.enemy_list.Count != 0)
		{
			not_open_object_.SetActive(value: false);
		}
		else
		{
			not_open_object_.SetActive(value: true);
		}
		// Each section starts with a dummy row spawned at scale zero, so it is not seen, followed
		// by the visible header line that carries the name.
		transform = pool_system.Spawn("Menu", drop_dummy_line_, Vector3.zero, Quaternion.identity);
		transform.parent = list_parent_;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.zero;
		list_.Add(transform);
		transform = pool_system.Spawn("Menu", drop_item_line_, Vector3.zero, Quaternion.identity);
		transform.parent = list_parent_;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		dropItemLine = transform.GetComponent<DropItemLine>();
		dropItemLine.SetText(data.name);
		list_.Add(transform);
		SetEnemyPlate(data.enemy_list, need_drop_item);
		grid_.Reposition();
		scroll_view_.ResetPosition();
	}

	/// <summary>
	/// Multi-section form: sets the title and then builds rows from a coroutine, one section after
	/// another.
	/// </summary>
	public void SetData(List<DictionarySectionData> info_list)
	{
		title_label_.text = "ドロップ詳細";
		StartCoroutine(WaitEndSetData(info_list));
	}

	/// <summary>
	/// Collects all sections' enemies into enemy_list_ first, so ResetPosition sees the combined
	/// count. Each section then adds its own dummy, header and plates in list order.
	/// </summary>
	private IEnumerator WaitEndSetData(List<DictionarySectionData> info_list)
	{
		enemy_list_.Clear();
		foreach (DictionarySectionData info in info_list)
		{
			foreach (DictionaryEnemyInfo dictionaryEnemyInfo in info.enemy_list)
			{
				DictionaryEnemyInfo enemy = dictionaryEnemyInfo;
				enemy_list_.Add(enemy);
			}
			SetConnect(info);
		}
		Open();
		StartCoroutine(ResetPosition());
		yield return null;
	}

	/// <summary>
	/// Same row sequence as the first SetData, but not_open_object_ is left alone and SetEnemyPlate
	/// always gets its default need_drop_item of true.
	/// </summary>
	private void SetConnect(DictionarySectionData info)
	{
		PoolSystem pool_system = GameSystem.instance.pool_system;
		DropItemLine dropItemLine = null;
		Transform transform = null;
		transform = pool_system.Spawn("Menu", drop_dummy_line_, Vector3.zero, Quaternion.identity);
		transform.parent = list_parent_;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.zero;
		list_.Add(transform);
		transform = pool_system.Spawn("Menu", drop_item_line_, Vector3.zero, Quaternion.identity);
		transform.parent = list_parent_;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		dropItemLine = transform.GetComponent<DropItemLine>();
		dropItemLine.SetText(info.name);
		list_.Add(transform);
		SetEnemyPlate(info.enemy_list);
		grid_.Reposition();
		scroll_view_.ResetPosition();
	}

	/// <summary>
	/// The kind is the third decimal digit of mission_id, so 1230001 gives 3, and ids shorter than
	/// three digits make Substring throw. Kind 3 lists the selected speedrun area, kinds 2 and 4
	/// load their own section data, and every other kind uses the dictionary section data.
	/// </summary>
	public void SetData(int mission_id, bool need_drop_item = true)
	{
		title_label_.text = "ドロップ詳細";
		int mission_kind = int.Parse(mission_id.ToString().Substring(2, 1));
		DataSystem data_system = GameSystem.instance.data_system;
		mission_info_ = null;
		if (mission_kind == 3)
		{
			// Leaves mission_info_ null and builds rows from the area at select_area_data, with
			// drops turned off whatever the argument says.
			SetAllEnemyPlate(data_system.speedrun_system.area_data_list[data_system.speedrun_system.select_area_data].enemy_list, data_system.speedrun_system.area_data_list[data_system.speedrun_system.select_area_data].name, need_drop_item: false);
		}
		else if (mission_kind == 2)
		{
			mission_info_ = GameSystem.instance.data_system.mission_system.GetEventSectionDataDictionary(mission_id);
			// enemy_list_ now refers to the same list object as the section's enemy_list, not a
			// copy.
			enemy_list_ = mission_info_.enemy_list;
			SetData(mission_info_, need_drop_item);
		}
		else if (mission_kind == 4)
		{
			mission_info_ = GameSystem.instance.data_system.mission_system.GetAdventSectionDataDictionary(mission_id);
			enemy_list_ = mission_info_.enemy_list;
			SetData(mission_info_, need_drop_item);
		}
		else
		{
			mission_info_ = GameSystem.instance.data_system.dictionary_data_system.GetSectionDataDictionary(mission_id);
			enemy_list_ = mission_info_.enemy_list;
			SetData(mission_info_, need_drop_item);
		}
	}

	/// <summary>
	/// Floor view: sets the title and builds one section headed by floor_number from a coroutine.
	/// </summary>
	public void SetData(List<EnemySetListData> data, int floor_number, bool need_drop_item = false)
	{
		title_label_.text = "エリア詳細";
		StartCoroutine(WaitConnect(data, floor_number, need_drop_item));
	}

	/// <summary>
	/// Flattens every set_list entry into a DictionaryEnemyInfo that carries only enemy_id and
	/// is_boss, so its plates get no drop list. After a 0.1 second wait the grid and scroll view
	/// are laid out again.
	/// </summary>
	private IEnumerator WaitConnect(List<EnemySetListData> data, int floor_number, bool need_drop_item)
	{
		PoolSystem system_ = GameSystem.instance.pool_system;
		DropItemLine line_ = null;
		Transform trans = null;
		List<DictionaryEnemyInfo> info_list = new List<DictionaryEnemyInfo>();
		DictionaryEnemyInfo info = new DictionaryEnemyInfo();
		foreach (EnemySetListData enemy in data)
		{
			foreach (EnemyIdData id in enemy.set_list)
			{
				info = new DictionaryEnemyInfo();
				info.enemy_id = id.enemy_id;
				info.is_boss = id.is_boss;
				info_list.Add(info);
			}
		}
		trans = system_.Spawn("Menu", drop_dummy_line_, Vector3.zero, Quaternion.identity);
		trans.parent = list_parent_;
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.zero;
		list_.Add(trans);
		trans = system_.Spawn("Menu", drop_item_line_, Vector3.zero, Quaternion.identity);
		trans.parent = list_parent_;
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		line_ = trans.GetComponent<DropItemLine>();
		line_.SetText(floor_number);
		list_.Add(trans);
		SetEnemyPlate(info_list, need_drop_item);
		if (info_list.Count != 0)
		{
			not_open_object_.SetActive(value: false);
		}
		else
		{
			not_open_object_.SetActive(value: true);
		}
		yield return new WaitForSeconds(0.1f);
		grid_.Reposition();
		scroll_view_.ResetPosition();
	}

	/// <summary>
	/// Places at most one boss plate first, from the first entry whose is_boss is 1. Entries with
	/// is_boss 0 follow until five plates exist, so four come after a boss and five when there is
	/// none. Entries with any other is_boss value are skipped. An odd total gets a zero-scale dummy
	/// appended: a boss plus four others makes five plates and one dummy. Each call also opens the
	/// popup and starts ResetPosition.
	/// </summary>
	private void SetEnemyPlate(List<DictionaryEnemyInfo> info_list, bool need_drop_item = true)
	{
		PoolSystem pool_system = GameSystem.instance.pool_system;
		DropItemData dropItemData = null;
		Transform transform = null;
		int num = 0;
		foreach (DictionaryEnemyInfo info in info_list)
		{
			if (info.is_boss == 1)
			{
				transform = pool_system.Spawn("Menu", drop_item_prefab_.transform, Vector3.zero, Quaternion.identity);
				transform.transform.parent = list_parent_;
				list_.Add(transform);
				transform.localPosition = Vector3.zero;
				transform.localScale = Vector3.one;
				dropItemData = transform.GetComponent<DropItemData>();
				dropItemData.SetData(info, need_drop_item);
				dropItemData.push_item_icon = OpenItemInformation;
				dropItemData.push_enemy_icon = OpenEnemyInformation;
				num++;
				break;
			}
		}
		foreach (DictionaryEnemyInfo info2 in info_list)
		{
			if (info2.is_boss != 0)
			{
				continue;
			}
			transform = pool_system.Spawn("Menu", drop_item_prefab_.transform, Vector3.zero, Quaternion.identity);
			transform.parent = list_parent_;
			list_.Add(transform);
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			dropItemData = transform.GetComponent<DropItemData>();
			dropItemData.SetData(info2, need_drop_item);
			dropItemData.push_item_icon = OpenItemInformation;
			dropItemData.push_enemy_icon = OpenEnemyInformation;
			num++;
			if (num >= 5)
			{
				break;
			}
		}
		if (num % 2 == 1)
		{
			transform = pool_system.Spawn("Menu", drop_dummy_line_, Vector3.zero, Quaternion.identity);
			transform.parent = list_parent_;
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.zero;
			list_.Add(transform);
		}
		Open();
		StartCoroutine(ResetPosition());
	}

	/// <summary>
	/// Unlike SetEnemyPlate, lists every enemy in input order, with no boss-first order and no
	/// five-plate cap. Each converted entry also copies drop_item_list, and enemy_list_ is rebuilt
	/// before not_open_object_ is set from its count.
	/// </summary>
	public void SetAllEnemyPlate(List<EnemyInfo> info_list, string area_name, bool need_drop_item = false)
	{
		title_label_.text = "エリア詳細";
		PoolSystem pool_system = GameSystem.instance.pool_system;
		DropItemData dropItemData = null;
		Transform transform = null;
		DropItemLine dropItemLine = null;
		int num = 0;
		DictionaryEnemyInfo dictionaryEnemyInfo = new DictionaryEnemyInfo();
		enemy_list_.Clear();
		foreach (EnemyInfo info in info_list)
		{
			dictionaryEnemyInfo = new DictionaryEnemyInfo();
			dictionaryEnemyInfo.enemy_id = info.enemy_id;
			dictionaryEnemyInfo.is_boss = info.is_boss;
			dictionaryEnemyInfo.drop_item_list = info.drop_item_list;
			enemy_list_.Add(dictionaryEnemyInfo);
		}
		if (enemy_list_.Count != 0)
		{
			not_open_object_.SetActive(value: false);
		}
		else
		{
			not_open_object_.SetActive(value: true);
		}
		transform = pool_system.Spawn("Menu", drop_dummy_line_, Vector3.zero, Quaternion.identity);
		transform.parent = list_parent_;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.zero;
		list_.Add(transform);
		transform = pool_system.Spawn("Menu", drop_item_line_, Vector3.zero, Quaternion.identity);
		transform.parent = list_parent_;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		dropItemLine = transform.GetComponent<DropItemLine>();
		dropItemLine.SetText(area_name);
		list_.Add(transform);
		foreach (DictionaryEnemyInfo info2 in enemy_list_)
		{
			transform = pool_system.Spawn("Menu", drop_item_prefab_.transform, Vector3.zero, Quaternion.identity);
			transform.parent = list_parent_;
			list_.Add(transform);
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			dropItemData = transform.GetComponent<DropItemData>();
			dropItemData.SetData(info2, need_drop_item);
			dropItemData.push_item_icon = OpenItemInformation;
			dropItemData.push_enemy_icon = OpenEnemyInformation;
			num++;
		}
		if (num % 2 == 1)
		{
			transform = pool_system.Spawn("Menu", drop_dummy_line_, Vector3.zero, Quaternion.identity);
			transform.parent = list_parent_;
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.zero;
			list_.Add(transform);
		}
		Open();
		StartCoroutine(ResetPosition());
	}

	/// <summary>
	/// Spawns each info popup only while its field is null, as a child of this window at its
	/// origin, and reuses it on later calls.
	/// </summary>
	private void CreateInfo()
	{
		if (item_information_popup_ == null)
		{
			item_information_popup_ = GameSystem.instance.pool_system.Spawn("Menu", item_information_popup_prefab_, Vector3.zero, Quaternion.identity, base.transform);
			item_information_popup_.localPosition = Vector3.zero;
			item_information_popup_.localScale = Vector3.one;
		}
		if (enemy_information_popup_ == null)
		{
			enemy_information_popup_ = GameSystem.instance.pool_system.Spawn("Menu", enemy_information_popup_prefab_, Vector3.zero, Quaternion.identity, base.transform);
			enemy_information_popup_.localPosition = Vector3.zero;
			enemy_information_popup_.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Relies on CreateInfo having run from Start; otherwise item_information_popup_ is null.
	/// </summary>
	public void OpenItemInformation(int item_master_id)
	{
		ItemInformationPopup component = item_information_popup_.GetComponent<ItemInformationPopup>();
		component.Start();
		component.Open(item_master_id);
	}

	/// <summary>
	/// Only enemy_id is passed on from enemy_data, together with the level the plate reports.
	/// </summary>
	public void OpenEnemyInformation(DictionaryEnemyInfo enemy_data, int level)
	{
		CharacterWindowManager component = enemy_information_popup_.GetComponent<CharacterWindowManager>();
		component.SetWindowData(enemy_data.enemy_id, level);
	}
}
