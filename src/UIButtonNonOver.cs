/*
 * Button that overrides the hover handler with an empty body, so the base hover handling never
 * runs.
 */
using UnityEngine;
//ホバー時に文字色が変わらない(ワンクッション目を挟む)ButtonScript
public class UIButtonNonOver : UIButton
{
	protected override void OnHover (bool isOver)
	{
	}
}
