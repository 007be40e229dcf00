// Part of the NGUI replacement (stand-in for the NGUI plug-in): common base of widgets and panels.
using UnityEngine;

/// <summary>Base of UIWidget and UIPanel: something with an alpha that sits in the UI hierarchy.</summary>
public abstract class UIRect : MonoBehaviour
{
	Transform mTrans;

	/// <summary>Own alpha, 0 to 1.</summary>
	public abstract float alpha { get; set; }

	/// <summary>The object's transform.</summary>
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>The object itself.</summary>
	public GameObject cachedGameObject { get { return gameObject; } }

	/// <summary>Alpha as drawn: own alpha times the alpha of every panel above.</summary>
	public virtual float finalAlpha
	{
		get
		{
			float a = alpha;
			Transform t = cachedTransform.parent;
			UIPanel p = t != null ? NGUITools.FindInParents<UIPanel>(t) : null;
			return p != null ? a * p.finalAlpha : a;
		}
	}
}
