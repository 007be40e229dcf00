using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tm;
using tm.Extensions;

/// <summary>
/// Holds the game's data: the user's saved data (save_data, read and written through user_param),
/// the master-data tables (dictionary_data_system), the parameters of the current play
/// (data_param, game_param) and the systems that keep the state of each part of the game (battle,
/// quest, arena, speedrun, menus, gacha, missions, resources, adventure). It is a component of
/// GameSystem's object; the systems that are components are its serialized fields.
/// The saved data is written to and read from a file in the save folder; SaveParam and LoadParam
/// run over several frames and report through is_end and is_load.
/// </summary>
public class DataSystem : MonoBehaviour
{
	// ---------- 各システム ----------
	[SerializeField]
	private DictionaryDataSystem dictionary_data_system_;
	[SerializeField]
	private BattleDataSystem battle_data_system_;
	[SerializeField]
	private QuestDataSystem quest_data_system_;
	[SerializeField]
	private ArenaSystem arena_system_;
	[SerializeField]
	private SpeedrunSystem speedrun_system_;
	[SerializeField]
	private MenuSystem menu_system_;
	[SerializeField]
	private GachaSystem gacha_system_;
	[SerializeField]
	private MissionSystem mission_system_;
	[SerializeField]
	private ResourcesDataSystem resources_data_system_;

	// ---------- パラメータ ----------
	/// <summary>
	/// Default values of the saved data; ClearParam starts over from a copy of them.
	/// </summary>
	[SerializeField]
	private SaveDataObj save_data_obj_;
	private SaveData save_data_ = new SaveData();
	private UserParam user_param_ = new UserParam();
	[SerializeField]
	private GameParam game_param_ = new GameParam();
	private DataParam data_param_ = new DataParam();
	private AdventureDataSystem adventure_data_system_ = new AdventureDataSystem();

	// ---------- サーバ情報 ----------
	private string game_url_ = string.Empty;
	private string resource_url_ = string.Empty;
	private string aterm_url_ = string.Empty;
	[SerializeField]
	private string veltavan_url_ = string.Empty;
	private int is_review_ = 0;

	// ---------- セーブ状態 ----------
	private bool is_end_ = true;
	private bool is_load_ = false;
	private string path_ = string.Empty;

	public DictionaryDataSystem dictionary_data_system { get { return dictionary_data_system_; } }
	public BattleDataSystem battle_data_system { get { return battle_data_system_; } }
	public QuestDataSystem quest_data_system { get { return quest_data_system_; } }
	public ArenaSystem arena_system { get { return arena_system_; } }
	public SpeedrunSystem speedrun_system { get { return speedrun_system_; } }
	public MenuSystem menu_system { get { return menu_system_; } }
	public GachaSystem gacha_system { get { return gacha_system_; } }
	public MissionSystem mission_system { get { return mission_system_; } }
	public ResourcesDataSystem resources_data_system { get { return resources_data_system_; } }
	public AdventureDataSystem adventure_data_system { get { return adventure_data_system_; } }

	public SaveDataObj save_data_obj { get { return save_data_obj_; } }
	/// <summary>
	/// The live saved data; user_param reads and writes it.
	/// </summary>
	public SaveData save_data { get { return save_data_; } }
	public UserParam user_param { get { return user_param_; } }
	public GameParam game_param { get { return game_param_; } }
	public DataParam data_param { get { return data_param_; } }

	/// <summary>
	/// ゲームサーバのURL (from the game version check).
	/// </summary>
	public string game_url { get { return game_url_; } set { game_url_ = value; } }
	public string resource_url { get { return resource_url_; } set { resource_url_ = value; } }
	public string aterm_url { get { return aterm_url_; } set { aterm_url_ = value; } }
	/// <summary>
	/// Account (inheritance) service URL, ending with "/". When none is set, the game server is
	/// used.
	/// </summary>
	public string veltavan_url
	{
		get
		{
			if (!string.IsNullOrEmpty(veltavan_url_))
			{
				return veltavan_url_;
			}
			string url = string.IsNullOrEmpty(game_url_) ? WebClient.WebConfig.SERVER_PATH : game_url_;
			if (!string.IsNullOrEmpty(url) && !url.EndsWith("/"))
			{
				url += "/";
			}
			return url;
		}
		set { veltavan_url_ = value; }
	}
	/// <summary>
	/// 1 while the app is under store review (from the game version check).
	/// </summary>
	public int is_review { get { return is_review_; } set { is_review_ = value; } }

	/// <summary>
	/// False while a save or load runs.
	/// </summary>
	public bool is_end { get { return is_end_; } }
	/// <summary>
	/// True when the last load found saved data.
	/// </summary>
	public bool is_load { get { return is_load_; } }

	// ---------- 戦闘データへの近道 ----------
	public BattleParam.CharacterParty battle_player_party { get { return battle_data_system_.battle_party; } }
	public EnemyParty BossPartyLoad() { return battle_data_system_.BossPartyLoad(); }
	public EnemyParty EnemyPartyLoad(int index) { return battle_data_system_.EnemyPartyLoad(index); }

	void Awake()
	{
		// The saved data starts from the defaults until a load replaces it.
		if (save_data_obj_ != null && save_data_obj_.param != null)
		{
			save_data_ = save_data_obj_.param.Clone();
		}
	}

	void Start()
	{
		Init();
	}

	/// <summary>
	/// 初期化（保存先の設定）
	/// </summary>
	public void Init()
	{
		path_ = UtilityIO.getSavePath() + "save/";
	}

	private string file_path
	{
		get
		{
			if (string.IsNullOrEmpty(path_))
			{
				Init();
			}
			return path_;
		}
	}

	private string file_name
	{
		get { return "Seven_Data_" + typeof(SaveData).Name; }
	}

	/// <summary>
	/// データ削除: deletes the save file and starts over from the default values. The device id
	/// (uuid) is not user data and is kept.
	/// </summary>
	public void ClearParam()
	{
		Debug.Log("DataSystem.ClearParam()".Red());
		GameSystem.instance.thread_file_ctrl.FileDelete(file_path, file_name);
		string uuid = save_data_.uuid;
		save_data_ = (save_data_obj_ != null && save_data_obj_.param != null) ? save_data_obj_.param.Clone() : new SaveData();
		save_data_.uuid = uuid;
		is_load_ = false;
	}

	/// <summary>
	/// データ保存: is_end turns true once the file is written.
	/// </summary>
	public void SaveParam()
	{
		Debug.Log("DataSystem.SaveParam()".Red());
		is_end_ = false;
		StartCoroutine(FileWriteWait(file_path, file_name));
	}

	/// <summary>
	/// データ読み込み: the read runs over several frames, so the result is always true; wait for
	/// is_end, then check is_load.
	/// </summary>
	public bool LoadParam()
	{
		Debug.Log("DataSystem.LoadParam()".Red());
		is_end_ = false;
		is_load_ = false;
		StartCoroutine(FileReadWait(file_path, file_name));
		return true;
	}

	private IEnumerator FileWriteWait(string in_file_path, string in_file_name)
	{
		// The write is a background task: it ends on a later frame, never inside SaveParam, so a
		// caller that starts waiting for is_end right after SaveParam sees the save still running.
		yield return null;
		yield return GameSystem.instance.thread_file_ctrl.JsonFileWrite<SaveData>(in_file_path, in_file_name, save_data_);
		is_end_ = true;
	}

	private IEnumerator FileReadWait(string in_file_path, string in_file_name)
	{
		// No saved data leaves the current values.
		yield return GameSystem.instance.thread_file_ctrl.JsonFileRead<SaveData>(in_file_path, in_file_name, data =>
		{
			if (data == null) return;
			string uuid = save_data_.uuid;
			save_data_ = data;
			if (string.IsNullOrEmpty(save_data_.uuid))
			{
				save_data_.uuid = uuid;
			}
			is_load_ = true;
		});
		is_end_ = true;
	}

	/// <summary>
	/// クエストデータ初期化: clears the quest counters and builds the battle parties from the user's
	/// parties (BattleDataSystem.Init; a speedrun keeps its own after the first floor). It runs as a
	/// floor's wave data is set (QuestData.SetWaveData, which then renews the battle results and the
	/// enemy parties itself), on a run's first strategy map after that, and as a quest ends: the
	/// battle's results and enemies stay for the result scene, which reports them to the server.
	/// </summary>
	public void QuestDataInit()
	{
		quest_data_system_.Init();
		battle_data_system_.Init();
	}

	/// <summary>
	/// クエストデータリセット: clears the quest counters and the battle results between floors, and
	/// the last floor's result (its exp, rank-up and points, as the come-back path clears them; not a
	/// success yet), so a retire's result shows none of it; the enemy parties stay.
	/// </summary>
	public void QuestDataReset()
	{
		quest_data_system_.Reset();
		battle_data_system_.Clear(this);
		speedrun_system_.result_data.get_exp = 0;
		speedrun_system_.result_data.rank_up = 0;
		speedrun_system_.result_data.get_point = 0;
		speedrun_system_.is_success = false;
	}

	// ---------- 音量（0〜100） ----------
	public void VolumeBGM(int in_volume)
	{
		user_param_.bgm_volume = Mathf.Clamp(in_volume, 0, 100);
	}

	public void VolumeSE(int in_volume)
	{
		user_param_.se_volume = Mathf.Clamp(in_volume, 0, 100);
	}

	public void VolumeVoice(int in_volume)
	{
		user_param_.voice_volume = Mathf.Clamp(in_volume, 0, 100);
	}
}
