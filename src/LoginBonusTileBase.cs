using UnityEngine;

/// <summary>
/// A login bonus tile: shows the icon of the item IconMasterId on commit.
/// </summary>
public class LoginBonusTileBase : InvalidatingComponentBase
{
	[SerializeField]
	private MenuCommonIcon icon_;

	[SerializeField]
	private UILabel name_label_;

	public int IconMasterId { get; set; }

	protected override void CommitProperties()
	{
		if (IconMasterId <= 0) return;
		if (icon_ != null) icon_.SetIcon(IconMasterId, false);
		if (name_label_ != null) name_label_.text = Utility.GetName(IconMasterId);
	}
}
