using UnityEngine;

/// <summary>
/// The character select of the character view (its "Select" state): the user's characters
/// (MenuViewSelectWindowController's list of ViewCharacterIcon, each lit while its character is on
/// the stage). A tap puts the character on the stage, on the first free place of the grid, or
/// takes it off and frees its place. At most four characters stand on the stage.
/// </summary>
public class MenuViewCharacterSelectManager : MenuSelectIconUnitManager
{
	private CharacterViewMain main_;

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
		else if (characters.total_count_ < 4)
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
			int[] pos = main_.arrangement_service_.GetInitialPosition();
			main_.arrangement_service_.SetPosition(pos, character_id);
			characters.MakeChara(character_id, pos[0], pos[1]);
		}
		else
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
		}
		// The marks follow the stage.
		window_.ResetIcon();
	}
}
