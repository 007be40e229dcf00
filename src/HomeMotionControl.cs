/*
 * Home motion control; Init runs the base Initialization with true.
 */
using UnityEngine;

public class HomeMotionControl : MotionControlBase
{
	public void Init()
	{
		this.Initialization(true);
	}
}
