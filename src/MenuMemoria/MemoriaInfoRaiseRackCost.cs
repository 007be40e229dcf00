/*
 * Shows one material slot for raising rack. Awake fetches the ButtonReferer on the icon, and
 * button_callback and button_function_state read and write through it. SetData shows the not-set
 * state when master_id is 0 or less. Otherwise it shows name, level and rack, and picks
 * notification text according to whether the id is an item or an equipment.
 */
using System;

using UnityEngine;

namespace MenuMemoria
{
	public class MemoriaInfoRaiseRackCost : MemoriaInfoBase
	{
		#region Inspector
		[SerializeField]
		private LocalizerTextkeyPair level_label_;
		[SerializeField]
		private LocalizerTextkeyPair item_name_label_;
		[SerializeField]
		private LocalizerTextkeyPair rack_label_;
		[SerializeField]
		private LocalizeUILabel notification_localizer_;

		[SerializeField]
		private string notification_text_key_by_equip_;
		[SerializeField]
		private string notification_text_key_by_stone_;
		[SerializeField]
		private string notification_text_key_not_set_;

		[SerializeField]
		private UISprite plus_icon;
		#endregion

		#region Private
		private ButtonReferer icon_button_;
		#endregion

		#region Public
		public Action<bool> button_callback
		{
			get { return icon_button_.callback; }
			set { icon_button_.callback = value; }
		}
		#endregion

		protected override void Awake()
		{
			base.Awake();
			// icon_button_ stays null until this runs, so the button properties work only after
			// Awake.
			this.icon_button_ = this.common_icon_instances_[0].GetComponent<ButtonReferer>();
			this.plus_icon.enabled = true;
		}

		public bool button_function_state
		{
			get { return icon_button_.button_obj.function_state; }
			set { icon_button_.button_obj.function_state = value; }
		}

		#region Setter
		public void SetData(int master_id, int level, int rack)
		{
			this.common_icon_instances_[0].SetIcon(master_id, false);

			if (master_id <= 0)
			{
				this.item_name_label_.SetData(0);
				this.level_label_.SetData(0);
				this.rack_label_.SetData(0);

				this.plus_icon.enabled = true;
				this.notification_localizer_.Key = notification_text_key_not_set_;
				return;
			}

			this.item_name_label_.SetFixedKey(Utility.GetName(master_id));
			this.level_label_.SetData(level);
			this.rack_label_.SetData(rack);

			this.plus_icon.enabled = false;
			// Item-type ids use the stone text. Every other id uses the equipment text, which also
			// gets the rack inserted.
			bool is_item = Utility.GetDictionaryKind_Enum(master_id) == GameDefine.TYPE.ITEM_TYPE_ITEM;
			this.notification_localizer_.Key = is_item ? notification_text_key_by_stone_ : notification_text_key_by_equip_;

			if (!is_item)
			{
				this.notification_localizer_.InsertText = new string[] { rack.ToString() };
			}
		}
		#endregion
	}
}
