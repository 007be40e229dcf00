/*
 * Gacha background whose setters recolor one texture layer each. SetCircleColor paints the top and
 * bottom circles with the same color.
 */
using UnityEngine;

public class MenuGachaBackGround : MenuPrefabBase
{
	[SerializeField]
	UITexture back_sprite_;
	[SerializeField]
	UITexture gradation_sprite_;
	[SerializeField]
	UITexture emblem_sprite_;
	[SerializeField]
	UITexture top_circle_sprite_;
	[SerializeField]
	UITexture bottom_circle_sprite_;
	
	public void SetBackColor( Color color )
	{
		back_sprite_.color = color;
	}
	public void SetGradationkColor( Color color )
	{
		gradation_sprite_.color = color;
	}
	public void SetEmblemColor( Color color )
	{
		emblem_sprite_.color = color;
	}
	public void SetCircleColor( Color color )
	{
		top_circle_sprite_.color = color;
		bottom_circle_sprite_.color = color;
	}
}
