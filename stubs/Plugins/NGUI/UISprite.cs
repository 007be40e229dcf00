// Part of the NGUI replacement (stand-in for the NGUI plug-in): a sprite from an atlas.
using UnityEngine;

/// <summary>A widget showing one sprite of an atlas, by name.</summary>
public class UISprite : UIBasicSprite
{
	[HideInInspector][SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	/// <summary>Atlas the sprite comes from.</summary>
	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { if (mAtlas != value) { mAtlas = value; MarkAsChanged(); } }
	}

	/// <summary>Name of the sprite in the atlas.</summary>
	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } }
	}

	/// <summary>True when the atlas has the named sprite.</summary>
	public bool isValid { get { return GetAtlasSprite() != null; } }

	/// <summary>The atlas's data for the current sprite, or null.</summary>
	public UISpriteData GetAtlasSprite()
	{
		return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
	}

	/// <summary>Sizes the widget to the sprite's pixels (with its padding) when they are known.</summary>
	public override void MakePixelPerfect()
	{
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		if (mType == Type.Simple || mType == Type.Filled || !HasBorder(sp))
		{
			int w = sp.width + sp.paddingLeft + sp.paddingRight;
			int h = sp.height + sp.paddingTop + sp.paddingBottom;
			if (w > 0 && h > 0) SetDimensions(w, h);
		}
	}

	static bool HasBorder(UISpriteData sp)
	{
		return (sp.borderLeft | sp.borderRight | sp.borderTop | sp.borderBottom) != 0;
	}
}
