/*
 * Lists the option entries. Download and cache-clear buttons advance the state with their own
 * names. The config button opens a ConfigPopup that is spawned once and reused, and the scroll
 * collider stays disabled while the popup is open.
 */
using UnityEngine;

public class OptionMenuList : MenuPrefabBase
{
	ConfigPopup config_popup_ = null;
	[SerializeField]
	Transform config_popup_prefab_ = null;
	[SerializeField]
	BoxCollider scroll_collider_ = null;

	void PushConfigButton()
	{
		scroll_collider_.enabled = false;

		if (config_popup_ == null)
		{
			var obj = GameSystem.instance.pool_system.Spawn("Menu", config_popup_prefab_, Vector3.zero, Quaternion.identity, transform);
			obj.localPosition = Vector3.zero;

			config_popup_ = obj.gameObject.GetComponent<ConfigPopup>();
			config_popup_.Init(false);
		}

		// The close handler is added on each open and removed in ConfigPopupCloseCallback, so only
		// one subscription exists per open.
		config_popup_.close_callback += ConfigPopupCloseCallback;
		config_popup_.Open();
	}

	void ConfigPopupCloseCallback()
	{
		config_popup_.close_callback -= ConfigPopupCloseCallback;
		this.scroll_collider_.enabled = true;
    }

	void PushDownloadButton()
	{
		NextState("DownloadButton");
	}

	void PushCacheClearButton()
	{
		NextState("ClearCacheButton");
	}
}
