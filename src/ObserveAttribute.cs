/*
 * Property attribute that stores, in order, the callback names passed to its constructor.
 */
using UnityEngine;

public class ObserveAttribute : PropertyAttribute
{
	public string[] callbackNames;

	public ObserveAttribute(params string[] callbackNames)
	{
		this.callbackNames = callbackNames;
	}
}
