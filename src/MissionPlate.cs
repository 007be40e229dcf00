/*
 * Builds one tappable mission plate from a DictionarySectionData supplied with a MissionMain.
 * SetPlateData picks the quest or adventure layout, decides whether the plate is open and shows
 * the status badge. For some plates it also loads the matching boosts and the no-death reward
 * icon, then starts FlashBoost to cycle through the boost texts. CreateEnemyIcon fills a pool of
 * five icons from the mission info stored by SetPlateData, so it must run after it; ClearIcon
 * hides them. Taps are reported through callBack_tap, and OnDestroy destroys the icons this plate
 * instantiated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionPlate : MonoBehaviour
{
	/// <summary>
	/// ボタンを押したら持ってる情報を返す
	/// int・・・ミッションId
	/// int・・・スタミナ値
	/// </summary>
	public System.Action<int, int> callBack_tap;
	
	/// <summary>
	/// ミッション1~10のミッションID(おそらく)
	/// </summary>
	[HideInInspector]
	public int mission_id_;
	[SerializeField]
	private UISprite bg_sprite_;
	[SerializeField]
	private GameObject quest_plate_object_;
	[SerializeField]
	private GameObject adv_plate_object_;

	[SerializeField]
	private Transform common_icon_;

	/// <summary>
	/// エネミーアイコン生成
	/// </summary>
	[SerializeField]
	private Transform enemy_icon_parent_;

	/// <summary>
	/// ステータスプレハブ
	/// </summary>
	[SerializeField]
	private List<GameObject> state_prefab_list_;

	/// <summary>
	/// ミッション名
	/// </summary>
	[SerializeField]
	private UILabel area_name_label_;
	
	/// <summary>
	/// ミッションの数　1-1とか
	/// </summary>
	[SerializeField]
	private UILabel mission_index_;

	/// <summary>
	/// イベントのミッション名
	/// </summary>
	[SerializeField]
	private UILabel adv_name_label_;

	[SerializeField]
	private UILabel stage_rank_index_;
	/// <summary>
	/// スタミナ
	/// </summary>
	[SerializeField]
	private UILabel stage_stamina_index_;
	
	/// <summary>
	/// サブミッションのスプライト
	/// </summary>
	[SerializeField]
	private List<UISprite> sub_mission_sprite_;

	/// <summary>
	/// サブミッションのスプライト名
	/// </summary>
	[SerializeField]
	private string[] sub_mission_sprite_path_;
	
	[SerializeField]
	private List<BoxCollider> all_collider_ = new List<BoxCollider>();

	/// <summary>
	/// 閉じたプレート画像
	/// </summary>
	[SerializeField]
	private GameObject close_sprite_;

	/// <summary>
	/// 初回クリアの宝箱が入ってる親
	/// </summary>
	[SerializeField]
	Transform no_dead_reward_parent_;

	[SerializeField]
	GameObject reward_get_sprite_;

	[SerializeField]
	private UILabel adventure_label_;

	[SerializeField]
	UILabel boost_label_;

	/// <summary>
	/// 点滅に使う
	/// </summary>
	[SerializeField]
	MenuAlphaAnimationLabel alpha_animation_;

	[SerializeField]
	UIGrid icon_grid_;

	/// <summary>
	/// Holds -1 when no badge is shown; otherwise it holds the status value 0, 2 or 3 that chose
	/// the badge.
	/// </summary>
	int status_index_;
	public int status_index { get { return status_index_; } }

	Transform reward_icon_trans_;
	MenuCommonIcon reward_icon_;

	/// <summary>
	/// False until SetPlateData finds the plate released; OnPush reads it to decide what to report.
	/// </summary>
	bool open_;

	int quest_type_ = -1;
	public int quest_type { get { return quest_type_; } }

	/// <summary>
	/// Kept index-aligned with enemy_icon_: CreateEnemyIcon adds to both lists together, and
	/// OnDestroy removes the same index from both.
	/// </summary>
	List<Transform> enemy_icon_list = new List<Transform>();
	List<MenuCommonIcon> enemy_icon_ = new List<MenuCommonIcon>();

	/// <summary>
	/// どのメインから呼ばれてるかを記憶する用
	/// </summary>
	public MissionMain main_;
	DictionarySectionData mission_info_;

	ManagedCoroutine boost_coroutine_;

	GameSystem system_;

	/// <summary>
	/// True until the first CreateEnemyIcon call has built the five pooled icons.
	/// </summary>
	bool first_ = true;

	int stamina;

	void Awake()
	{
		system_ = GameSystem.instance;
	}

	void OnEnable()
	{
		// On re-enable, the flash restarts only if a boost coroutine was started earlier and the
		// plate is not type 7.
		if (boost_coroutine_ != null && quest_type_ != 7)
		{
			boost_coroutine_ = system_.coroutine_manager.Run(FlashBoost());
		}
	}

	void OnDisable()
	{
		if(boost_coroutine_ != null && GameSystem.instance != null)
		{
			system_.coroutine_manager.Stop(boost_coroutine_);
		}
	}

	public void OnDestroy()
	{
		if(reward_icon_trans_ != null)
		{
			Destroy(reward_icon_trans_.gameObject);
		}

		// Walks backwards so that RemoveAt does not shift entries that are still to be visited.
		for (int i = enemy_icon_list.Count - 1; i >= 0; i--)
		{
			if(enemy_icon_list[i] != null)
			{
				Destroy(enemy_icon_list[i].gameObject);
			}
			enemy_icon_list.RemoveAt(i);
			enemy_icon_.RemoveAt(i);
		}
	}

	public GameObject adv_plate_object
	{
		get { return adv_plate_object_; }
		set { adv_plate_object_ = value; }
	}

	public string id_list = string.Empty;

	public void SetPlateData(DictionarySectionData mission, MissionMain main)
	{
		// The first MissionMain passed in is kept; later calls do not replace it.
		if (main_ == null)
		{
			main_ = main;
		}

		stamina = mission.stamina;

		// ステータスを持ってるか持っていないか？
		WebClient.Struct.ReleaseStatus check_data = null;

		mission_info_ = mission;

		open_ = false;

		// プレートが何か仕様を変える
		ChangePlateStatus(mission);


		gameObject.SetActive(true);
		close_sprite_.SetActive(true);

		// ステータスのプレハブは初期化
		foreach (var state_prefab in state_prefab_list_)
		{
			state_prefab.SetActive(false);
		}


		// クエストの場合
		if (main_.mission_type == MissionType.StoryMission)
		{
			// In story mode a plate opens only when its mission_id appears as a released_id in the
			// status list, and that entry also supplies the status. In other modes every plate
			// opens and the status comes from the dictionary data.
			foreach (var data in main_.mission_system.mission_status)
			{
				if (data.released_id == mission.mission_id)
				{
					check_data = data;
					close_sprite_.SetActive(false);
					open_ = true;
					break;
				}
			}
		}
		else
		{
			// その他の場合
			close_sprite_.SetActive(false);
			open_ = true;
		}

		stage_rank_index_.text = mission.rank.ToString();
		stage_stamina_index_.text = mission.stamina.ToString();


		// ステータスによって画像を変える
		// ステータスを持っている場合
		if (check_data != null)
		{
			// Status 0, 2 and 3 select badge prefabs 0, 1 and 2. Any other value, such as 1, shows
			// no badge and stores -1.
			status_index_ = check_data.status;
			if (check_data.status == 0)
			{
				state_prefab_list_[0].SetActive(true);
			}
			else if (check_data.status == 2)
			{
				state_prefab_list_[1].SetActive(true);
			}
			else if (check_data.status == 3)
			{
				state_prefab_list_[2].SetActive(true);
			}
			else
			{
				status_index_ = -1;
			}
		}
		else
		{
			if (main_.mission_type != MissionType.StoryMission)
			{
				status_index_ = mission.status;
				if (mission.status == 0)
				{
					state_prefab_list_[0].SetActive(true);
				}
				else if (mission.status == 2)
				{
					state_prefab_list_[1].SetActive(true);
				}
				else if (mission.status == 3)
				{
					state_prefab_list_[2].SetActive(true);
				}
				else
				{
					status_index_ = -1;
				}
			}
			else
			{
				status_index_ = -1;
			}
		}

		// Stops the previous flash so that a reused plate does not keep cycling the old boost
		// texts.
		if (boost_coroutine_ != null)
		{
			system_.coroutine_manager.Stop(boost_coroutine_);
		}
		// アドベンチャーとイベントはバースト部分を初期化する
		if (mission.type != 7 && check_data != null)
		{
			// Type 7 plates get no boosts or reward icon here. Boosts and the icon appear when a
			// released status entry was found, or in special and advent modes using the dictionary
			// status; otherwise the boost list is cleared.
			SetBoost(mission.mission_id);

			// 報酬ボックスを生成＆設定
			SetReWardIcon(mission.nodeath_reward.id, check_data.status);
		}
		else
		{
			// 特別ミッション、降臨で表示する場合は呼ぶ
			if(mission.type != 7 && (main_.mission_type == MissionType.SpecialMission ||
				main_.mission_type == MissionType.AdventMission))
			{
				SetBoost(mission.mission_id);
				SetReWardIcon(mission.nodeath_reward.id, mission.status);
			}
			else
			{
				boost_list_.Clear();
			}
		}
	}

	void SetReWardIcon(int item_id, int status)
	{
		reward_get_sprite_.SetActive(false);

		// The icon is instantiated on first use and reused afterwards; status 3 also shows the
		// reward-got sprite.
		if (reward_icon_trans_ == null)
		{
			reward_icon_trans_ = Instantiate(common_icon_);

			reward_icon_trans_.parent = no_dead_reward_parent_;
			reward_icon_trans_.localPosition = Vector3.zero;
			reward_icon_trans_.localScale = Vector3.one;

			reward_icon_ = reward_icon_trans_.GetComponent<MenuCommonIcon>();
			reward_icon_.SetIcon(item_id, false);
			reward_icon_.SetBoxCollider(false);
		}
		else
		{
			reward_icon_trans_.gameObject.SetActive(true);

			reward_icon_.SetIcon(item_id, false);
			reward_icon_.SetBoxCollider(false);
		}

		if (status == 3)
		{
			reward_get_sprite_.SetActive(true);
		}
	}

	public void ResetAllActive()
	{
		foreach (var sub_mission in sub_mission_sprite_)
		{
			// Every sub-mission sprite is given the name at index 1, so the path array needs at
			// least two entries.
			sub_mission.spriteName = sub_mission_sprite_path_[1];
		}
	}

	public void OnPush()
	{
		// A locked plate plays no sound and reports -1 and 0 instead of its id and stamina.
		if (open_)
		{
			system_.sound_ctrl.PlaySE("se_co_0002", false);
			callBack_tap(mission_id_, stamina);
		}
		else
		{
			if (!open_)
			{
				callBack_tap(-1, 0);
			}
		}
	}

	private void ChangePlateStatus(DictionarySectionData mission)
	{
		// Kinds 5 and 6 take the first branch whatever the type, so the second branch is reached
		// only for type 7 with kind 1. The quest branches stop the boost coroutine. The adventure
		// branches hide the background sprite and show the adventure number, and only the kind-1
		// adventure branch also sets the name label.
		quest_type_ = mission.type;

		// クエストの場合
		if ((mission.type != 7 && main_.select_mission_kind == 1) || main_.select_mission_kind == 5 || main_.select_mission_kind == 6)
		{
			quest_plate_object_.SetActive(true);
			adv_plate_object_.SetActive(false);

			bg_sprite_.enabled = true;
			area_name_label_.text = mission.name;
			mission_index_.text = string.Empty;

			if (boost_coroutine_ != null)
			{
				system_.coroutine_manager.Stop(boost_coroutine_);
			}
		}
		else if (mission.type == 7 && main_.select_mission_kind == 1 || main_.select_mission_kind == 5 || main_.select_mission_kind == 6)
		{
			quest_plate_object_.SetActive(false);
			adv_plate_object_.SetActive(true);

			bg_sprite_.enabled = false;
			adv_name_label_.text = mission.name;
			adventure_label_.text = mission.adventure_number;
		}
		else if (mission.type != 7 && main_.select_mission_kind != 1 && main_.select_mission_kind != 5 && main_.select_mission_kind != 6)
		{
			quest_plate_object_.SetActive(true);
			adv_plate_object_.SetActive(false);

			bg_sprite_.enabled = true;
			area_name_label_.text = mission.name;
			mission_index_.text = string.Empty;

			if (boost_coroutine_ != null)
			{
				system_.coroutine_manager.Stop(boost_coroutine_);
			}
		}
		else if (mission.type == 7 && main_.select_mission_kind != 1 && main_.select_mission_kind != 5 && main_.select_mission_kind != 6)
		{
			quest_plate_object_.SetActive(false);
			adv_plate_object_.SetActive(true);

			bg_sprite_.enabled = false;
			adventure_label_.text = mission.adventure_number;
		}
	}

	public void CreateEnemyIcon()
	{
		Transform icon_trans = null;
		int count = 0;

		// Example: one boss and six other enemies fill slot 0 with the boss and slots 1 to 4 with
		// the first four others. Only the first boss is used, and slots shown by an earlier call
		// stay active unless ClearIcon has hidden them.
		if (first_)
		{
			for (int i = 0; i < 5; i++)
			{
				icon_trans = Instantiate(common_icon_);
				icon_trans.parent = enemy_icon_parent_;
				icon_trans.localPosition = Vector3.zero;
				icon_trans.localScale = new Vector3(0.7f, 0.7f, 1.0f);
				icon_trans.gameObject.SetActive(false);

				enemy_icon_.Add(icon_trans.GetComponent<MenuCommonIcon>());
				enemy_icon_list.Add(icon_trans);
			}
		}

		foreach (var data in mission_info_.enemy_list)
		{
			if (data.is_boss == 1)
			{
				enemy_icon_list[count].gameObject.SetActive(true);
				enemy_icon_[count].SetIcon(data.enemy_id, false);
				enemy_icon_[count].SetBoxCollider(false);
				count++;
				break;
			}
		}

		foreach (var data in mission_info_.enemy_list)
		{
			if (data.is_boss == 0)
			{
				enemy_icon_list[count].gameObject.SetActive(true);
				enemy_icon_[count].SetIcon(data.enemy_id, false);
				enemy_icon_[count].SetBoxCollider(false);

				count++;
				if (count >= 5) { break; }
			}
		}

		icon_grid_.Reposition();

		first_ = false;
	}

	/// <summary>
	/// エネミーのアイコンを隠す
	/// </summary>
	public void ClearIcon()
	{
		foreach (var enemy_icon in enemy_icon_list)
		{
			enemy_icon.gameObject.SetActive(false);
		}

		if(reward_icon_trans_ != null)
		{
			reward_icon_trans_.gameObject.SetActive(false);
		}
	}

	public void ChangeColliderEnabled(bool flag)
	{
		foreach(var collider in all_collider_)
		{
			collider.enabled = flag;
		}
	}

	public void PlateInit()
	{
		status_index_ = -1;
		mission_id_ = -1;
		area_name_label_.text = string.Empty;
		stage_rank_index_.text = string.Empty;
		stage_stamina_index_.text = string.Empty;

		// ステータスのプレハブは初期化
		if (state_prefab_list_.Count > 0)
		{
			foreach (var state_prefab in state_prefab_list_)
			{
				state_prefab.SetActive(false);
			}
		}
	}

	List<WebClient.Struct.BoostData> boost_list_ = new List<WebClient.Struct.BoostData>();

	private void SetBoost(int id)
	{
		List<WebClient.Struct.BoostData> get_boost_list = new List<WebClient.Struct.BoostData>();
		// The third digit of the id selects the boost kind. A boost applies when its target id has
		// 3, 5 or 7 digits and equals that many leading digits of the mission id; targets of other
		// lengths are ignored. Example: target 10001 matches mission 100010203.
		string mission_kind_id = id.ToString().Substring(2, 1);
		string boost_string = string.Empty;

		get_boost_list = system_.data_system.mission_system.GetKindBoost(mission_kind_id);

		boost_list_.Clear();

		foreach (var data in get_boost_list)
		{
			boost_string = data.target_id.ToString();
			switch (boost_string.Length)
			{
				case 3:
					if (boost_string == mission_info_.mission_id.ToString().Substring(0, 3))
					{
						boost_list_.Add(data);
					}
					break;

				case 5:
					if (boost_string == mission_info_.mission_id.ToString().Substring(0, 5))
					{
						boost_list_.Add(data);
					}
					break;

				case 7:
					if (boost_string == mission_info_.mission_id.ToString().Substring(0, 7))
					{
						boost_list_.Add(data);
					}
					break;

				default:
					break;
			}
		}

		// Started even when no boost matched; FlashBoost then clears the label and ends.
		boost_coroutine_ = system_.coroutine_manager.Run(FlashBoost());
	}

	IEnumerator FlashBoost()
	{
		int count = 0;
		string replace_string = string.Empty;
		TextManager text_manager = system_.text_manager;
		// ブーストのリストがからじゃなければ表示する
		if (boost_list_.Count != 0)
		{
			boost_label_.alpha = 1.0f;

			alpha_animation_.reset();

			while (true)
			{
				replace_string = "boost_type_";
				replace_string += boost_list_[count].type;

				int name_string = 0;

				// An effect_value of 100 gives 2, 200 gives 3 and any other value gives 1; the
				// number is formatted into the text stored under "boost_type_" plus the boost
				// type.
				if (boost_list_[count].effect_value == 100)
				{
					name_string = 2;
				}
				else if (boost_list_[count].effect_value == 200)
				{
					name_string = 3;
				}
				else
				{
					name_string = 1;
				}

				boost_label_.text = string.Format(text_manager.GetTextData("menu_mission", replace_string).text, name_string);
				// Each boost text shows for two seconds. The alpha animation then plays, the index
				// advances and wraps to 0 after the last entry, and after one more second the
				// animation is reversed. With two boosts, the texts alternate 0, 1, 0, 1.
				yield return new WaitForSeconds(2.0f);
				alpha_animation_.play();

				count++;
				if (boost_list_.Count <= count)
				{
					count = 0;
				}

				yield return new WaitForSeconds(1.0f);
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
		else
		{
			boost_label_.text = string.Empty;
		}
	}
}
