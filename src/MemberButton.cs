/*
 * Fades a highlight texture toward MaxAlpha while the button is pressed, and back toward zero once
 * it is released.
 */
using UnityEngine;
using Common.UI;

public class MemberButton : MenuScrollButtonMessage 
{
	[SerializeField] private UITexture sprite;
	private bool isPushed;

	[SerializeField] private float AlphaSpeed = 0.2f;
	[SerializeField] private float MaxAlpha = 0.5f;

	public override void Update() 
	{
		base.Update();

		if (this.is_pressed_ || isPushed)
		{
			if (sprite.alpha < MaxAlpha)
			{
				// Alpha moves by 1/AlphaSpeed per second: 0.2 gives 5 per second, so 0.5 is
				// reached in about 0.1 s.
				sprite.alpha += 1 / AlphaSpeed * Time.deltaTime;
			}
		}
		else
		{
			if (sprite.alpha > 0)
			{
				sprite.alpha -= 1 / AlphaSpeed * Time.deltaTime;
			}
		}
	}

	public override bool push()
	{
		return base.push();
	}
}
