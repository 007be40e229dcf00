/*
 * Runs a blur filter and a twirl filter at once, each for two seconds.
 */
using UnityEngine;

public class QuestScreenEffect : MonoBehaviour
{
	[SerializeField] private MotionBlurEffectFilter screen_blur_ = null;
	[SerializeField] private TwirlEffectFilter screen_twirl_ = null;

	public void ScreenBlur()
	{
		float time = 2.0f;
		screen_blur_.StartBlur(120f, 10f, time);
		screen_twirl_.StartTwirl(300f, time);
	}
}
