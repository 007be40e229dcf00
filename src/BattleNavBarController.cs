/*
 * Sets the battle nav bar's label to the given text.
 */
using UnityEngine;

public class BattleNavBarController : BattleUIBase
{
	[SerializeField] private UILabel  label_text_;

	public void SetText( string text)
	{
		label_text_.text = text;
	}
}
