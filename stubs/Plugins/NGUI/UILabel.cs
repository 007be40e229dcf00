// Part of the NGUI replacement (stand-in for the NGUI plug-in): a text widget.
using System;
using System.Text;
using UnityEngine;

/// <summary>A widget showing text. Nothing is rendered; the printed size is estimated from the
/// text and the font size (half the size for narrow characters, the full size for wide ones).</summary>
public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }

	public enum Overflow { ShrinkContent, ClampContent, ResizeHeight, ResizeFreely }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[HideInInspector][SerializeField] UIFont mFont;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] bool mEncoding = true;
	[SerializeField] int mSpacingX = 0;
	[SerializeField] int mSpacingY = 0;
	[SerializeField] int mMaxLineCount = 0;

	/// <summary>Outline or shadow style.</summary>
	public Effect effectStyle = Effect.None;

	/// <summary>Colour of the outline or shadow.</summary>
	public Color effectColor = Color.black;

	/// <summary>Whether the vertical colour gradient applies.</summary>
	public bool applyGradient = false;

	/// <summary>Gradient colour at the top.</summary>
	public Color gradientTop = Color.white;

	/// <summary>Gradient colour at the bottom.</summary>
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

	/// <summary>The text; null is kept as empty.</summary>
	public string text
	{
		get { return mText; }
		set
		{
			string v = value ?? "";
			if (mText == v) return;
			mText = v;
			UpdateSize();
			MarkAsChanged();
		}
	}

	/// <summary>The text as printed (the stand-in does no wrapping into the string).</summary>
	public string processedText { get { return mText; } }

	/// <summary>Glyph height in pixels.</summary>
	public int fontSize
	{
		get { return mFontSize; }
		set { value = Mathf.Clamp(value, 0, 256); if (mFontSize != value) { mFontSize = value; UpdateSize(); } }
	}

	/// <summary>The bitmap font; setting one takes its size.</summary>
	public UIFont bitmapFont
	{
		get { return mFont; }
		set
		{
			if (mFont == value) return;
			mFont = value;
			if (mFont != null && mFont.defaultSize > 0) mFontSize = mFont.defaultSize;
			UpdateSize();
		}
	}

	/// <summary>What happens when the text does not fit.</summary>
	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set { if (mOverflow != value) { mOverflow = value; UpdateSize(); } }
	}

	/// <summary>Whether [rrggbb] colour and [b]-style markup is read (and left out of the size).</summary>
	public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }

	/// <summary>Extra pixels between characters.</summary>
	public int spacingX { get { return mSpacingX; } set { mSpacingX = value; UpdateSize(); } }

	/// <summary>Extra pixels between lines.</summary>
	public int spacingY { get { return mSpacingY; } set { mSpacingY = value; UpdateSize(); } }

	/// <summary>Most lines shown; 0 for no limit.</summary>
	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = Mathf.Max(value, 0); UpdateSize(); } }

	/// <summary>Estimated size of the printed text; lines wrap at the width unless the label resizes freely.</summary>
	public Vector2 printedSize
	{
		get { return Measure(mOverflow == Overflow.ResizeFreely ? 0 : mWidth); }
	}

	/// <summary>Sizes the label to its text.</summary>
	public override void MakePixelPerfect()
	{
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) UpdateSize();
	}

	void UpdateSize()
	{
		if (mOverflow == Overflow.ResizeFreely)
		{
			Vector2 s = Measure(0);
			SetDimensions(Mathf.CeilToInt(s.x), Mathf.CeilToInt(s.y));
		}
		else if (mOverflow == Overflow.ResizeHeight)
		{
			Vector2 s = Measure(mWidth);
			SetDimensions(mWidth, Mathf.CeilToInt(s.y));
		}
	}

	/// <summary>Estimated width and height of the text, wrapping lines longer than wrapWidth (0: no wrap).</summary>
	Vector2 Measure(int wrapWidth)
	{
		string s = mEncoding ? StripMarkup(mText) : mText;
		if (s.Length == 0) return Vector2.zero;
		float maxW = 0f;
		int lines = 0;
		foreach (string line in s.Split('\n'))
		{
			float w = 0f;
			int lineLines = 1;
			foreach (char c in line)
			{
				if (c == '\r') continue;
				float cw = CharWidth(c) + mSpacingX;
				if (wrapWidth > 0 && w > 0f && w + cw > wrapWidth)
				{
					maxW = Mathf.Max(maxW, w);
					w = 0f;
					++lineLines;
				}
				w += cw;
			}
			maxW = Mathf.Max(maxW, w);
			lines += lineLines;
		}
		if (mMaxLineCount > 0 && lines > mMaxLineCount) lines = mMaxLineCount;
		float h = lines * mFontSize + (lines - 1) * mSpacingY;
		return new Vector2(maxW, h);
	}

	float CharWidth(char c)
	{
		// Narrow: ASCII, Latin, and half-width katakana; the rest (kana, kanji, full-width forms) is square.
		bool narrow = c < 0x1100 || (c >= 0xFF61 && c <= 0xFFDC);
		return narrow ? mFontSize * 0.5f : mFontSize;
	}

	/// <summary>The text without NGUI markup: [rrggbb], [rrggbbaa], [-], [b], [i], [u], [s], [sub], [sup], [url=...], [/...].</summary>
	public static string StripMarkup(string text)
	{
		if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0) return text ?? "";
		StringBuilder sb = new StringBuilder(text.Length);
		int i = 0;
		while (i < text.Length)
		{
			if (text[i] == '[')
			{
				int close = text.IndexOf(']', i + 1);
				if (close > i && IsMarkup(text.Substring(i + 1, close - i - 1)))
				{
					i = close + 1;
					continue;
				}
			}
			sb.Append(text[i]);
			++i;
		}
		return sb.ToString();
	}

	static bool IsMarkup(string tag)
	{
		if (tag.Length == 0) return false;
		if (tag == "-" || tag == "b" || tag == "i" || tag == "u" || tag == "s" || tag == "c" || tag == "sub" || tag == "sup") return true;
		if (tag.StartsWith("/")) return true;
		if (tag.StartsWith("url=")) return true;
		if (tag.Length == 6 || tag.Length == 8)
		{
			foreach (char c in tag)
				if (!Uri.IsHexDigit(c)) return false;
			return true;
		}
		return false;
	}
}
