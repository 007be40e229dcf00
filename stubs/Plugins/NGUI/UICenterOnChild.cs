// Part of the NGUI replacement (stand-in for the NGUI plug-in): centres a scroll view on one of the children.
using UnityEngine;

/// <summary>Put on the object holding a scroll view's items: CenterOn springs the scroll view so the item sits at
/// the centre of the view; Recenter picks the item nearest to the centre (also done on start and when a drag
/// ends). onCenter gets the new centred object at once, onFinished when the spring arrives.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	/// <summary>Spring strength of the move.</summary>
	public float springStrength = 8f;

	/// <summary>Called when the spring arrives.</summary>
	public SpringPanel.OnFinished onFinished;

	/// <summary>Called with the object being centred.</summary>
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	/// <summary>The object centred last.</summary>
	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start()
	{
		Recenter();
	}

	void OnEnable()
	{
		if (FindScrollView()) mScrollView.onDragFinished += OnDragFinished;
	}

	void OnDisable()
	{
		if (mScrollView != null) mScrollView.onDragFinished -= OnDragFinished;
	}

	void OnDragFinished()
	{
		if (enabled) Recenter();
	}

	bool FindScrollView()
	{
		if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		return mScrollView != null && mScrollView.panel != null;
	}

	/// <summary>World position of the view's centre.</summary>
	Vector3 PanelCenter()
	{
		Vector4 clip = mScrollView.panel.finalClipRegion;
		return mScrollView.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f));
	}

	/// <summary>Centres the active child nearest to the view's centre.</summary>
	public void Recenter()
	{
		if (!FindScrollView()) return;
		Vector3 center = PanelCenter();
		Transform trans = transform;
		Transform closest = null;
		float best = float.MaxValue;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (t.position - center).sqrMagnitude;
			if (d < best) { best = d; closest = t; }
		}
		CenterOn(closest, center);
	}

	/// <summary>Springs the scroll view so the target sits at the view's centre.</summary>
	public void CenterOn(Transform target)
	{
		if (!FindScrollView()) return;
		CenterOn(target, PanelCenter());
	}

	void CenterOn(Transform target, Vector3 panelCenter)
	{
		if (target == null || mScrollView == null || mScrollView.panel == null)
		{
			mCenteredObject = null;
		}
		else
		{
			mCenteredObject = target.gameObject;
			Transform panelTrans = mScrollView.transform;
			Vector3 offset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(panelCenter);
			if (!mScrollView.canMoveHorizontally) offset.x = 0f;
			if (!mScrollView.canMoveVertically) offset.y = 0f;
			offset.z = 0f;
			Vector3 scale = panelTrans.localScale;
			offset = new Vector3(offset.x * scale.x, offset.y * scale.y, 0f);
			mScrollView.currentMomentum = Vector3.zero;
			SpringPanel.Begin(mScrollView.gameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
		}
		if (onCenter != null) onCenter(mCenteredObject);
	}
}
