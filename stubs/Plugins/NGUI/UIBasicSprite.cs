// Part of the NGUI replacement (stand-in for the NGUI plug-in): what sprites and textures share.
using UnityEngine;

/// <summary>Base of UISprite and UITexture: draw type, fill and gradient.</summary>
public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	public enum Flip { Nothing, Horizontally, Vertically, Both }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected bool mInvert = false;
	[SerializeField] protected Flip mFlip = Flip.Nothing;

	/// <summary>How the image fills the rectangle.</summary>
	public virtual Type type { get { return mType; } set { mType = value; } }

	/// <summary>Direction of a Filled sprite.</summary>
	public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }

	/// <summary>Shown part of a Filled sprite, 0 to 1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	/// <summary>Fill from the other end.</summary>
	public bool invert { get { return mInvert; } set { mInvert = value; } }

	/// <summary>Mirroring of the image.</summary>
	public Flip flip { get { return mFlip; } set { mFlip = value; } }

	/// <summary>Whether the vertical colour gradient applies.</summary>
	public bool applyGradient = false;

	/// <summary>Gradient colour at the top.</summary>
	public Color gradientTop = Color.white;

	/// <summary>Gradient colour at the bottom.</summary>
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
}
