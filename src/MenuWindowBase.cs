using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The frame of a menu window: a background widget sized by SetSize and frame widgets whose
/// depths Depth() lays out from a base depth.
/// </summary>
public class MenuWindowBase : MonoBehaviour
{
	//背景(サイズを変える)
	[SerializeField]
	protected UIWidget background_;

	//枠のウィジェット(深度を振る)
	[SerializeField]
	protected List<UIWidget> frame_widgets_ = new List<UIWidget>();

	private int width_ = 0;
	private int height_ = 0;
	private int depth_ = 0;

	public int width { get { return width_; } }
	public int height { get { return height_; } }
	public int depth { get { return depth_; } }

	/// <summary>
	/// Sizes the window background.
	/// </summary>
	public void SetSize(int width, int height)
	{
		width_ = width;
		height_ = height;
		if (background_ != null) background_.SetDimensions(width, height);
	}

	/// <summary>
	/// Puts the frame at base depth in_depth: the background there, the frame widgets above it
	/// in list order.
	/// </summary>
	public void Depth(int in_depth)
	{
		depth_ = in_depth;
		if (background_ != null) background_.depth = in_depth;
		int offset = 1;
		foreach (UIWidget widget in frame_widgets_)
		{
			if (widget == null || widget == background_) continue;
			widget.depth = in_depth + offset;
			offset++;
		}
	}
}
