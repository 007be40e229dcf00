// Part of the NGUI replacement (stand-in for the NGUI plug-in): one sprite of an atlas.
using UnityEngine;

/// <summary>Name and pixel rectangle of a sprite in an atlas.</summary>
[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x = 0;
	public int y = 0;
	public int width = 0;
	public int height = 0;

	public int borderLeft = 0;
	public int borderRight = 0;
	public int borderTop = 0;
	public int borderBottom = 0;

	public int paddingLeft = 0;
	public int paddingRight = 0;
	public int paddingTop = 0;
	public int paddingBottom = 0;
}
