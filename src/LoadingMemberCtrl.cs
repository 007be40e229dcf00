using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loading screen that shows the player's members one after another. loadData() gathers
/// the members (is_load); play() shows the screen (is_play) until is_stop is set, then hides it
/// (is_end); loading() is the full download of the Loading scene: the screen shows (at least
/// display_time_ seconds) while every asset of the resource list that the local cache lacks or
/// holds in an older version is downloaded, the loading gauge showing the share done.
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
		Begin();
	}

	/// <summary>
	/// The full download: shows the screen until every asset of the resource list is current in
	/// the local cache (and display_time_ seconds have passed), then hides it (is_end).
	/// </summary>
	public void loading()
	{
		Begin();
		StartCoroutine(DownloadAllCoroutine());
	}

	/// <summary>
	/// The assets the resource list (VersionDataCtrl.getListFileName, on the server) names, against
	/// the list this device saved: those new, of a newer version or gone from the local cache are
	/// downloaded one by one, the gauge showing the share done; the list is saved with what is now
	/// current.
	/// </summary>
	private IEnumerator DownloadAllCoroutine()
	{
		GameSystem game_system = GameSystem.instance;
		VersionDataCtrl version_data_ctrl = game_system.version_data_ctrl;
		float started = Time.unscaledTime;

		version_data_ctrl.LoadData();
		while (!version_data_ctrl.is_end) yield return null;
		version_data_ctrl.load(version_data_ctrl.getListFileName());
		while (!version_data_ctrl.is_end) yield return null;

		// An asset is current when the list marks it loaded and the local cache still holds it.
		List<AssetsDataLoad.AssetsData> pending = new List<AssetsDataLoad.AssetsData>();
		foreach (VersionParam param in version_data_ctrl.version_data.list)
		{
			AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData
			{
				path = param.path.TrimStart('/'),
				name = param.name,
				is_platform = true,
			};
			if (!game_system.assets_data_load.IsLoadExists(data)) pending.Add(data);
		}
		LoadingGauge gauge = game_system.loading_gauge;
		if (gauge != null && pending.Count > 0)
		{
			gauge.gauge_rate = 0.0f;
			gauge.init();
			gauge.play();
		}
		for (int i = 0; i < pending.Count; i++)
		{
			yield return StartCoroutine(game_system.assets_data_load.downloadAsset(pending[i]));
			if (gauge != null) gauge.gauge_rate = (float)(i + 1) / pending.Count;
		}
		version_data_ctrl.SaveData();
		while (!version_data_ctrl.is_end) yield return null;
		if (gauge != null && pending.Count > 0)
		{
			gauge.end();
			while (!gauge.is_end) yield return null;
		}

		while (Time.unscaledTime - started < display_time_) yield return null;
		is_stop = true;
	}

	private void Begin()
	{
		if (coroutine_ != null) StopCoroutine(coroutine_);
		is_stop = false;
		is_end_ = false;
		coroutine_ = StartCoroutine(PlayCoroutine());
	}

	private IEnumerator PlayCoroutine()
	{
		if (body_ != null) body_.SetActive(true);
		is_play_ = true;

		float member_time = 0.0f;
		int index = 0;
		ShowMember(index);
		while (!is_stop)
		{
			yield return null;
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
