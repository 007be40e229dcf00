/*
 * Icon base that sets the icon sprite by name and toggles a separate selection marker object.
 */
using UnityEngine;

public class MenuViewModeIconBase : MenuIconBase
{
    /// パーツアイコンのスプライト情報
    [SerializeField]
    UISprite icon_;
    [SerializeField]
    GameObject select_;

	protected void SetIcon(string icon_name)
	{
		icon_.spriteName = icon_name;
	}

	public void SetIconActive(bool active)
	{
		select_.SetActive(active);
	}
}
