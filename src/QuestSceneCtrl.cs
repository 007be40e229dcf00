using System.Collections;
using UnityEngine;

/// <summary>
/// The quest's two stage slots: while one stage shows, the next wave's stage loads into the
/// other (load); changeScene makes the slot scene_no the shown one; reset shows or hides a slot
/// at once and wipeInScene reveals it with a wipe. is_end is set when a step has finished.
/// </summary>
public class QuestSceneCtrl : MonoBehaviour
{
	[SerializeField]
	private GameObject[] scene_roots_ = new GameObject[2];

	[SerializeField]
	private float wipe_time_ = 0.5f;

	private int scene_no_ = 0;
	private bool is_end_ = true;
	private string[] map_names_ = new string[2];

	/// <summary>
	/// The slot in use.
	/// </summary>
	public int scene_no
	{
		get { return scene_no_; }
		set { scene_no_ = Mathf.Clamp(value, 0, 1); }
	}

	public bool is_end { get { return is_end_; } }

	/// <summary>
	/// The stage (map name) loaded into slot.
	/// </summary>
	public string GetMapName(int slot)
	{
		return (slot >= 0 && slot < map_names_.Length) ? map_names_[slot] : string.Empty;
	}

	/// <summary>
	/// Loads the stage of the wave after wave_id into slot.
	/// </summary>
	public void load(int slot, QuestData quest_data, int wave_id)
	{
		is_end_ = false;
		StartCoroutine(LoadCoroutine(slot, quest_data, wave_id + 1));
	}

	private IEnumerator LoadCoroutine(int slot, QuestData quest_data, int next_wave)
	{
		string map_name = string.Empty;
		if (quest_data != null && next_wave >= 0 && next_wave < quest_data.param.Count)
		{
			map_name = quest_data.param[next_wave].map_name_;
		}
		if (slot >= 0 && slot < map_names_.Length) map_names_[slot] = map_name;
		SetSlotActive(slot, false);
		yield return null;
		is_end_ = true;
	}

	/// <summary>
	/// Makes slot scene_no the shown one (the other slot is hidden).
	/// </summary>
	public void changeScene()
	{
		for (int i = 0; i < scene_roots_.Length; i++) SetSlotActive(i, i == scene_no_);
	}

	/// <summary>
	/// Shows (visible) or hides slot at once.
	/// </summary>
	public void reset(int slot, bool visible)
	{
		is_end_ = false;
		SetSlotActive(slot, visible);
		is_end_ = true;
	}

	/// <summary>
	/// Reveals slot with a wipe; is_end turns true when it is over.
	/// </summary>
	public void wipeInScene(int slot)
	{
		is_end_ = false;
		StartCoroutine(WipeCoroutine(slot));
	}

	private IEnumerator WipeCoroutine(int slot)
	{
		float time = 0.0f;
		while (time < wipe_time_)
		{
			time += Time.deltaTime;
			yield return null;
		}
		SetSlotActive(slot, true);
		is_end_ = true;
	}

	private void SetSlotActive(int slot, bool active)
	{
		if (slot < 0 || slot >= scene_roots_.Length || scene_roots_[slot] == null) return;
		scene_roots_[slot].SetActive(active);
	}

	/// <summary>
	/// Forgets the stages.
	/// </summary>
	public void clear()
	{
		StopAllCoroutines();
		map_names_ = new string[2];
		is_end_ = true;
	}
}
