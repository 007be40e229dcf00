using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スチル表示. Shows a still picture: SetAssetName loads it (the texture "still_" + id of the bundle
/// of the same name under "AssetBundle/Still/"), then plays the opening (StillAnim) and calls the
/// open callback; PushScreenCollider (a tap on the still, when allowed, or a back key) closes it
/// and calls the close callback.
/// </summary>
public class StillController : TextureRequestorBase
{
	public const string STILL_PATH = "AssetBundle/Still/";
	public const string STILL_NAME = "still_";
	/// <summary>Seconds the opening and closing take.</summary>
	public const float ANIM_TIME = 0.3f;

	[SerializeField]
	UITexture texture_ = null;
	[SerializeField]
	GameObject black_back_ = null;

	int still_id_ = 0;
	Action open_callback_ = null;
	Action close_callback_ = null;
	bool is_close_by_tap_ = false;
	bool is_open_ = false;
	bool is_closing_ = false;

	/// <summary>The texture the still is drawn with.</summary>
	public UITexture texture { get { return texture_; } }
	/// <summary>Id of the still shown.</summary>
	public int still_id { get { return still_id_; } }
	/// <summary>True from the end of the opening until the still closes.</summary>
	public bool is_open { get { return is_open_; } }

	/// <summary>
	/// Loads the still in_still_id and opens it; in_open_callback runs when it is shown,
	/// in_close_callback when it has closed. With is_close_by_tap a tap on the still closes it.
	/// </summary>
	public void SetAssetName(int in_still_id, Action in_open_callback, Action in_close_callback = null, bool is_close_by_tap = false)
	{
		still_id_ = in_still_id;
		open_callback_ = in_open_callback;
		close_callback_ = in_close_callback;
		is_close_by_tap_ = is_close_by_tap;
		is_open_ = false;
		is_closing_ = false;
		SetBlackBack(true);
		string name = STILL_NAME + in_still_id;
		Request(new TextureRequest(STILL_PATH, name, name, false, false));
	}

	protected override void OnLoaded(List<Texture2D> textures)
	{
		texture_.mainTexture = textures[0];
		StillAnim(open_callback_);
	}

	/// <summary>Plays the opening of the still shown, then calls in_callback.</summary>
	public void StillAnim(Action in_callback)
	{
		StartCoroutine(OpenCoroutine(in_callback));
	}

	/// <summary>Shows or hides the black behind the still.</summary>
	public void SetBlackBack(bool in_enable)
	{
		if (black_back_ != null)
		{
			black_back_.SetActive(in_enable);
		}
	}

	/// <summary>The still was tapped (or the back key asks it to close): it closes.</summary>
	public void PushScreenCollider()
	{
		if (!is_open_ || is_closing_)
		{
			return;
		}
		StartCoroutine(CloseCoroutine());
	}

	/// <summary>A tap on the still's collider (NGUI click).</summary>
	void OnClick()
	{
		if (is_close_by_tap_)
		{
			PushScreenCollider();
		}
	}

	IEnumerator OpenCoroutine(Action in_callback)
	{
		texture_.gameObject.SetActive(true);
		yield return StartCoroutine(Fade(0.0f, 1.0f));
		is_open_ = true;
		if (in_callback != null)
		{
			in_callback();
		}
	}

	IEnumerator CloseCoroutine()
	{
		is_closing_ = true;
		yield return StartCoroutine(Fade(1.0f, 0.0f));
		is_open_ = false;
		is_closing_ = false;
		SetBlackBack(false);
		Release();
		texture_.mainTexture = null;
		if (close_callback_ != null)
		{
			close_callback_();
		}
	}

	IEnumerator Fade(float in_from, float in_to)
	{
		float time = 0.0f;
		while (time < ANIM_TIME)
		{
			time += Time.deltaTime;
			texture_.alpha = Mathf.Lerp(in_from, in_to, Mathf.Clamp01(time / ANIM_TIME));
			yield return null;
		}
		texture_.alpha = in_to;
	}
}
