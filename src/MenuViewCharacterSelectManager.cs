using UnityEngine;

/// <summary>
/// The character select of the character view (its "Select" state): the user's characters
/// (MenuViewSelectWindowController's list of ViewCharacterIcon, each lit while its character is on
/// the stage). A tap puts the character on the stage, on the first free place of the grid, once
/// its costumes, accessories and poses are known (getViewCostume, for the dress-up window), or
/// takes it off and frees its place. At most four characters stand on the stage.
/// </summary>
public class MenuViewCharacterSelectManager : MenuSelectIconUnitManager
{
	private CharacterViewMain main_;
	private getViewCostume api_ = new getViewCostume();
	private bool is_placing_ = false;

	protected override void Start()
	{
		main_ = GameObject.Find("CharacterViewMain").GetComponent<CharacterViewMain>();
		base.Start();
	}

	/// <summary>
	/// The character list has no tabs.
	/// </summary>
	protected override void CreateTub()
	{
	}

	public override void PrimaryPushUnit(MenuSelectUnit tap_unit)
	{
		ViewCharacterIcon icon = tap_unit.GetComponent<ViewCharacterIcon>();
		if (icon == null || icon.data_ == null) return;
		int character_id = icon.data_.id;
		ViewModeCharacterManager characters = main_.change_character_;
		if (characters.chara_active_dictionary_[character_id])
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0004");
			main_.arrangement_service_.ReleasePosition(character_id);
			characters.DeleteChara(character_id);
		}
		else if (characters.total_count_ < 4 && !is_placing_)
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
			is_placing_ = true;
			api_.Init();
			api_.call_back_ = () =>
			{
				is_placing_ = false;
				int[] pos = main_.arrangement_service_.GetInitialPosition();
				main_.arrangement_service_.SetPosition(pos, character_id);
				characters.MakeChara(character_id, pos[0], pos[1]);
				main_.LoadVoise(character_id);
				window_.ResetIcon();
			};
			api_.Request(character_id);
		}
		else
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
		}
		// The marks follow the stage.
		window_.ResetIcon();
	}
}
