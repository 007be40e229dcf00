// Part of the NGUI replacement (stand-in for the NGUI plug-in): a sprite atlas.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A named list of sprites. The stand-in loads no atlas files, so an atlas nobody filled
/// (a placeholder) answers every name with an empty sprite of that name.</summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	/// <summary>The atlas's sprites.</summary>
	public List<UISpriteData> spriteList
	{
		get { if (mSprites == null) mSprites = new List<UISpriteData>(); return mSprites; }
		set { mSprites = value; }
	}

	/// <summary>Texture the sprites come from.</summary>
	public Texture texture;

	/// <summary>The sprite of that name; null if the atlas has sprites but not this one.</summary>
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		List<UISpriteData> list = spriteList;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].name == name) return list[i];
		if (list.Count == 0) return new UISpriteData { name = name };
		return null;
	}

	/// <summary>Names of every sprite, in order.</summary>
	public List<string> GetListOfSprites()
	{
		List<string> names = new List<string>();
		foreach (UISpriteData s in spriteList) if (s != null) names.Add(s.name);
		return names;
	}
}
