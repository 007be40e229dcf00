// Part of the NGUI replacement (stand-in for the NGUI plug-in): a widget showing a whole texture.
using UnityEngine;

/// <summary>A widget drawing a texture (or a material's texture).</summary>
public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	/// <summary>The texture shown; the material's when none is set.</summary>
	public Texture mainTexture
	{
		get
		{
			if (mTexture != null) return mTexture;
			return mMat != null ? mMat.mainTexture : null;
		}
		set { if (mTexture != value) { mTexture = value; MarkAsChanged(); } }
	}

	/// <summary>Material used to draw.</summary>
	public Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}

	/// <summary>Part of the texture shown, in UV units.</summary>
	public Rect uvRect
	{
		get { return mRect; }
		set { mRect = value; }
	}

	/// <summary>Sizes the widget to the texture's pixels.</summary>
	public override void MakePixelPerfect()
	{
		Texture tex = mainTexture;
		if (tex == null) return;
		int w = Mathf.RoundToInt(tex.width * mRect.width);
		int h = Mathf.RoundToInt(tex.height * mRect.height);
		if (w > 0 && h > 0) SetDimensions(w, h);
	}
}
