/*
 * Sets the holder's prioritized sort key from the toggle: the current toggle index picks the key
 * at the same position in sortkey_of_indexes_, so the list needs one entry for every index the
 * toggle can reach.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// メールの並びを切り替えるトグル
/// </summary>
public class MailSortToggleButton : MonoBehaviour {

	[SerializeField]
	Common.UI.ToggleButtonMessaege toggle_button_;

	[SerializeField]
	List<MailListHolder.MailSortKey> sortkey_of_indexes_;

  [SerializeField]
  string sound_on_push_ = string.Empty;

  MailListHolder holder_;

  void OnSpawned() {
    holder_ = GetComponentInParent<MailListHolder>();
  }

  void OnDespawned() {
    holder_ = null;
  }

	/// <summary>
	/// トグルが押された時
	/// </summary>
	void OnToggled() {
    if (sound_on_push_ != string.Empty) {
      GameSystem.instance.sound_ctrl.PlaySE(sound_on_push_, false);
    }

		var sortkey = sortkey_of_indexes_ [toggle_button_.toggleIndex];
		// The holder reacts to this key; the list window sees the change through the holder's
		// order version.
		holder_.prioritized_sort_key = sortkey;
	}

}
