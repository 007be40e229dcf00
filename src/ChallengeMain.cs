using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The challenge (achievement) screen, named "MenuChallengeMain": it reads the challenge list,
/// builds the category tabs and the plates, and answers their pushes. A tab tap shows that
/// category (and clears its new marks on the server); a plate tap reads the challenge's detail
/// and moves the menu to "DetailWindow"; the receive button claims the reward, reads the list
/// again and moves the menu to "GetItemButton".
/// </summary>
public class ChallengeMain : MenuPrefabBase
{
	public const string kObjectName = "MenuChallengeMain";

	[SerializeField]
	private ChallengeTabManager tab_manager_;

	[SerializeField]
	private ChallengePlateManager plate_manager_;

	public List<ChallengeDisplayData> display_data_ = new List<ChallengeDisplayData>();
	public ChallengeDetailData detail_data_;

	//表示中のカテゴリ(1から)
	public int category_type_ = 1;
	public int achievement_id_ = 0;
	public bool is_new_ = false;
	public bool push_tab_flag_ = false;
	public float response_recieved_time_ = 0.0f;

	private bool is_tab_made_ = false;

	public ChallengeTabManager tab_manager { get { return tab_manager_; } }
	public ChallengePlateManager plate_manager { get { return plate_manager_; } }

	void Awake()
	{
		gameObject.name = kObjectName;
	}

	void Start()
	{
		RequestList();
	}

	/// <summary>
	/// Reads the challenge list and shows it.
	/// </summary>
	public void RequestList()
	{
		GameSystem game_system = GameSystem.instance;
		var api = new ChallengeAPI.ChallengeGetListAPI();
		api.on_end += game_system.loading.end;
		api.on_succeeded += (response) => ShowList();
		game_system.loading.play();
		game_system.button_system.state = ButtonState.Off;
		api.Request();
	}

	private void ShowList()
	{
		if (!is_tab_made_ && tab_manager_ != null)
		{
			is_tab_made_ = true;
			tab_manager_.SetTabButton(this, null, OnPush);
		}
		if (tab_manager_ != null)
		{
			foreach (ChallengeCategoryType category in System.Enum.GetValues(typeof(ChallengeCategoryType)))
			{
				int type = (int)category;
				tab_manager_.SetClearCount(type, display_data_.FindAll(d => d.category_type_ == type && (d.status_ == 3 || d.status_ == 4)).Count);
			}
		}
		if (plate_manager_ != null) plate_manager_.SetPlateList(this, null, OnPush);
		GameSystem.instance.button_system.state = ButtonState.Normal;
	}

	/// <summary>
	/// A tab or plate was pushed.
	/// </summary>
	private void OnPush(string message)
	{
		switch (message)
		{
			case "PushTabButton":
				ChangeCategory();
				break;
			case "DetailWindow":
				RequestDetail();
				break;
			case "GetItemButton":
				RequestReward();
				break;
			default:
				NextState(message);
				break;
		}
	}

	private void ChangeCategory()
	{
		push_tab_flag_ = false;
		if (tab_manager_ != null) tab_manager_.ReDesignTab();
		if (plate_manager_ != null) plate_manager_.SetPlateList(this, null, OnPush);

		var api = new ChallengeAPI.ChallengeResetNewFlagAPI();
		api.Request(category_type_);
	}

	private void RequestDetail()
	{
		GameSystem game_system = GameSystem.instance;
		var api = new ChallengeAPI.ChallengeGetInfoAPI();
		api.on_end += game_system.loading.end;
		api.on_succeeded += (response) => NextState("DetailWindow");
		game_system.loading.play();
		api.Request(achievement_id_);
	}

	private void RequestReward()
	{
		GameSystem game_system = GameSystem.instance;
		var api = new ChallengeAPI.ChallengeGetRewardAPI();
		api.on_end += game_system.loading.end;
		api.on_succeeded += (response) =>
		{
			NextState("GetItemButton");
			RequestList();
		};
		game_system.loading.play();
		api.Request(achievement_id_);
	}
}
