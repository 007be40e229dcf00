using System;
using UnityEngine;

/// <summary>
/// The page that finds a user by friend code: the code typed into the input label goes to the find
/// callback when the search button is pushed (an empty code is ignored).
/// </summary>
public class FindFriendWindow : MonoBehaviour
{
	//入力されたコード
	[SerializeField]
	private UILabel input_label_;

	[SerializeField]
	private Common.UI.ButtonObj search_button_;

	[SerializeField]
	private UILabel own_code_label_;

	private Action<string> on_find_;

	public void Initialize(Action<string> on_find)
	{
		on_find_ = on_find;
		if (search_button_ != null) search_button_.SetDefaultMessage(gameObject, "PushSearchButton");
		if (own_code_label_ != null) own_code_label_.text = GameSystem.instance.data_system.user_param.friend_id;
		if (input_label_ != null) input_label_.text = string.Empty;
	}

	public void PushSearchButton()
	{
		string code = input_label_ != null ? input_label_.text : string.Empty;
		if (string.IsNullOrEmpty(code)) return;
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
		if (on_find_ != null) on_find_(code.Trim());
	}
}
