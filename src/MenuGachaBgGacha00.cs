/*
 * Drives the gacha background animation. SetAnime picks the rare or normal state, speed 1 resumes
 * it and speed 0 freezes it, and IsAnime and GetAnimeTime read layer 0's current state.
 */
using UnityEngine;

public class MenuGachaBgGacha00 : MonoBehaviour
{
	[SerializeField]
	Animator animator_;
	
	public void StartAnime()
	{
		Debug.Log("StartAnime");
		animator_.speed = 1.0f;
	}
	public void StopAnime()
	{
		Debug.Log("StopAnime");
		animator_.speed = 0.0f;
	}
	public void SetAnime( bool rare )
	{
		if( rare )
		{
			animator_.Play( "bg_gacha_01" );
		}
		else
		{
			animator_.Play( "bg_gacha_00" );
		}
	}
	public bool IsAnime()
	{
		bool ret = false;
		AnimatorStateInfo stateInfo = animator_.GetCurrentAnimatorStateInfo(0);
		// Compares normalized time with 1.0, the end of one pass of the clip.
		if( stateInfo.normalizedTime < 1.0f )
		{
			ret = true;
		}
		return ret;
	}
	public float GetAnimeTime()
	{
		AnimatorStateInfo stateInfo = animator_.GetCurrentAnimatorStateInfo(0);
		// Returns the length of the current state in seconds, not the time remaining.
		return stateInfo.length;
	}
}
