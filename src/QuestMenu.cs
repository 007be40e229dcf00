using System;
using UnityEngine;

/// <summary>
/// The in-quest menu button: Open shows it for a scene type, Close hides it. Pushed, it opens
/// the retire popup; yes calls callBack_retire, no closes the popup and calls callBack_close.
/// </summary>
public class QuestMenu : BattleUIBase
{
	public enum ScenType
	{
		BATTLE = 0,
		ADVENTURE = 1,
		QUEST = 2,
	}

	[SerializeField]
	private GameObject body_;

	[SerializeField]
	private Common.UI.ButtonObj menu_button_;

	[SerializeField]
	private Transform retire_popup_prefab_;

	public Action callBack_retire;
	public Action callBack_close;

	private ScenType scen_type_ = ScenType.BATTLE;
	private RetirePopup retire_popup_;
	private bool is_open_ = false;

	public ScenType scen_type { get { return scen_type_; } }
	public bool is_open { get { return is_open_; } }

	void Awake()
	{
		// The retire popup is spawned under "QuestMenu" (also in a battle, which has no quest pools).
		GameSystem.instance.pool_system.CreateTag("QuestMenu");
		if (menu_button_ != null) menu_button_.SetDefaultMessage(gameObject, "PushMenuButton");
	}

	/// <summary>
	/// Shows the menu button for scen_type.
	/// </summary>
	public void Open(ScenType scen_type)
	{
		scen_type_ = scen_type;
		is_open_ = true;
		if (body_ != null) body_.SetActive(true);
		if (menu_button_ != null) menu_button_.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the menu button (and the popup).
	/// </summary>
	public void Close()
	{
		is_open_ = false;
		ClosePopup();
		if (body_ != null) body_.SetActive(false);
		if (menu_button_ != null) menu_button_.gameObject.SetActive(false);
	}

	public void PushMenuButton()
	{
		if (!is_open_ || retire_popup_ != null || retire_popup_prefab_ == null) return;
		GameSystem game_system = GameSystem.instance;
		game_system.sound_ctrl.PlaySE("se_co_0006");
		Transform popup = game_system.pool_system.Spawn("QuestMenu", retire_popup_prefab_, Vector3.zero, Quaternion.identity, transform);
		if (popup == null) return;
		popup.localPosition = Vector3.zero;
		retire_popup_ = popup.GetComponent<RetirePopup>();
		if (retire_popup_ == null) return;
		retire_popup_.ok_call_back_ = OnRetire;
		retire_popup_.no_call_back_ = OnCancel;
		retire_popup_.Open();
	}

	private void OnRetire()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
		ClosePopup();
		if (callBack_retire != null) callBack_retire();
	}

	private void OnCancel()
	{
		ClosePopup();
		if (callBack_close != null) callBack_close();
	}

	private void ClosePopup()
	{
		if (retire_popup_ == null) return;
		RetirePopup popup = retire_popup_;
		retire_popup_ = null;
		popup.Close(() => GameSystem.instance.pool_system.Despawn("QuestMenu", popup.transform, 0.0f));
	}
}
