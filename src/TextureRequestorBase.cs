using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the components that show a texture from an asset bundle: Request hands a TextureRequest
/// to the TextureLoadManager, OnLoaded receives the textures. A newer request replaces one still
/// waiting; Release drops both the wait and the texture.
/// </summary>
public abstract class TextureRequestorBase : MonoBehaviour
{
	TextureRequest current_request_ = null;

	/// <summary>The request waiting for its texture, or null.</summary>
	protected TextureRequest current_request { get { return current_request_; } }

	/// <summary>True while a request waits for its texture.</summary>
	public bool is_loading { get { return current_request_ != null; } }

	/// <summary>Sends the request; OnLoaded gets its texture unless another request comes first.</summary>
	protected void Request(TextureRequest in_request)
	{
		if (current_request_ != null)
		{
			GameSystem.instance.texture_load_manager.Cancel(current_request_);
		}
		current_request_ = in_request;
		in_request.on_loaded = OnRequestLoaded;
		GameSystem.instance.texture_load_manager.Request(in_request);
	}

	/// <summary>Drops the waiting request.</summary>
	protected virtual void Release()
	{
		if (current_request_ != null && GameSystem.instance != null)
		{
			GameSystem.instance.texture_load_manager.Cancel(current_request_);
		}
		current_request_ = null;
	}

	/// <summary>Receives the loaded textures (the first one is the one requested).</summary>
	protected abstract void OnLoaded(List<Texture2D> textures);

	void OnRequestLoaded(TextureRequest in_request, Texture2D in_texture)
	{
		// Only the latest request counts.
		if (in_request != current_request_)
		{
			return;
		}
		current_request_ = null;
		OnLoaded(new List<Texture2D> { in_texture });
	}

	protected virtual void OnDestroy()
	{
		if (current_request_ != null && GameSystem.instance != null && GameSystem.instance.texture_load_manager != null)
		{
			GameSystem.instance.texture_load_manager.Cancel(current_request_);
		}
		current_request_ = null;
	}
}
