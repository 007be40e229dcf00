/*
 * Memoria tab that shows a name and info text fetched by key from the TextManager, and can be
 * locked. When is_open_ is false as the tab is enabled, it shows the not-open plate, disables its
 * collider and greys its sprite.
 */
using UnityEngine;

namespace MenuMemoria
{
	//メモリア用タブ
	public class MemoriaTabButton : TabController
	{
		[SerializeField, Header("Memoria")]
		private UILabel tab_name_ = null;
		[SerializeField]
		private UILabel tab_info_ = null;

		[SerializeField]
		private GameObject not_open_plate_ = null;

		public int need_id_ = 0;
		public bool is_default_open_ = true; //初期から開放されているか
		public bool is_open_ = true; //足りていない場合ロック

		public void SetName(string key)
		{
			string text = GetKeyText(key);
			// A missing or empty text leaves the label's current text.
			if (string.IsNullOrEmpty(text)) return;

			tab_name_.text = text;
		}

		private void OnEnable()
		{
			// is_open_ is read only on enable, so an already active tab does not lock until it is
			// enabled again.
			if (is_open_ == false)
			{
				not_open_plate_.SetActive(true);
				base.gameObject.GetComponent<BoxCollider>().enabled = false;
				// 73/255 in every channel gives a dark grey.
				base.gameObject.GetComponent<UISprite>().color = new Color(73 / 255f, 73 / 255f, 73 / 255f);
			}
		}

		public void SetFlavor(string key)
		{
			string text = GetKeyText(key);
			if (string.IsNullOrEmpty(text)) return;

			tab_info_.text = text;
		}

		private string GetKeyText(string key)
		{
			TextManager text_manager = GameSystem.instance.text_manager;
			TextManager.TextData text_data = text_manager.GetTextData(key);
			if (text_data == null) return string.Empty;

			return text_data.text;
		}
	}
}
