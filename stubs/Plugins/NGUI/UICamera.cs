// Part of the NGUI replacement (stand-in for the NGUI plug-in): the UI event system, driven by taps.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Sends UI events to GameObjects as messages (OnPress, OnClick, OnDrag...). There is no pointer:
/// the host's tap (UICamera.Tap, or Hold for a held finger) and drag (UICamera.Drag) are the only input.</summary>
public class UICamera : MonoBehaviour
{
	/// <summary>State of one touch while its events are sent.</summary>
	public class MouseOrTouch
	{
		/// <summary>Screen position.</summary>
		public Vector2 pos;
		/// <summary>Position at the previous event.</summary>
		public Vector2 lastPos;
		/// <summary>Movement since the previous event.</summary>
		public Vector2 delta;
		/// <summary>Movement since the press.</summary>
		public Vector2 totalDelta;
		/// <summary>Object under the touch.</summary>
		public GameObject current;
		/// <summary>Object that got the press.</summary>
		public GameObject pressed;
		/// <summary>Object being dragged.</summary>
		public GameObject dragged;
		/// <summary>Time of the press.</summary>
		public float pressTime;
		/// <summary>Whether a drag started.</summary>
		public bool dragStarted;
		/// <summary>True on the frame the touch began.</summary>
		public bool touchBegan = true;
	}

	/// <summary>Enabled UI cameras.</summary>
	public static List<UICamera> list = new List<UICamera>();

	/// <summary>The UI camera sending the current event (the first enabled one).</summary>
	public static UICamera current;

	/// <summary>The touch whose events are being sent; null outside of them.</summary>
	public static MouseOrTouch currentTouch;

	/// <summary>Id of the current touch (0 for a tap).</summary>
	public static int currentTouchID = -100;

	/// <summary>Object under the current touch.</summary>
	public static GameObject hoveredObject;

	/// <summary>Object that got the last press.</summary>
	public static GameObject selectedObject;

	/// <summary>True while a drag's events are sent.</summary>
	public static bool isDragging;

	/// <summary>Screen position of the last event.</summary>
	public static Vector2 lastEventPosition;

	/// <summary>Screen position of the last touch.</summary>
	public static Vector2 lastTouchPosition;

	static Camera mCurrentCamera;
	static int mTouchCount;

	/// <summary>Number of touches on the screen (1 while a tap is being sent).</summary>
	public static int touchCount { get { return mTouchCount; } }

	/// <summary>Camera of the last event; else the first UI camera's; else the main camera.</summary>
	public static Camera currentCamera
	{
		get
		{
			if (mCurrentCamera != null) return mCurrentCamera;
			foreach (UICamera uc in list)
				if (uc != null && uc.cachedCamera != null) return uc.cachedCamera;
			return Camera.main;
		}
		set { mCurrentCamera = value; }
	}

	/// <summary>True while an event sent to a UI object is being handled (a touch is on the UI).</summary>
	public static bool isOverUI
	{
		get { return currentTouch != null && currentTouch.current != null; }
	}

	/// <summary>The camera on this object.</summary>
	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	/// <summary>Layers whose objects get events.</summary>
	public LayerMask eventReceiverMask = -1;

	protected virtual void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
	}

	/// <summary>Sends the message to every component of the object, if it is active; no receiver is fine.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>True if the object can get touches: active in the hierarchy, and its collider (if any) enabled.</summary>
	public static bool IsTouchable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		return col == null || col.enabled;
	}

	/// <summary>A tap on the object, as a finger would give it: OnPress(true), OnSelect, OnPress(false), OnClick.
	/// False (and nothing sent) if the object cannot get touches.</summary>
	public static bool Tap(GameObject go)
	{
		return Hold(go, null);
	}

	/// <summary>A finger held on the object: a tap whose press lasts while held runs (the host runs frames in it).</summary>
	public static bool Hold(GameObject go, System.Action held)
	{
		if (!IsTouchable(go)) return false;
		MouseOrTouch touch = BeginTouch(go);
		try
		{
			Notify(go, "OnPress", true);
			Select(go);
			touch.touchBegan = false;
			if (held != null) held();
			Notify(go, "OnPress", false);
			// The click goes out only if the object can still be touched after the release.
			if (IsTouchable(go)) Notify(go, "OnClick", null);
		}
		finally
		{
			EndTouch();
		}
		return true;
	}

	/// <summary>A drag on the object by delta (screen pixels), as a finger would give it: OnPress(true), OnDragStart,
	/// OnDrag(delta), OnDragEnd, OnPress(false); OnDrop(dragged) goes to the drop target if one is given.
	/// False (and nothing sent) if the object cannot get touches.</summary>
	public static bool Drag(GameObject go, Vector2 delta, GameObject dropTarget = null)
	{
		if (!IsTouchable(go)) return false;
		MouseOrTouch touch = BeginTouch(go);
		try
		{
			Notify(go, "OnPress", true);
			Select(go);
			touch.touchBegan = false;
			touch.dragged = go;
			touch.dragStarted = true;
			isDragging = true;
			Notify(go, "OnDragStart", null);
			touch.lastPos = touch.pos;
			touch.delta = delta;
			touch.totalDelta = delta;
			touch.pos += delta;
			lastEventPosition = touch.pos;
			Notify(go, "OnDrag", delta);
			if (dropTarget != null)
			{
				touch.current = dropTarget;
				hoveredObject = dropTarget;
			}
			Notify(go, "OnDragEnd", null);
			if (dropTarget != null) Notify(dropTarget, "OnDrop", go);
			isDragging = false;
			touch.delta = Vector2.zero;
			Notify(go, "OnPress", false);
		}
		finally
		{
			EndTouch();
		}
		return true;
	}

	static MouseOrTouch BeginTouch(GameObject go)
	{
		current = list.Count > 0 ? list[0] : null;
		Camera cam = currentCamera;
		Vector2 pos = Vector2.zero;
		if (cam != null)
		{
			Vector3 sp = cam.WorldToScreenPoint(go.transform.position);
			pos = new Vector2(sp.x, sp.y);
		}
		MouseOrTouch touch = new MouseOrTouch();
		touch.pos = pos;
		touch.lastPos = pos;
		touch.current = go;
		touch.pressed = go;
		touch.pressTime = RealTime.time;
		currentTouch = touch;
		currentTouchID = 0;
		mTouchCount = 1;
		hoveredObject = go;
		lastEventPosition = pos;
		lastTouchPosition = pos;
		return touch;
	}

	static void EndTouch()
	{
		currentTouch = null;
		currentTouchID = -100;
		mTouchCount = 0;
		hoveredObject = null;
		isDragging = false;
		current = null;
	}

	static void Select(GameObject go)
	{
		if (selectedObject == go) return;
		GameObject previous = selectedObject;
		selectedObject = go;
		if (previous != null) Notify(previous, "OnSelect", false);
		Notify(go, "OnSelect", true);
	}
}
