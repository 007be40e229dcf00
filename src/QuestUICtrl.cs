using System.Collections;
using UnityEngine;

/// <summary>
/// The quest screen's UI: the quest title and the wave counter ("wave/last"). load readies it
/// for a quest (is_load), UIopen and UIclose show and hide it.
/// </summary>
public class QuestUICtrl : MonoBehaviour
{
	[SerializeField]
	private GameObject body_;

	[SerializeField]
	private UILabel wave_label_;

	private QuestData quest_data_;
	private int wave_count_ = 0;
	private bool is_load_ = false;

	public bool is_load { get { return is_load_; } }

	/// <summary>
	/// The wave shown.
	/// </summary>
	public int wave_count
	{
		get { return wave_count_; }
		set
		{
			wave_count_ = value;
			ShowWave();
		}
	}

	public void load(QuestData quest_data)
	{
		quest_data_ = quest_data;
		is_load_ = false;
		StartCoroutine(LoadCoroutine());
	}

	private IEnumerator LoadCoroutine()
	{
		yield return null;
		ShowWave();
		is_load_ = true;
	}

	public void UIopen()
	{
		if (body_ != null) body_.SetActive(true);
	}

	public void UIclose()
	{
		if (body_ != null) body_.SetActive(false);
	}

	private void ShowWave()
	{
		if (wave_label_ == null) return;
		// The floor's waves: the quest's entries less its start and its end.
		int last = quest_data_ != null ? Mathf.Max(0, quest_data_.param.Count - 2) : 0;
		wave_label_.text = wave_count_ + "/" + last;
	}

	public void clear()
	{
		StopAllCoroutines();
		is_load_ = false;
		UIclose();
	}
}
