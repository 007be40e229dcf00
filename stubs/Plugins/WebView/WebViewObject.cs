// Stands in for the WebViewObject plug-in (a native web view over the game): keeps the URL, the page's text, margins, visibility and callback; draws nothing.
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// A web view: Init sets the callback that the page's messages go to, LoadURL the page, SetVisibility whether
/// it shows; ReceiveMessageFromPage plays the part of the page. A loaded http(s) page is fetched on the next
/// frame: a redirect is followed, and one to another scheme goes to the callback as the plug-in sends it
/// ("unity:" pages without that prefix); a page asking for one text field (an input of type text) opens the
/// keyboard, and what is typed is sent back to the page as that field.
/// </summary>
public class WebViewObject : MonoBehaviour
{
	Action<string> callback_;

	public bool is_initialized { get; private set; }
	public bool is_transparent { get; private set; }
	public bool is_visible { get; private set; }
	/// <summary>The page last loaded, or null.</summary>
	public string url { get; private set; }
	/// <summary>The text of the page last fetched (what the view shows), or null.</summary>
	public string text { get; private set; }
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
		text = null;
		pending_url_ = in_url;
	}

	string pending_url_;
	string field_;
	TouchScreenKeyboard keyboard_;
	static readonly Regex TextField = new Regex("<input[^>]*type=\"text\"[^>]*name=\"([^\"]+)\"", RegexOptions.IgnoreCase);

	void Update()
	{
		if (keyboard_ != null && keyboard_.done)
		{
			TouchScreenKeyboard keyboard = keyboard_;
			keyboard_ = null;
			if (!keyboard.wasCanceled && url != null && field_ != null) {
				// The form is sent again with the field's new value in place of an earlier one.
				string page = Regex.Replace(url, "[?&]" + Regex.Escape(Uri.EscapeDataString(field_)) + "=[^&]*", "");
				if (!page.Contains("?")) {
					int amp = page.IndexOf('&');
					if (amp >= 0) page = page.Substring(0, amp) + "?" + page.Substring(amp + 1);
				}
				LoadURL(page + (page.Contains("?") ? "&" : "?") + Uri.EscapeDataString(field_) + "=" + Uri.EscapeDataString(keyboard.text ?? ""));
			}
		}
		if (pending_url_ != null)
		{
			string page = pending_url_;
			pending_url_ = null;
			Fetch(page, 5);
		}
	}

	/// <summary>Fetches a page as the native view would and plays its part (redirects, the one text field).</summary>
	void Fetch(string page, int redirects_left)
	{
		if (!page.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !page.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
			ToGame(page);
			return;
		}
		HttpResponseMessage response;
		string body;
		try {
			using (HttpClientHandler handler = new HttpClientHandler { AllowAutoRedirect = false })
			using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) }) {
				response = client.GetAsync(page).GetAwaiter().GetResult();
				body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
			}
		} catch (Exception e) {
			Debug.LogWarning("WebViewObject: " + page + ": " + e.Message);
			return;
		}
		int status = (int)response.StatusCode;
		if (status == 200) text = body;
		if (status >= 300 && status < 400 && response.Headers.Location != null) {
			Uri location = response.Headers.Location;
			string next = location.IsAbsoluteUri ? location.OriginalString : new Uri(new Uri(page), location).AbsoluteUri;
			url = next;
			if (redirects_left > 0) Fetch(next, redirects_left - 1);
			return;
		}
		Match field = TextField.Match(body ?? "");
		if (status == 200 && field.Success) {
			field_ = field.Groups[1].Value;
			keyboard_ = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, false, false, field_);
		}
	}

	/// <summary>A navigation to another scheme: the plug-in hands it to the game ("unity:" pages without the prefix).</summary>
	void ToGame(string page)
	{
		const string unity = "unity:";
		ReceiveMessageFromPage(page.StartsWith(unity, StringComparison.Ordinal) ? page.Substring(unity.Length) : page);
	}

	/// <summary>Closes the native view: forgets the page and the callback; Init may open it again.</summary>
	public void Destroy()
	{
		pending_url_ = null;
		keyboard_ = null;
		callback_ = null;
		url = null;
		text = null;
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
