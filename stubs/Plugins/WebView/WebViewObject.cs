// Stands in for the WebViewObject plug-in (a native web view over the game): keeps the URL, margins, visibility and callback; shows nothing.
using System;
using UnityEngine;

/// <summary>
/// A web view: Init sets the callback that the page's messages go to, LoadURL the page, SetVisibility whether
/// it shows. No page is fetched; ReceiveMessageFromPage plays the part of the page.
/// </summary>
public class WebViewObject : MonoBehaviour
{
	Action<string> callback_;

	public bool is_initialized { get; private set; }
	public bool is_transparent { get; private set; }
	public bool is_visible { get; private set; }
	/// <summary>The page last loaded, or null.</summary>
	public string url { get; private set; }
	public int margin_left { get; private set; }
	public int margin_top { get; private set; }
	public int margin_right { get; private set; }
	public int margin_bottom { get; private set; }

	public void Init(Action<string> cb, bool transparent = false)
	{
		callback_ = cb;
		is_transparent = transparent;
		is_initialized = true;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		margin_left = left;
		margin_top = top;
		margin_right = right;
		margin_bottom = bottom;
	}

	public void SetVisibility(bool visibility)
	{
		is_visible = visibility;
	}

	public void LoadURL(string in_url)
	{
		url = in_url;
	}

	/// <summary>Closes the native view: forgets the page and the callback; Init may open it again.</summary>
	public void Destroy()
	{
		callback_ = null;
		url = null;
		is_visible = false;
		is_initialized = false;
	}

	/// <summary>What a page's message to the game does: hands it to the callback given to Init.</summary>
	public void ReceiveMessageFromPage(string message)
	{
		if (callback_ != null) {
			callback_(message);
		}
	}
}
