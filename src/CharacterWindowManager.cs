using System;
using UnityEngine;

/// <summary>
/// Detail of a character: its costume and weapon windows (a player's set, or an enemy shown by
/// its costume id and level). The close callback runs when the windows have closed.
/// </summary>
public class CharacterWindowManager : MenuPrefabBase
{
	[SerializeField]
	private CostumeWindowManager costume_window_;

	[SerializeField]
	private WeaponWindowManager weapon_window_;

	private Action close_call_back_;

	public UserEquipParam weapon { get; private set; }
	public UserEquipParam costume { get; private set; }

	public void Start()
	{
		if (costume_window_ != null) costume_window_.Start();
		if (weapon_window_ != null) weapon_window_.Start();
	}

	/// <summary>
	/// Shows a character wearing costume and holding weapon (either may be null).
	/// </summary>
	public void SetWindowData(UserEquipParam weapon, UserEquipParam costume, Action close_call_back)
	{
		this.weapon = weapon;
		this.costume = costume;
		close_call_back_ = close_call_back;
		Start();
		if (costume != null && costume_window_ != null)
		{
			costume_window_.SetCallBack(OnClosed);
			costume_window_.SetWindowData(costume);
		}
		if (weapon != null && weapon_window_ != null)
		{
			weapon_window_.SetCallBack(costume != null ? null : (Action)OnClosed);
			weapon_window_.SetWindowData(weapon);
		}
	}

	/// <summary>
	/// Shows an enemy: its costume master id at level.
	/// </summary>
	public void SetWindowData(int enemy_id, int level)
	{
		UserEquipParam param = new UserEquipParam();
		param.id = enemy_id;
		param.level = level;
		SetWindowData(null, param, null);
	}

	private void OnClosed()
	{
		if (close_call_back_ != null) close_call_back_();
	}
}
