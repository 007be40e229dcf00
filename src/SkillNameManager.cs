using System.Collections;
using UnityEngine;

/// <summary>
/// スキル名の表示
/// Shows the name of the skill being used in a banner for a short while.
/// </summary>
public class SkillNameManager : BattleUIBase
{
	[SerializeField]
	private GameObject body_;

	[SerializeField]
	private UILabel skill_name_label_;

	[SerializeField]
	private float display_time_ = 1.5f;

	private Coroutine close_co_;

	/// <summary>
	/// The name shown now; empty while the banner is closed.
	/// </summary>
	public string current_name { get; private set; }

	public bool is_open
	{
		get { return body_ != null && body_.activeSelf; }
	}

	protected override void Start()
	{
		base.Start();
		Close();
	}

	/// <summary>
	/// Shows skill_name; a new name replaces the one shown and restarts the display time.
	/// </summary>
	public void Open(string skill_name)
	{
		current_name = skill_name ?? string.Empty;
		if (skill_name_label_ != null)
		{
			skill_name_label_.text = current_name;
		}
		if (body_ != null)
		{
			body_.SetActive(true);
		}
		if (close_co_ != null)
		{
			StopCoroutine(close_co_);
		}
		if (gameObject.activeInHierarchy)
		{
			close_co_ = StartCoroutine(CloseCoroutine());
		}
	}

	public void Close()
	{
		if (close_co_ != null)
		{
			StopCoroutine(close_co_);
			close_co_ = null;
		}
		current_name = string.Empty;
		if (body_ != null)
		{
			body_.SetActive(false);
		}
	}

	private IEnumerator CloseCoroutine()
	{
		yield return new WaitForSeconds(display_time_);
		close_co_ = null;
		Close();
	}

	public override void OnSceneChange()
	{
		Close();
	}
}
