using UnityEngine;

/// <summary>
/// A day of a login bonus: the day, the quantity and whether it is received (today's tile
/// plays the "got" animation when animations are on).
/// </summary>
public class LoginBonusTile : LoginBonusTileBase
{
	[SerializeField]
	private UILabel days_label_;

	[SerializeField]
	private UILabel quantity_label_;

	//受取済みの印
	[SerializeField]
	private GameObject cleared_mark_;

	[SerializeField]
	private ScaleAnimation got_animation_;

	public int Days { get; set; }
	public int Quantity { get; set; }
	public LoginBonusData.ClearState Cleared { get; set; }

	/// <summary>
	/// Whether today's tile animates.
	/// </summary>
	public bool EnableAnimation { get; set; }

	public LoginBonusTile()
	{
		EnableAnimation = true;
	}

	/// <summary>
	/// Plays the "got" animation whatever the settings.
	/// </summary>
	public void StartAnimationForcely()
	{
		if (cleared_mark_ != null) cleared_mark_.SetActive(true);
		if (got_animation_ != null) got_animation_.play();
	}

	protected override void CommitProperties()
	{
		base.CommitProperties();
		if (days_label_ != null) days_label_.text = Days.ToString();
		if (quantity_label_ != null) quantity_label_.text = "×" + Quantity;
		if (cleared_mark_ != null)
		{
			bool got = Cleared == LoginBonusData.ClearState.AlreadyCleared
			           || (Cleared == LoginBonusData.ClearState.Clear && !EnableAnimation);
			cleared_mark_.SetActive(got);
		}
	}
}
