using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Textures kept in memory by key (TextureRequest.texture_key) for requests that allow it, so a
/// texture shown again is not read again. TextureLoadManager fills it; Clear empties it on a scene
/// change.
/// </summary>
public static class ImageCaching
{
	static readonly Dictionary<string, Texture2D> cache_ = new Dictionary<string, Texture2D>();

	/// <summary>Number of textures kept.</summary>
	public static int count { get { return cache_.Count; } }

	/// <summary>The texture kept under the key, or null.</summary>
	public static Texture2D Get(string in_key)
	{
		Texture2D texture;
		return cache_.TryGetValue(in_key, out texture) ? texture : null;
	}

	/// <summary>Keeps the texture under the key, replacing any other.</summary>
	public static void Set(string in_key, Texture2D in_texture)
	{
		cache_[in_key] = in_texture;
	}

	/// <summary>Forgets the texture kept under the key.</summary>
	public static bool Remove(string in_key)
	{
		return cache_.Remove(in_key);
	}

	/// <summary>Forgets every texture.</summary>
	public static void Clear()
	{
		cache_.Clear();
	}
}
