/*
 * Shows a rarity number as text on a label.
 */
using UnityEngine;

public class MenuGachaRarity : MenuPrefabBase
{
	[SerializeField]
	private UILabel rarity_label_;

	public void SetRarity(int in_rarity) {
		rarity_label_.text = in_rarity.ToString().ToUpper();
	}
}
