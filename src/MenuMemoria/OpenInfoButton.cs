/*
 * Opens a costume or weapon detail window for the held memoria when the button fires, and tears it
 * down when the window reports that it has closed. SetOpenMemoria must run first. Send does
 * nothing without a memoria, while this button's window is still open, or while the shared button
 * manager flags a send in progress; otherwise it sets that flag itself. OpenWindow picks the
 * prefab by kind, spawns it from the Menu pool under parent_ or this button's parent, and hands
 * EndWindow to the window as its close callback.
 */
using System;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// The button that opens the detail window of one memoria (a costume or weapon window spawned
	/// under parent_). open_ runs when the window opens, end_ when it has been closed.
	/// </summary>
	public class OpenInfoButton : Common.UI.ButtonObj
	{
		public Transform parent_;

		[SerializeField]
		private Transform weapon_window_prefab_;

		[SerializeField]
		private Transform costume_window_prefab_;

		private UserEquipParam param_;
		private Action open_;
		private Action end_;
		private Transform window_;

		public UserEquipParam param { get { return param_; } }

		public void SetOpenMemoria(UserEquipParam param, Action open, Action end)
		{
			param_ = param;
			open_ = open;
			end_ = end;
		}

		protected override void Send()
		{
			if (param_ == null || window_ != null) return;
			ButtonManager button_manager = GameSystem.instance.button_manager;
			if (button_manager.send_button_) return;
			button_manager.send_button_ = true;
			OpenWindow();
		}

		private void OpenWindow()
		{
			bool is_costume = param_.kind_ == MemoriaKind.Costume;
			Transform prefab = is_costume ? costume_window_prefab_ : weapon_window_prefab_;
			// With no prefab for the kind, nothing opens and open_ is not called.
			if (prefab == null) return;

			MemoriaSoundManager.PlaySeSelect();
			window_ = GameSystem.instance.pool_system.Spawn("Menu", prefab, Vector3.zero, Quaternion.identity, parent_ != null ? parent_ : transform.parent);
			window_.localPosition = Vector3.zero;
			window_.localScale = Vector3.one;

			if (is_costume)
			{
				CostumeWindowManager manager = window_.GetComponent<CostumeWindowManager>();
				manager.SetCallBack(EndWindow);
				// SetCallBack and Start run before SetWindowData, so the manager gets the data
				// only after it has been set up.
				manager.Start();
				manager.SetWindowData(param_);
			}
			else
			{
				WeaponWindowManager manager = window_.GetComponent<WeaponWindowManager>();
				manager.SetCallBack(EndWindow);
				manager.Start();
				manager.SetWindowData(param_);
			}
			if (open_ != null) open_();
		}

		private void EndWindow()
		{
			// A second close call after the window is already gone does nothing.
			if (window_ == null) return;
			WeaponWindowManager weapon = window_.GetComponent<WeaponWindowManager>();
			if (weapon != null) weapon.DeSpawnWindow();
			CostumeWindowManager costume = window_.GetComponent<CostumeWindowManager>();
			if (costume != null) costume.DeSpawnWindow();
			GameSystem.instance.pool_system.Despawn("Menu", window_, 0.0f);
			// window_ is cleared before end_ runs, so from then on the button can open a window
			// again.
			window_ = null;
			if (end_ != null) end_();
		}
	}
}
