using UnityEngine;

/// <summary>
/// Shows an amount of one cost kind with its icon: the player's holding (ShowHolding) or the
/// amount given to it (ShowArgument).
/// </summary>
public class CostAmount : MonoBehaviour
{
	public enum Mode
	{
		ShowHolding,
		ShowArgument,
	}

	public Mode mode_ = Mode.ShowHolding;

	[SerializeField]
	private UILabel amount_label_;

	[SerializeField]
	private UISprite kind_icon_;

	//CostKind順のアイコンスプライト名
	private static readonly CommonCostUI.CostKind[] kKindOrder =
	{
		CommonCostUI.CostKind.Stamina, CommonCostUI.CostKind.BattlePoint, CommonCostUI.CostKind.StrengthenStone,
		CommonCostUI.CostKind.MagicStone, CommonCostUI.CostKind.SpeedrunPoint,
	};
	[SerializeField]
	private string[] kind_sprite_names_ = new string[0];

	private CommonCostUI.CostKind show_kind_ = CommonCostUI.CostKind.Stamina;
	private int amount_ = 0;

	/// <summary>
	/// The kind shown; in ShowHolding mode setting it reads the holding again.
	/// </summary>
	public CommonCostUI.CostKind show_kind
	{
		get { return show_kind_; }
		set
		{
			show_kind_ = value;
			int index = System.Array.IndexOf(kKindOrder, value);
			if (kind_icon_ != null && kind_sprite_names_ != null && index < kind_sprite_names_.Length)
			{
				kind_icon_.spriteName = kind_sprite_names_[index];
			}
			Refresh();
		}
	}

	/// <summary>
	/// The amount shown in ShowArgument mode.
	/// </summary>
	public int amount
	{
		get { return amount_; }
		set
		{
			amount_ = value;
			Refresh();
		}
	}

	void OnEnable()
	{
		Refresh();
	}

	/// <summary>
	/// Shows the given amount (a new holding after a purchase).
	/// </summary>
	public void UpdateAmount(int value)
	{
		amount_ = value;
		SetLabel(value);
	}

	/// <summary>
	/// Shows the holding (ShowHolding) or the set amount (ShowArgument).
	/// </summary>
	public void Refresh()
	{
		if (mode_ == Mode.ShowHolding)
		{
			if (GameSystem.instance == null || GameSystem.instance.data_system == null) return;
			amount_ = CommonCostUI.CostKindUtility.Holding(show_kind_);
		}
		SetLabel(amount_);
	}

	private void SetLabel(int value)
	{
		if (amount_label_ != null) amount_label_.text = value.ToString();
	}
}
