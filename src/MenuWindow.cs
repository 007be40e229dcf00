using UnityEngine;

/// <summary>
/// A window frame whose size is scale_ times its base size (scale_.y stretches it vertically);
/// the scale is applied every frame.
/// </summary>
public class MenuWindow : MenuWindowBase
{
	public Vector2 scale_ = Vector2.one;

	//基準サイズ
	[SerializeField]
	private Vector2 base_size_ = Vector2.zero;

	void Awake()
	{
		if (base_size_ == Vector2.zero && background_ != null)
		{
			base_size_ = new Vector2(background_.width, background_.height);
		}
	}

	void LateUpdate()
	{
		if (background_ == null || base_size_ == Vector2.zero) return;
		int w = Mathf.RoundToInt(base_size_.x * scale_.x);
		int h = Mathf.RoundToInt(base_size_.y * scale_.y);
		if (background_.width != w || background_.height != h)
		{
			background_.SetDimensions(w, h);
		}
	}
}
