/*
 * Shows a result title made of a sprite, resized to its atlas entry, and an optional coloured
 * sub-label, revealed by an alpha animation. Start hides the body and resets the animation, so the
 * body stays hidden until Init activates it. is_end goes false when Play or Close begins and true
 * once the animation reports its end, and callers poll it each frame.
 */
using UnityEngine;
using System.Collections;

public class SpeedrunResultTitleCtrl : MonoBehaviour
{
	[SerializeField]
	private GameObject body_;
	[SerializeField]
	private UISprite title_sprite_;
	[SerializeField]
	private UILabel sub_text_;

	[SerializeField]
	private AlphaAnimation animation_;
	private bool is_end_;

	public bool is_end { get { return is_end_; } }

	void Start()
	{
		body_.SetActive(false);
		animation_.reset();
	}

	private IEnumerator PlayCoroutine(string title_sprite, string sub_text, Color sub_color)
	{
		is_end_ = false;

		title_sprite_.spriteName = title_sprite;
		title_sprite_.width = title_sprite_.GetAtlasSprite().width;
		title_sprite_.height = title_sprite_.GetAtlasSprite().height;

		// With a null sub_text the label keeps its previous text and colour.
		if (sub_text != null)
		{
			sub_text_.text = sub_text;
		}

		if (sub_text != null)
		{
			sub_text_.color = sub_color;
		}

		animation_.play();
		while (true)
		{
			if (animation_.isEnd()) break;
			yield return null;
		}

		is_end_ = true;
	}

	public void Play(string title_sprite, string sub_text = null, Color sub_color = default (Color))
	{
		StartCoroutine(PlayCoroutine(title_sprite, sub_text, sub_color));
	}

	public void Close()
	{
		StartCoroutine(CloseCoroutine());
	}

	private IEnumerator CloseCoroutine()
	{
		is_end_ = false;

		animation_.reverse();
		while (true)
		{
			if (animation_.isEnd()) break;
			yield return null;
		}

		is_end_ = true;
	}

	public void Init()
	{
		body_.SetActive(true);
	}
}
