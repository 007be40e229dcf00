// Part of the NGUI replacement (stand-in for the NGUI plug-in): a button that sends a message.
using UnityEngine;

/// <summary>Sends functionName (with this object as the argument) to the target, or to this object, when
/// the trigger event arrives and the component is enabled.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	/// <summary>Receiver; this object when null.</summary>
	[HideInInspector] public GameObject target;

	/// <summary>Message sent.</summary>
	public string functionName;

	/// <summary>Event that sends it.</summary>
	public Trigger trigger = Trigger.OnClick;

	/// <summary>Send to every object below the target as well.</summary>
	public bool includeChildren = false;

	bool live { get { return isActiveAndEnabled; } }

	void OnHover(bool isOver)
	{
		if (live && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
	}

	void OnPress(bool isPressed)
	{
		if (live && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void OnClick()
	{
		if (live && trigger == Trigger.OnClick) Send();
	}

	void OnDoubleClick()
	{
		if (live && trigger == Trigger.OnDoubleClick) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		if (includeChildren)
		{
			foreach (Transform t in receiver.GetComponentsInChildren<Transform>())
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
