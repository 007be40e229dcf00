/*
 * Name entry popup. On enable it fills the label with the entered name, or with a random one from
 * a fixed list if none was entered yet. Each frame the decide button is enabled and drawn white
 * only while the label has non-blank text, otherwise it is disabled and gray. Decide stores the
 * label text and closes, and cancel rolls a new random name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TitleNamePopup : PopupBase
{
	[SerializeField]
	UILabel input_label_;
	[SerializeField]
	NativeKeyboard keyboard_;
	[SerializeField]
	GameObject decide_button_;

	public string entered_name = string.Empty;

	protected void OnEnable()
	{
		// A name already stored is kept when the popup is reopened.
		if (entered_name == string.Empty)
		{
			entered_name = RandomName();
		}
		input_label_.text = entered_name;
		transform.localScale = new Vector3(1f, 0f, 1f);
	}

	void LateUpdate()
	{
		// Whitespace-only text counts as empty, so "   " keeps the button disabled.
		bool has_char = (input_label_.text.Trim().Length > 0);
		BoxCollider b = decide_button_.GetComponent<BoxCollider>();
		// Widget colors are changed only when the collider state flips, not every frame.
		if (b.enabled != has_char)
		{
			b.enabled = has_char;

			UIWidget[] widgets = decide_button_.GetComponentsInChildren<UIWidget>();
			foreach (UIWidget w in widgets)
			{
				w.color = (has_char ? Color.white : Color.gray);
			}
		}
	}

	void PushDecide()
	{
		game_system.button_system.state = ButtonState.Off;
		// The stored name is the raw label text, not trimmed.
		entered_name = input_label_.text;
		Close();
	}

	void PushCancel()
	{
		input_label_.text = RandomName();
	}
	
	string RandomName()
	{
		List<string> names = new List<string>();
		names.Add("アオバ");
		names.Add("アスカ");
		names.Add("アユム");
		names.Add("イサミ");
		names.Add("アサヒ");
		names.Add("イツキ");
		names.Add("カガミ");
		names.Add("カナメ");
		names.Add("クロノ");
		names.Add("カツミ");
		names.Add("シオン");
		names.Add("シイナ");
		names.Add("セナ");
		names.Add("ソラ");
		names.Add("ナナセ");
		names.Add("ツバサ");
		names.Add("ハヅキ");
		names.Add("ナナオ");
		names.Add("ヒビキ");
		names.Add("ヒカル");
		names.Add("ホムラ");
		names.Add("ミナミ");
		names.Add("ヤクモ");
		names.Add("マコト");
		names.Add("ヤマト");
		names.Add("ユウキ");
		names.Add("ミライ");
		names.Add("ユウリ");
		names.Add("ヨミ");
		names.Add("ルイ");
		names.Add("レイ");
		names.Add("レン");

		// The integer Random.Range excludes its upper bound, so the index is 0 to 31 for these 32
		// names.
		return names[UnityEngine.Random.Range(0, names.Count)];
	}
}
