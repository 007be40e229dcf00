/*
 * Page indicator that is tinted white when its page is on and black otherwise.
 */
using UnityEngine;

public class MenuGachaNewPagePlate : MenuPrefabBase
{
	[SerializeField]
	private UISprite page_;

	public void SetPageOn(bool in_on)
	{
		Color col;

		if (in_on) {
			col = new Color (1.0f, 1.0f, 1.0f);
		} else {
			col = new Color (0.0f, 0.0f, 0.0f);
		}

		page_.color = col;
	}
}
