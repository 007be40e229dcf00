/*
 * Selection window that sets its base window's depth to 10 on Start.
 */
using UnityEngine;
using Common.UI;

public class PresetMenuWindow : MenuSelectWindow 
{
    [SerializeField]
    MenuWindowBase window_base_;

	public void Start()
	{
        window_base_.Depth(10);
	}
}
