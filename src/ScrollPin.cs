/*
 * Colours a page pin white when its page is centred, black otherwise.
 */
using UnityEngine;

public class ScrollPin : MonoBehaviour 
{
	[SerializeField] private UISprite pin_sprite_;

	public void SetPinColor(bool page_active)
	{
		if (page_active)
		{
			pin_sprite_.color = Color.white;
		}
		else
		{
			pin_sprite_.color = Color.black;
		}
	}
}
