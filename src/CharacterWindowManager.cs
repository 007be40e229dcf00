using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Detail of a character: its costume and weapon windows (a player's set), or an enemy's detail. The close
/// callback runs when the windows have closed.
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
	/// Shows a character wearing costume and holding weapon (either may be null): the costume's window, then the
	/// weapon's once it has closed (each window keeps the button state it opened in, so they take turns).
	/// </summary>
	public void SetWindowData(UserEquipParam weapon, UserEquipParam costume, Action close_call_back)
	{
		this.weapon = weapon;
		this.costume = costume;
		close_call_back_ = close_call_back;
		Start();
		if (costume != null && costume_window_ != null)
		{
			// The costume's window gives the button state back after its callback: the weapon's opens a frame later.
			costume_window_.SetCallBack(() => StartCoroutine(OpenWeaponLater()));
			costume_window_.SetWindowData(costume);
		}
		else
		{
			OpenWeapon();
		}
	}

	private IEnumerator OpenWeaponLater()
	{
		yield return null;
		OpenWeapon();
	}

	private void OpenWeapon()
	{
		if (weapon != null && weapon_window_ != null)
		{
			weapon_window_.SetCallBack(OnClosed);
			weapon_window_.SetWindowData(weapon);
		}
		else
		{
			OnClosed();
		}
	}

	/// <summary>
	/// Shows an enemy at level: the enemy detail (name, icon and skills) of the SkillInformationWindow on this object.
	/// </summary>
	public void SetWindowData(int enemy_id, int level)
	{
		GetComponent<SkillInformationWindow>().Open(enemy_id, level);
	}

	private void OnClosed()
	{
		if (close_call_back_ != null) close_call_back_();
	}
}
