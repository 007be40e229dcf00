// Part of the NGUI replacement (stand-in for the NGUI plug-in): delegates for the UI events of one object.
using UnityEngine;

/// <summary>Turns the UI messages an object gets into delegate calls. Get(go) adds one if needed.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void FloatDelegate(GameObject go, float delta);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public delegate void ObjectDelegate(GameObject go, GameObject obj);

	/// <summary>Free value for the listener's user.</summary>
	public object parameter;

	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;
	public BoolDelegate onHover;
	public BoolDelegate onPress;
	public BoolDelegate onSelect;
	public FloatDelegate onScroll;
	public VoidDelegate onDragStart;
	public VectorDelegate onDrag;
	public VoidDelegate onDragEnd;
	public ObjectDelegate onDrop;

	bool live { get { return isActiveAndEnabled; } }

	void OnClick() { if (live && onClick != null) onClick(gameObject); }
	void OnDoubleClick() { if (live && onDoubleClick != null) onDoubleClick(gameObject); }
	void OnHover(bool isOver) { if (live && onHover != null) onHover(gameObject, isOver); }
	void OnPress(bool isPressed) { if (live && onPress != null) onPress(gameObject, isPressed); }
	void OnSelect(bool selected) { if (live && onSelect != null) onSelect(gameObject, selected); }
	void OnScroll(float delta) { if (live && onScroll != null) onScroll(gameObject, delta); }
	void OnDragStart() { if (live && onDragStart != null) onDragStart(gameObject); }
	void OnDrag(Vector2 delta) { if (live && onDrag != null) onDrag(gameObject, delta); }
	void OnDragEnd() { if (live && onDragEnd != null) onDragEnd(gameObject); }
	void OnDrop(GameObject go) { if (live && onDrop != null) onDrop(gameObject, go); }

	/// <summary>The object's listener, added if it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
