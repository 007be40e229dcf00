/*
 * Keeps a running hit count shown in a label; the first AddHitCount after a reset reveals the
 * count body, and ResetHitCount hides it and sets the count back to zero.
 */
using UnityEngine;

public class BattlUIHitCountManager : BattleUIBase
{
	private int hit_count;
	[SerializeField] private UILabel hit_count_label_;

	[SerializeField]
	private GameObject hit_count_body;

	public void AddHitCount()
	{
		hit_count++;
		UpdateHitCount();

		if( !hit_count_body.gameObject.activeSelf )
		{
			hit_count_body.gameObject.SetActive( true );
		}
	}

	public void ResetHitCount()
	{
		hit_count_body.gameObject.SetActive( false );
		hit_count = 0;
		UpdateHitCount();
	}

	public void UpdateHitCount()
	{
		hit_count_label_.text = hit_count.ToString();
	}

	public int GetHitCount()
	{
		return hit_count;
	}
}
