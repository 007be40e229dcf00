// Part of the NGUI replacement (stand-in for the NGUI plug-in): helpers for GameObjects and components.
using UnityEngine;

/// <summary>Static helpers the UI code calls.</summary>
public static class NGUITools
{
	/// <summary>Nearest component of type T on the object or one of its parents; null if none.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		return FindInParents<T>(go.transform);
	}

	/// <summary>Nearest component of type T on the transform's object or one of its parents; null if none.</summary>
	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>True if the object exists and is active in the hierarchy.</summary>
	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	/// <summary>True if the behaviour exists, is enabled and its object is active in the hierarchy.</summary>
	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	/// <summary>Activates or deactivates the object.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null && go.activeSelf != state) go.SetActive(state);
	}

	/// <summary>Sets the layer of every object below the transform (the transform's own object excluded).</summary>
	public static void SetChildLayer(Transform t, int layer)
	{
		if (t == null) return;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			child.gameObject.layer = layer;
			SetChildLayer(child, layer);
		}
	}

	/// <summary>Creates an empty child object under the parent, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(parent, go);
		return go;
	}

	/// <summary>Instantiates the prefab as a child of the parent, reset to the parent's origin and layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		if (prefab == null) return null;
		GameObject go = parent != null ? Object.Instantiate(prefab, parent.transform, false) : Object.Instantiate(prefab);
		Attach(parent, go);
		return go;
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (go == null || parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>Destroys the object; a GameObject leaves its parent at once so child lists no longer hold it.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>The top object of the hierarchy the object belongs to.</summary>
	public static GameObject GetRoot(GameObject go)
	{
		if (go == null) return null;
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}

	/// <summary>The stand-in plays no sound.</summary>
	public static AudioSource PlaySound(AudioClip clip)
	{
		return null;
	}

	/// <summary>The stand-in plays no sound.</summary>
	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		return null;
	}
}
