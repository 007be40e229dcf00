/*
 * Popup that lists a gacha's lineup in a scroll view, with a costume section, then a weapon
 * section, each split into rarity bands from highest to lowest with two plates per row. Start, and
 * any later re-enable, opens the popup and runs Opened, which waits for the open animation before
 * building the list. The section builders share the running depth offset_y_, so each one places
 * itself below the one before. Plates start hidden, and Update shows only those near the viewport.
 * The plate callback PushLongPlate opens a costume or weapon detail window, and EndWindow closes
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WebClient.API;
using GachaList;

public class MenuGachaLineupWindow : PopupBase
{
	/// <summary>
	/// Column spacing and row height of the plate grid in local units; grid_y also matches the
	/// scroll distance that triggers a visibility refresh in Update.
	/// </summary>
	const int grid_x = 500;
	const int grid_y = 130;
	/// <summary>
	/// Only rarities 0 through max_rare-1 are listed; an entry whose rare_ is outside that range is
	/// never counted and gets no plate.
	/// </summary>
	const int max_rare = 6;
	PoolSystem pool_;
	bool is_start = false;
	bool push_icon_ = false;
	/// <summary>
	/// Scroll view y at the last visibility refresh.
	/// </summary>
	float old_list_y = 0;
	/// <summary>
	/// Running downward depth of the layout, grown by each header, line, label and row as it is
	/// built; positions use its negative.
	/// </summary>
	int offset_y_ = 0;

	[SerializeField] private MenuPrefabBase		menu_base_;				// メニューベース
	[SerializeField] private UIScrollView		ui_scroll_view_;
	[SerializeField] private UIGrid				grid_;
	[SerializeField]private ScrollList			scroll_list_;		//		simple一覧表示
	public	Transform							prefab_;
	public	Transform							costume_label_prefab_;
	public	Transform							weapon_label_prefab_;
	public	Transform							rarity_label_prefab_;
	public	Transform							bottom_label_prefab_;
	public Transform white_line_prefab_;
	[SerializeField] private Transform			costume_detail_prefab_;
	[SerializeField] private Transform			weapon_detail_prefab_;
	Transform									memoria_detail_tf_;
	/// <summary>
	/// The one open detail window; push_icon_ stays true while it exists, so further plate presses
	/// are ignored.
	/// </summary>
	Transform detail_window_;

	/// <summary>
	/// Every plate spawned by CreateLineupPlate; SetActivePlate walks it to show or hide each plate
	/// by position.
	/// </summary>
	List<MenuGachaLineupPlate>					plate_list_ = new List<MenuGachaLineupPlate>();
	MenuGachaMain								main_;

	public void Start()
	{
		GameObject main_obj = GameObject.Find("MenuGachaMain");
		main_ = main_obj.GetComponent<MenuGachaMain>();

		pool_ = GameSystem.instance.pool_system;

		// スケール調整
		transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);

		Open();

		is_start = true;

		// 表示位置保存
		main_.lineup_window = this.transform;

		StartCoroutine(Opened());
	}

	/// <summary>
	/// While the open animation runs, the grid and scroll view are repositioned every frame; the
	/// list is built only afterwards, and the scroll view is reset once more to fit the new
	/// content.
	/// </summary>
	IEnumerator Opened()
	{
		while(true)
		{
			if(_animation.isEnd())
			{
				break; 
			}

			grid_.Reposition();
			ui_scroll_view_.ResetPosition();

			yield return null;
		}

		SetScrollList();
		InitList();

		ui_scroll_view_.ResetPosition();

		yield return null;
	}

	void SetScrollList()
	{
		scroll_list_.scroll_list_.Clear();
	}

	/// <summary>
	/// Picks the gacha whose lottery_id_ equals the selected lineup id and sorts its shared lineup_
	/// in place by ascending rare_. It then lays out costumes before weapons, which must stay in
	/// that order because both read and grow offset_y_, and ends with a first visibility pass.
	/// </summary>
	void InitList()
	{
		Debug.Log("Lineup InitList");

		// 表示位置修正
		GachaSystem gacha_system = GameSystem.instance.data_system.gacha_system;
		MenuGachaData gacha_data = null;
		foreach(var gacha in gacha_system.gacha_data_list)
		{
			if (gacha_system.select_lineup_id == gacha.lottery_id_)
			{
				gacha_data = gacha;
				break;
			}
		}

		// レア度で並び替え
		gacha_data.lineup_.Sort(
			(MenuGachaLineupData a, MenuGachaLineupData b) => 
			{
				return  a.rare_ - b.rare_;
			}
		);

		offset_y_ = 0;
		Transform list_obj = null;
		PoolSystem pool_system = GameSystem.instance.pool_system;

		InitListCostume(gacha_data);
		InitListWeapon(gacha_data);

		// The bottom label sits 100 units above the final depth, so a depth of 660 puts it at y
		// -560.
		Vector3 pos = new Vector3(0, -offset_y_ + 100);

		list_obj = pool_system.Spawn("Menu", bottom_label_prefab_, Vector3.zero, Quaternion.identity );
		scroll_list_.SetList( list_obj );

		list_obj.localPosition = pos;

		SetActivePlate();

	}

	/// <summary>
	/// Builds the costume section from type_ 2 entries: a header, then for each occupied rarity
	/// from max_rare-1 down, a separator line, a rarity label and rows of two plates. With no
	/// costumes nothing is spawned and offset_y_ is unchanged.
	/// </summary>
	void InitListCostume(MenuGachaData in_gacha_data)
	{
		int costume_type = 2;
		int costume_num = 0;
		int count = 0;
		int total_count = 0;

		Transform list_obj = null;
		PoolSystem pool_system = GameSystem.instance.pool_system;

		// コスチューム数カウント
		foreach(var lineup_data in in_gacha_data.lineup_)
		{
			if (lineup_data.type_ == costume_type)
			{
				costume_num += 1;
			}
		}

		Debug.Log("Costume count " + costume_num);

		// コスチューム配置
		if (costume_num > 0)
		{
			// The header is pinned at y 0, so this section must be built first, while offset_y_ is
			// still 0.
			Vector3 offset = new Vector3(0, 0);

			list_obj = pool_system.Spawn("Menu", costume_label_prefab_, Vector3.zero, Quaternion.identity );
			scroll_list_.SetList( list_obj );

			list_obj.localPosition = offset;

			offset_y_ += 100;

			count = 0;
			total_count = 0;
			// キャラクター配置
			// レア度降順
			// レア度種類数カウント
			int[] rare_count_num = new int[max_rare];
			// rare_count_num[r] ends as the number of costumes with rarity r; it is used only to
			// skip empty bands.
			for (int i = max_rare-1; i >= 0 ; i--)
			{
				foreach(var lineup_data in in_gacha_data.lineup_)
				{
					if (lineup_data.type_ != costume_type)
					{
						continue;
					}

					if (lineup_data.rare_ != i)
					{
						continue;
					}

					rare_count_num[i]++;
				}
			}

			for (int i = max_rare-1; i >= 0 ; i--)
			{
				if (rare_count_num[i] <= 0)
				{
					continue;
				}

				// The separator is left out only for the max_rare-1 band, so a section whose
				// highest band is lower still opens with a line.
				if (i < max_rare-1 )
				{
					offset = new Vector3(-grid_x, -offset_y_ + 10);

					list_obj = pool_system.Spawn("Menu", white_line_prefab_, Vector3.zero, Quaternion.identity );
					scroll_list_.SetList( list_obj );

					list_obj.localPosition = offset;

					offset_y_ += 70;
				}

				offset = new Vector3(-grid_x + 10, -offset_y_ + 50);

				list_obj = pool_system.Spawn("Menu", rarity_label_prefab_, Vector3.zero, Quaternion.identity );
				scroll_list_.SetList( list_obj );

				list_obj.localPosition = offset;


				MenuGachaRarity rarity = list_obj.GetComponent<MenuGachaRarity>();
				rarity.SetRarity(i);

				offset_y_ += 50;

				count = 0;
				foreach(var lineup_data in in_gacha_data.lineup_)
				{
					if (lineup_data.type_ != costume_type)
					{
						continue;
					}

					if (lineup_data.rare_ != i)
					{
						continue;
					}

					// total_count counts rows, rising on each even index, so 3 plates make 2 rows.
					if (count % 2 == 0)
					{
						total_count++;
					}
					// Column comes from count % 2 and row from count / 2 below the current depth;
					// plates stay hidden until SetActivePlate shows them.
					Transform item_plate = CreateLineupPlate(count, offset_y_, costume_type, lineup_data);

					if (item_plate != null)
					{
						item_plate.gameObject.SetActive(false);
					}

					count += 1;

				}
			
				// Example: header (100) plus the rarity 5 label (50) give depth 150; three plates
				// fill rows at y -150 and -280, and the depth becomes 150 + 130 * 2 = 410.
				offset_y_ += grid_y * total_count;
				total_count = 0;
			}
		}

	}

	/// <summary>
	/// Same layout as InitListCostume for type_ 3 entries, except that the header is placed at the
	/// current depth so it follows the costume section.
	/// </summary>
	void InitListWeapon(MenuGachaData in_gacha_data)
	{
		int weapon_type = 3;
		int weapon_num = 0;
		int count = 0;

		int total_count = 0;

		Transform list_obj = null;
		PoolSystem pool_system = GameSystem.instance.pool_system;

		// 武器数カウント
		foreach(var lineup_data in in_gacha_data.lineup_)
		{
			if (lineup_data.type_ == weapon_type)
			{
				weapon_num += 1;
			}
		}

		Debug.Log("Weapon count " + weapon_num);
		
		// 武器配置
		if (weapon_num > 0)
		{

			Vector3 offset = new Vector3(0, (float)-offset_y_);

			list_obj = pool_system.Spawn("Menu", weapon_label_prefab_, Vector3.zero, Quaternion.identity );
			scroll_list_.SetList( list_obj );

			list_obj.localPosition = offset;

			offset_y_ += 100;

			weapon_num = 0;
			count = 0;
			total_count = 0;
			// キャラクター配置
			// レア度降順
			// レア度種類数カウント
			int[] rare_count_num = new int[max_rare];
			for (int i = max_rare-1; i >= 0 ; i--)
			{
				foreach(var lineup_data in in_gacha_data.lineup_)
				{
					if (lineup_data.type_ != weapon_type)
					{
						continue;
					}

					if (lineup_data.rare_ != i)
					{
						continue;
					}

					rare_count_num[i]++;
				}
			}
			
			for (int i = max_rare-1; i >= 0 ; i--)
			{
				if (rare_count_num[i] <= 0)
				{
					continue;
				}
				
				if (i < max_rare-1 )
				{
					offset = new Vector3(-grid_x, -offset_y_ + 10);
					
					list_obj = pool_system.Spawn("Menu", white_line_prefab_, Vector3.zero, Quaternion.identity );
					scroll_list_.SetList( list_obj );
					
					list_obj.localPosition = offset;
					
					offset_y_ += 70;
				}
				
				offset = new Vector3(-grid_x + 10, -offset_y_ + 50);
				
				list_obj = pool_system.Spawn("Menu", rarity_label_prefab_, Vector3.zero, Quaternion.identity );
				scroll_list_.SetList( list_obj );
				
				list_obj.localPosition = offset;
				
				
				MenuGachaRarity rarity = list_obj.GetComponent<MenuGachaRarity>();
				rarity.SetRarity(i);
				
				offset_y_ += 50;

				count = 0;
				foreach(var lineup_data in in_gacha_data.lineup_)
				{
					if (lineup_data.type_ != weapon_type)
					{
						continue;
					}

					if (lineup_data.rare_ != i)
					{
						continue;
					}

					if (count % 2 == 0)
					{
						total_count++;
					}
					Transform item_plate = CreateLineupPlate(count, offset_y_, weapon_type, lineup_data);

					if (item_plate != null)
					{
						item_plate.gameObject.SetActive(false);
					}

					count += 1;

				}
				
				offset_y_ += grid_y * total_count;
				total_count = 0;
			}
		}
	}

	void Reset()
	{
		scroll_list_.DestroyAll("Menu");
	}

	/// <summary>
	/// Spawns a plate at x -250 or 250 (count % 2) and y -in_pos_y - 130 * (count / 2), wires it to
	/// PushLongPlate, and registers it with the scroll list and plate_list_. It returns null
	/// without spawning when type_ differs from in_type. Example: count 3 at depth 150 lands at
	/// (250, -280).
	/// </summary>
	Transform CreateLineupPlate(int in_count, int in_pos_y, int in_type ,MenuGachaLineupData in_lineup_data )
	{
		Vector3 offset = Vector3.zero;
		Transform plate_tf = null;
		PoolSystem pool_ = null;
		pool_ = GameSystem.instance.pool_system;

		if (in_lineup_data.type_ != in_type)
		{
			return plate_tf;
		}

		offset = new Vector3(-250 + grid_x * (in_count % 2) , -in_pos_y - grid_y * (in_count / 2) );

		plate_tf = pool_.Spawn("Menu", prefab_, offset, Quaternion.identity );

		MenuGachaLineupPlate plate = plate_tf.GetComponent<MenuGachaLineupPlate>();
		plate.SetPlate(in_lineup_data, PushLongPlate);
		scroll_list_.SetList( plate_tf );

		plate_list_.Add(plate);

		plate_tf.localPosition = offset;

		return plate_tf;
	}
	
	/// <summary>
	/// OnEnable runs before Start sets is_start, so only later re-enables replay the open sound,
	/// clear the old list and rebuild it.
	/// </summary>
	void OnEnable()
	{
		if (is_start)
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0006", false);
			Open();
			// plate_list_ is cleared here along with the pooled list objects.
			Reset();
			plate_list_.Clear();
			StartCoroutine(Opened());
		}
	}

	protected override void OnBackKey()
	{
		PushBackButton();
	}

	/// <summary>
	/// Visibility is refreshed only when the scroll view has moved at least a row height (130) in
	/// either direction since the last refresh, not every frame.
	/// </summary>
	void Update()
	{
		float diff_y = old_list_y - ui_scroll_view_.transform.localPosition.y;

		if(diff_y <= -130.0f || 130.0f <= diff_y)
		{
			old_list_y = ui_scroll_view_.transform.localPosition.y;
			SetActivePlate();
		}
	}

	/// <summary>
	/// A plate is activated and its icon set when its y plus the scroll view's y is between -400
	/// and 300; every other plate is deactivated. Example: a plate at -530 with the scroll view at
	/// y 200 gives -330, so it is shown.
	/// </summary>
	void SetActivePlate()
	{
		foreach(var plate in plate_list_)
		{
			Vector3 pos = plate.transform.localPosition;

			float plate_y = pos.y + ui_scroll_view_.transform.localPosition.y;

			if( -400 <= plate_y && plate_y <= 300 )
			{
				plate.gameObject.SetActive(true);
				plate.SetIcon();
			}
			else
			{
				plate.gameObject.SetActive(false);
			}
		}
	}

	void OnMove()
	{
		Debug.Log("OnMove ");
	}

	/// <summary>
	/// Plays the back sound and closes; the close callback sets pickup_move on the gacha system and
	/// moves the menu state to Back.
	/// </summary>
	public void PushBackButton()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0003", false);
		Close( new WindowCallBack(BackButtonCallBack) );
	}

	void BackButtonCallBack()
	{
		GameSystem.instance.data_system.gacha_system.pickup_move = true;
		menu_base_.NextState("Back");
	}


	private void PushLongPlate(int in_item_id)
	{
		if(push_icon_)
		{
			// 2重起動抑制
			return;
		}

		// The kind is the id's leading digits: 30001234 / 10000000 gives 3. Kinds 2 and 3 build a
		// rarity 6, max-level UserEquipParam for the preview; any other kind only logs a warning.
		int item_type = in_item_id / 10000000;

		switch(item_type)
		{
		case 2:
		case 3:
			UserEquipParam equip_data = new UserEquipParam();
			equip_data.id = in_item_id;
			equip_data.rare = 6;
			equip_data.level = equip_data.GetLevelMax();

			// When kind_ is Other no window opens and push_icon_ stays false, so later presses
			// still respond.
			if(equip_data.kind_ != MemoriaKind.Other)
			{
				if (item_type ==2){
					detail_window_ = GameSystem.instance.pool_system.Spawn("Menu", costume_detail_prefab_, 
					                                                       Vector3.zero, Quaternion.identity, 
					                                                       GameObject.Find("UICenter").transform);
				}else if (item_type ==3){
					detail_window_ = GameSystem.instance.pool_system.Spawn("Menu", weapon_detail_prefab_, 
					                                                       Vector3.zero, Quaternion.identity, 
					                                                       GameObject.Find("UICenter").transform);

				}

				detail_window_.localPosition = Vector3.zero;
				detail_window_.localScale = Vector3.one;
				
				if(item_type == 2 ){
					// The callback is set and Start is called before SetWindowData in both
					// branches.
					CostumeWindowManager window = detail_window_.GetComponent<CostumeWindowManager>();
					window.SetCallBack(EndWindow);
					window.Start();
					window.SetWindowData(equip_data);
				}else if (item_type == 3){
					WeaponWindowManager window = detail_window_.GetComponent<WeaponWindowManager>();
					window.SetCallBack(EndWindow);
					window.Start();
					window.SetWindowData(equip_data);
				}
				push_icon_ = true;
			}


			break;

		default:
			Debug.LogWarning("MenuGachaResult InvalidItemType " + in_item_id);
			break;
		}
	}
	
	/// <summary>
	/// Callback from the detail window: clears the press guard so PushLongPlate works again, and
	/// returns the window to the Menu pool.
	/// </summary>
	public void EndWindow()
	{
		push_icon_ = false;
		GameSystem.instance.pool_system.Despawn("Menu", detail_window_, 0 );
		detail_window_ = null;
	}
	
	private void CloseDetailWindow()
	{
		Debug.Log("CloseDetailWindow");
		if (memoria_detail_tf_ != null)
		{
			pool_.Despawn("Menu", memoria_detail_tf_, 0 );
			memoria_detail_tf_ = null;
		}
	}
}
