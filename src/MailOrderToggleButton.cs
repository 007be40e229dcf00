/*
 * Links a two-state toggle to the holder's descending-order flag; on spawn the toggle is set from
 * the flag (the ascending index, or toggleIndexMax minus it, so with max 1 and ascending index 0
 * descending shows index 1), and any index other than the ascending one is read back as
 * descending.
 */
using UnityEngine;

/// <summary>
/// 降順かどうかを表すトグル
/// </summary>
public class MailOrderToggleButton : MonoBehaviour {

	[SerializeField, Header("昇順にあたるindex")]
	int toggle_index_of_ascend_;

	[SerializeField]
	Common.UI.ToggleButtonMessaege toggle_button_;

  [SerializeField]
  string sound_on_push_ = string.Empty;

  MailListHolder holder_;

  void OnSpawned() {
    holder_ = GetComponentInParent<MailListHolder>();

    var index = !holder_.order_by_descend 
      ? toggle_index_of_ascend_
    : toggle_button_.toggleIndexMax  - toggle_index_of_ascend_;

    toggle_button_.toggleIndex = index;
  }

  void OnDespawned() {
    holder_ = null;
  }

	/// <summary>
	/// 昇順・降順のトグルが押された時
	/// </summary>
	void OnToggled() {
    if (sound_on_push_ != string.Empty) {
      GameSystem.instance.sound_ctrl.PlaySE(sound_on_push_, false);
    }

		// The holder reacts to this flag; the list window sees the change through the holder's
		// order version.
		holder_.order_by_descend = (toggle_button_.toggleIndex != toggle_index_of_ascend_);
	}

}
