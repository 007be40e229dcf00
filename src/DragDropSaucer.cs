using UnityEngine;

/// <summary>
/// A place an equipment icon is dropped on: SetIcon puts the icon on the saucer (the one it
/// held before goes back to where it came from).
/// </summary>
public class DragDropSaucer : MonoBehaviour
{
	//アイコンを置く場所(無ければ自分)
	[SerializeField, HideInInspector]
	private Transform icon_root_;

	private GameObject icon_;
	private Transform icon_origin_;

	public GameObject icon { get { return icon_; } }

	public void SetIcon(GameObject icon)
	{
		if (icon == null || icon == icon_) return;
		if (icon_ != null && icon_origin_ != null)
		{
			icon_.transform.SetParent(icon_origin_, false);
			icon_.transform.localPosition = Vector3.zero;
		}
		icon_ = icon;
		icon_origin_ = icon.transform.parent;
		icon.transform.SetParent(icon_root_ != null ? icon_root_ : transform, false);
		icon.transform.localPosition = Vector3.zero;
		icon.transform.localScale = Vector3.one;
	}
}
