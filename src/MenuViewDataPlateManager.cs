/*
 * Builds one plate per saved slot in view_mode_avatar_save_data inside an EndlessScroll and runs
 * saving and loading through confirmation popups. A plate's buttons report its index minus one,
 * and the OK callbacks here add one back, so SaveViewChara and LoadViewChara receive the plate's
 * own slot index. Saving stores each active character's grid position and avatar data in the slot
 * and persists it; loading clears the stage and rebuilds it from the slot. editing_index_ names
 * the plate showing the edit marker, -1 before any save or load.
 */
using Common.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuViewDataPlateManager : MonoBehaviour
{
	private PopupSystem popup;

	[SerializeField]
	private Transform spawn_prefab_;

	[SerializeField]
	EndlessScroll plate_root_;

    CharacterViewMain main_;

	private int editing_index_ = -1;

    private List<MenuViewDressUpDataPlate> data_plate_list_ = new List<MenuViewDressUpDataPlate>();

	void Start()
	{
        main_ = GameObject.Find("CharacterViewMain").GetComponent<CharacterViewMain>();
		popup = GameSystem.instance.popup_system;

	}

    /// <summary>awakeで実行
    /// プレートの作成
    /// </summary>
    void Awake() 
    {
        // Awake runs before Start, so the plates exist before main_ and popup are looked up; those
        // are used only later from button callbacks.
        SetPlateList();
    }

	public void SetPlateList()
	{
		plate_root_.onInitializeItem = OnInitializeItem;
		plate_root_.minIndex = 0;

		//保存ボタンの数
		plate_root_.maxIndex = GameSystem.instance.data_system.user_param.view_mode_avatar_save_data.Count - 1;
		plate_root_.SortFromMinIndex();

		//SpawnPlateで生成したプレートリストの値を初期化
		SpawnPlate();

		plate_root_.mScroll.ResetPosition();

		data_plate_list_.Sort((MenuViewDressUpDataPlate a, MenuViewDressUpDataPlate b) => { return a.index - b.index; });
    }

	private void OnInitializeItem(GameObject game_object, int warp_index, int real_index)
	{
		// Deactivating then reactivating makes Unity call OnDisable and OnEnable on the reused
		// scroll item before it is refilled.
		game_object.SetActive(false);

		game_object.SetActive(true);

		MenuViewDressUpDataPlate plate = game_object.GetComponent<MenuViewDressUpDataPlate>();


		// The plate from data_plate_list_ at real_index supplies the edit-marker state copied onto
		// this item.
		plate.SetPlateParam(data_plate_list_[real_index], real_index);
	}

	///<summary>call once
	/// 保存データプレートを生成 
	///</summary>
	private void SpawnPlate()
	{
		//保存ボタンの数
		var save_data_count = GameSystem.instance.data_system.user_param.view_mode_avatar_save_data.Count;

		for (int i = 0; i < save_data_count; i++)
		{
			Transform plate = GameSystem.instance.pool_system.Spawn(PoolCategory.Menu.ToString(),
				spawn_prefab_, Vector3.zero, Quaternion.identity, plate_root_.transform);

			plate.localPosition = Vector3.zero;
			plate.localScale = Vector3.one;

			MenuViewDressUpDataPlate data_plate = plate.GetComponent<MenuViewDressUpDataPlate>();
			data_plate.save_button_event_ = SaveButtonEvent;
			data_plate.load_button_event_ = LoadButtonEvent;

			data_plate_list_.Add(data_plate);

			// Passes the plate itself, so its edit state is copied from its own current value.
			data_plate.SetPlateParam(data_plate, i);
		}
	}

	private void SaveButtonEvent(int index)
	{
		PopupParam param = new PopupParam();
		param.popup_mode_ = PopupMode.Select;
		param.header_fixed_text_ = "保存";
		param.popup_fixed_text_ = "設定内容を保存します。よろしいですか？";
		param.no_call_back_ = () =>
		{
			popup.Close();
		};
		param.ok_call_back_ = () =>
		{
			// Undoes the minus one applied by the plate's PushSaveButton.
			OKButtonEvent(index + 1);
		};

		OpenWindow(param);
	}

	private void CancelButtonEvent()
	{
		PopupParam param = new PopupParam();
		param.popup_mode_ = PopupMode.Select;
		param.header_fixed_text_ = "未保存";
		param.popup_fixed_text_ = "設定したデータは保存されていません。よろしいですか？";
		param.no_call_back_ = () =>
		{
			// Goes back to the save prompt for the editing slot; since that prompt adds one,
			// confirming it saves to editing_index_ + 1.
			SaveButtonEvent(editing_index_);
		};
		param.ok_call_back_ = () =>
		{
			popup.Close();
		};

		OpenWindow(param);
	}

	private void OKButtonEvent(int index)
	{
		PopupParam param = new PopupParam();
		param.popup_mode_ = PopupMode.Normal;
		param.header_fixed_text_ = "保存完了";
		param.popup_fixed_text_ = "セーブリストに保存されました。";
		param.ok_call_back_ = () =>
		{
			popup.Close();
		};

		OpenWindow(param);

		// Save first, then timestamp: UpdateTimeStamp reads the save_time_ that SaveCurrentTime
		// writes just before it.
		SaveViewChara(index);

		SaveCurrentTime(index);
		UpdateTimeStamp(index);

		UpdatePlate(index);
	}

	/// <summary>
	/// 保存処理
	/// </summary>
	private void SaveViewChara(int index)
	{
		//セーブデータの削除
		GameSystem.instance.data_system.user_param.view_mode_avatar_save_data[index].save_data.Clear();

		//キャラリストから抜き出す
		foreach(ViewModeCostumeManager manager in main_.change_character_.GetList())
		{
			// Only active managers are written; the slot was emptied above, so the saved list
			// mirrors the current stage.
			var chara_id = manager.character_id;

			if(manager.active == false)
			{
				continue;
			}

			//キャラの場所情報を取得
			int[] position = main_.arrangement_service_.GetCharacterPosition(chara_id);

			//保存データ用のパラメータを作成
			AvatarSaveData avatar_save_data = new AvatarSaveData();
			avatar_save_data.x = position[0];
			avatar_save_data.y = position[1];
			avatar_save_data.save_data = GameSystem.instance.data_system.user_param.get_view_mode_avatar_data(chara_id);

			GameSystem.instance.data_system.user_param.view_mode_avatar_save_data[index].save_data.Add(avatar_save_data);
		}

		//セーブ実行
		GameSystem.instance.data_system.SaveParam();

		// Refreshes the visible scroll items so the plates reflect the new save.
		plate_root_.ForceUpdateItem();
	}

	/// <summary>
	/// 時間更新
	/// </summary>
	/// <param name="index"></param>
	private void SaveCurrentTime(int index)
	{
		// Stored as the integer that UpdateTimeStamp later turns back into a DateTime with
		// Utility.fromUnixTime.
		GameSystem.instance.data_system.user_param.view_mode_avatar_save_data[index].save_time_ = Utility.FromDateTime(System.DateTime.UtcNow);
	}

	/// <summary>
	/// ロード
	/// </summary>
	private void LoadButtonEvent(int index)
	{

		PopupParam param = new PopupParam();
		param.popup_mode_ = PopupMode.Select;
		param.header_fixed_text_ = "ロード";
		param.popup_fixed_text_ = "ロードします。よろしいですか？";
		param.no_call_back_ = () =>
		{
			popup.Close();
		};
		param.ok_call_back_ = () =>
		{
			// Undoes the minus one applied by the plate's PushLoadButton.
			LoadCompleted(index + 1);
		};

		OpenWindow(param);
	}

	private void LoadCompleted(int index)
	{
		PopupParam param = new PopupParam();
		param.popup_mode_ = PopupMode.Normal;
		param.header_fixed_text_ = "ロード完了";
		param.popup_fixed_text_ = "ロードが完了しました。";
		param.ok_call_back_ = () =>
		{
			popup.Close();
		};

		OpenWindow(param);

		UpdatePlate(index);

		LoadViewChara(index);
	}

	private void LoadViewChara(int index)
    {
        


		//データをロードする際にまずステージ上の全キャラクターを削除
		foreach (var chara in GameSystem.instance.data_system.user_param.character_param)
        {
            // Every character active on stage has its position released and is deleted before the
            // slot is applied, so loaded characters do not overlap old ones.
            if(main_.change_character_.chara_active_dictionary_[chara.character_id])
            {
				main_.arrangement_service_.ReleasePosition(chara.character_id);
				main_.change_character_.DeleteChara(chara.character_id);
            }
            

			
		}

		//セーブされているキャラクター分
		foreach (var save_data in GameSystem.instance.data_system.user_param.view_mode_avatar_save_data[index].save_data)
		{

    		// Saved avatar data overwrites the current data only when the user already has an
    		// entry for that character.
    		var avatar_parts = GameSystem.instance.data_system.user_param.get_view_mode_avatar_data(save_data.save_data.character_id);
    		if(avatar_parts != null)
    		{
    			GameSystem.instance.data_system.user_param.set_view_mode_avatar_data( save_data.save_data );
    		}
		    SetViewChara(save_data.save_data.character_id, save_data.x , save_data.y);
		}
	}

    private void SetViewChara(int chara_id , int x , int y)
    {
		// A character is placed only while fewer than four are on stage; later entries are
		// skipped.
		if( main_.change_character_.total_count_ < 4 )
        {
			
			int[] position= new int[2]{x, y};
			main_.arrangement_service_.SetPosition(position,chara_id);
            main_.change_character_.MakeChara(chara_id , position[0],position[1]);
        }
    }

	private void OpenWindow(PopupParam param)
	{
		popup = GameSystem.instance.popup_system;
		popup.param_ = param;

		// When a popup is already open, the new one opens from the close callback, after the old
		// one finishes closing; param_ is set first so either path shows it.
		if (popup.is_popup_open)
		{
			popup.Close(() =>
			{
				popup.OpenWindow();
			});
		}
		else
		{
			popup.OpenWindow();
		}
	}

	/// <summary>
	/// Moves the edit marker to this slot's plate and refreshes that plate's character thumbnails.
	/// </summary>
	private void UpdatePlate(int index)
	{
		//編集中のセーブを四角くするための処理
		SetEditSprite(index);

		//プレートの編集
		data_plate_list_[index].UpdateCharaIcon();
	}

	private void UpdateTimeStamp(int index)
	{
		int time_stamp = GameSystem.instance.data_system.user_param.view_mode_avatar_save_data[index].save_time_;
		data_plate_list_[FindPlateIndex(index)].UpdateTimeStamp(Utility.fromUnixTime(time_stamp));
	}

	private void SetEditSprite(int index)
	{
		//編集中の表示を無効にする
		if (editing_index_ >= 0)
		{
			// Clears the marker on the previous editing plate before marking the new one.
			data_plate_list_[FindPlateIndex(editing_index_)].SetEditActive(false);
		}

		//現在編集中の表示をつける
		data_plate_list_[FindPlateIndex(index)].SetEditActive(true);
		editing_index_ = index;
	}

	/// <summary>
	/// Returns the list position of the plate whose index equals the slot, or -1 when none does.
	/// </summary>
	private int FindPlateIndex(int index)
	{
		for (int i = 0; i < data_plate_list_.Count; ++i)
		{
			if (data_plate_list_[i].index == index)
			{
				return i;
			}
		}

		return -1;
	}
}
