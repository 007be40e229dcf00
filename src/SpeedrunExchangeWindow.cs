/*
 * Exchange window that only uses the base window setup.
 */
using UnityEngine;

public class SpeedrunExchangeWindow : SpeedrunWindowBase
{
	public override void Start()
	{
		base.Start();
	}
}
