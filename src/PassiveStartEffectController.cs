using UnityEngine;

/// <summary>
/// 友情スキル発動演出
/// The screen effect shown while a passive (friendship) skill plays: on at its start, off when
/// the camera goes back.
/// </summary>
public class PassiveStartEffectController : BattleUIBase
{
	[SerializeField]
	private GameObject effect_body_;

	[SerializeField]
	private string start_se_name_ = string.Empty;

	/// <summary>
	/// True while the effect is shown.
	/// </summary>
	public bool is_play { get; private set; }

	protected override void Start()
	{
		base.Start();
		SetEffectActive(false);
	}

	/// <summary>
	/// 演出開始
	/// </summary>
	public void PassiveStartEffectInit()
	{
		SetEffectActive(true);
		if (!string.IsNullOrEmpty(start_se_name_))
		{
			GameSystem.instance.sound_ctrl.PlaySE(start_se_name_, false);
		}
	}

	/// <summary>
	/// 演出終了
	/// </summary>
	public void PassiveStartEffectDelete()
	{
		SetEffectActive(false);
	}

	public override void OnSceneChange()
	{
		SetEffectActive(false);
	}

	private void SetEffectActive(bool active)
	{
		is_play = active;
		if (effect_body_ != null)
		{
			effect_body_.SetActive(active);
		}
	}
}
