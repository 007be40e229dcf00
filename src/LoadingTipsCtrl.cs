using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loading screen with a tip: play() shows it over a background colour at a panel depth
/// (fading in when with_fade), is_play turns true once it covers the screen; stop() fades it out
/// and is_play turns false, is_end true. The tip is drawn by weight from the tips data.
/// </summary>
public class LoadingTipsCtrl : MonoBehaviour
{
	[SerializeField]
	private GameObject body_;

	[SerializeField]
	private UIPanel panel_;

	[SerializeField]
	private UIWidget background_;

	[SerializeField]
	private UILabel title_label_;

	[SerializeField]
	private UILabel message_label_;

	[SerializeField]
	private float fade_time_ = 0.3f;

	private bool is_play_ = false;
	private bool is_end_ = true;
	private bool with_fade_ = false;
	private Coroutine coroutine_;
	private TipsData.Param tip_;

	/// <summary>
	/// True while the tips cover the screen.
	/// </summary>
	public bool is_play { get { return is_play_; } }

	/// <summary>
	/// True once the tips are gone again (and before the first play).
	/// </summary>
	public bool is_end { get { return is_end_; } }

	/// <summary>
	/// The tip shown.
	/// </summary>
	public TipsData.Param tip { get { return tip_; } }

	void Awake()
	{
		if (body_ != null) body_.SetActive(false);
	}

	/// <summary>
	/// Shows the tips over color at panel depth depth.
	/// </summary>
	public void play(Color color, int depth, bool with_fade)
	{
		with_fade_ = with_fade;
		is_end_ = false;
		if (panel_ != null) panel_.depth = depth;
		if (background_ != null) background_.color = color;
		tip_ = ChooseTip();
		if (tip_ != null)
		{
			if (title_label_ != null) title_label_.text = tip_.title;
			if (message_label_ != null) message_label_.text = tip_.message;
		}
		if (body_ != null) body_.SetActive(true);
		Run(Fade(0.0f, 1.0f, true));
	}

	/// <summary>
	/// Hides the tips.
	/// </summary>
	public void stop()
	{
		if (is_end_) return;
		Run(Fade(1.0f, 0.0f, false));
	}

	private void Run(IEnumerator routine)
	{
		if (coroutine_ != null) StopCoroutine(coroutine_);
		coroutine_ = StartCoroutine(routine);
	}

	private IEnumerator Fade(float from, float to, bool showing)
	{
		if (with_fade_ && fade_time_ > 0.0f)
		{
			float time = 0.0f;
			while (time < fade_time_)
			{
				time += Time.unscaledDeltaTime;
				SetAlpha(Mathf.Lerp(from, to, Mathf.Clamp01(time / fade_time_)));
				yield return null;
			}
		}
		SetAlpha(to);
		coroutine_ = null;
		if (showing)
		{
			is_play_ = true;
		}
		else
		{
			if (body_ != null) body_.SetActive(false);
			is_play_ = false;
			is_end_ = true;
		}
	}

	private void SetAlpha(float alpha)
	{
		if (panel_ != null) panel_.alpha = alpha;
	}

	private TipsData.Param ChooseTip()
	{
		TipsData tips_data = GameSystem.instance.tips_data;
		if (tips_data == null || tips_data.param_list == null || tips_data.param_list.Count == 0) return null;
		List<TipsData.Param> list = tips_data.param_list;
		int total = 0;
		foreach (TipsData.Param p in list) total += Mathf.Max(0, p.weight);
		if (total <= 0) return list[Random.Range(0, list.Count)];
		int pick = Random.Range(0, total);
		foreach (TipsData.Param p in list)
		{
			pick -= Mathf.Max(0, p.weight);
			if (pick < 0) return p;
		}
		return list[list.Count - 1];
	}
}
