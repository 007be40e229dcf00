/*
 * Binds the battle-motion skip option to a two-state toggle. Index 0 means skipping is on and
 * index 1 means it is off, and each toggle writes the choice straight into user_param.
 */
using UnityEngine;
using Common.UI;

public class OptionCutBattleProductionButton : MonoBehaviour
{
	private DataSystem data_system { get { return GameSystem.instance.data_system; } }

	[SerializeField]
	private ToggleButtonMessaege toggle_button_;
	private const int kOn_ = 0;
	private const int kOff_ = 1;

	void Start()
	{
		toggle_button_.toggleIndex = (data_system.user_param.skip_battle_motion ? kOn_ : kOff_);
	}

	void Toggled()
	{
		data_system.user_param.skip_battle_motion = (toggle_button_.toggleIndex == kOn_);
	}
}
