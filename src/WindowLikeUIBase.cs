using System.Collections;
using UnityEngine;

/// <summary>
/// Base of windows that open and close with an animation (a ScaleAnimation on the window,
/// scale 0 to 1; one is added when the window has none). While animating the buttons are off;
/// once open the ButtonSystem state is state_on_completely_opened and the back key calls
/// OnBackKey; once closed the state from before Open comes back, then the one-shot callback and
/// close_callback run.
/// </summary>
public class WindowLikeUIBase : MonoBehaviour
{
	//開閉アニメーション
	private BaseAnimation animation_;

	/// <summary>
	/// Called every time the window has closed (the store behind close_callback).
	/// </summary>
	protected WindowCallBack close_callback_;

	/// <summary>
	/// Called every time the window has closed.
	/// </summary>
	public WindowCallBack close_callback
	{
		get { return close_callback_; }
		set { close_callback_ = value; }
	}

	/// <summary>
	/// Called every time the window has opened.
	/// </summary>
	public WindowCallBack open_callback;

	/// <summary>
	/// True from Open until the close animation has ended.
	/// </summary>
	public bool is_open { get; protected set; }

	private bool is_animating_ = false;
	private bool back_key_pushed_ = false;
	private ButtonState state_before_open_ = ButtonState.All;
	private static WindowLikeUIBase s_last_opened_;
	private Coroutine animation_coroutine_;

	protected GameSystem game_system { get { return GameSystem.instance; } }

	/// <summary>
	/// The open/close animation.
	/// </summary>
	protected BaseAnimation _animation
	{
		get
		{
			if (animation_ == null)
			{
				animation_ = GetComponent<ScaleAnimation>();
				if (animation_ == null) animation_ = GetComponent<BaseAnimation>();
				if (animation_ == null)
				{
					ScaleAnimation scale = gameObject.AddComponent<ScaleAnimation>();
					scale.playSpeed = 5.0f;
					scale.reverseSpeed = 5.0f;
					scale.param_start_ = 0.0f;
					scale.param_end_ = 1.0f;
					animation_ = scale;
				}
			}
			return animation_;
		}
	}

	/// <summary>
	/// Button state while the window is open.
	/// </summary>
	protected virtual ButtonState state_on_completely_opened
	{
		get { return ButtonState.Popup; }
	}

	public bool is_animating { get { return is_animating_; } }

	public virtual void Open()
	{
		Open(null);
	}

	/// <summary>
	/// Plays the open animation; one_shot_on_opened runs once it has ended.
	/// </summary>
	public virtual void Open(WindowCallBack one_shot_on_opened)
	{
		if (!gameObject.activeSelf) gameObject.SetActive(true);
		ButtonSystem button_system = game_system.button_system;
		// A window opened while another one's animation has set the buttons Off gives back that one's state.
		if (!is_animating_ && !is_open) state_before_open_ = s_last_opened_ != null && s_last_opened_.is_animating_ ? s_last_opened_.state_before_open_ : button_system.state;
		s_last_opened_ = this;
		button_system.state = ButtonState.Off;
		is_open = true;

		StopAnimationCoroutine();
		_animation.play();
		animation_coroutine_ = StartCoroutine(OpenCoroutine(one_shot_on_opened));
	}

	public virtual void Close()
	{
		Close(null);
	}

	/// <summary>
	/// Plays the close animation; one_shot_on_close runs once it has ended, after the button
	/// state from before Open is back.
	/// </summary>
	public virtual void Close(WindowCallBack one_shot_on_close)
	{
		PopBackKey();
		game_system.button_system.state = ButtonState.Off;

		StopAnimationCoroutine();
		_animation.reverse();
		animation_coroutine_ = StartCoroutine(CloseCoroutine(one_shot_on_close));
	}

	/// <summary>
	/// The back key while the window is open.
	/// </summary>
	protected virtual void OnBackKey()
	{
	}

	private IEnumerator OpenCoroutine(WindowCallBack one_shot_on_opened)
	{
		is_animating_ = true;
		yield return null;
		while (!_animation.isEnd()) yield return null;
		is_animating_ = false;
		animation_coroutine_ = null;

		game_system.button_system.state = state_on_completely_opened;
		PushBackKey();

		if (one_shot_on_opened != null) one_shot_on_opened();
		if (open_callback != null) open_callback();
	}

	private IEnumerator CloseCoroutine(WindowCallBack one_shot_on_close)
	{
		is_animating_ = true;
		yield return null;
		while (!_animation.isEnd()) yield return null;
		is_animating_ = false;
		is_open = false;
		animation_coroutine_ = null;

		game_system.button_system.state = state_before_open_;

		if (one_shot_on_close != null) one_shot_on_close();
		if (close_callback_ != null) close_callback_();
	}

	private void StopAnimationCoroutine()
	{
		if (animation_coroutine_ != null)
		{
			StopCoroutine(animation_coroutine_);
			animation_coroutine_ = null;
		}
		is_animating_ = false;
	}

	private void PushBackKey()
	{
		if (back_key_pushed_) return;
		AndroidBackKey back_key = game_system.button_system.back_key;
		if (back_key == null) return;
		back_key.Push(OnBackKey);
		back_key_pushed_ = true;
	}

	/// <summary>
	/// Takes this window's back key handler off the stack (if it is on top).
	/// </summary>
	protected void PopBackKey()
	{
		if (!back_key_pushed_) return;
		back_key_pushed_ = false;
		AndroidBackKey back_key = game_system.button_system.back_key;
		if (back_key == null || back_key.stack_count == 0) return;
		back_key.Pop();
	}

	/// <summary>
	/// Forgets an open or a close in progress (the window was despawned or hidden); one cut short
	/// gives back the button state from before Open, as the end of a close does.
	/// </summary>
	protected void ResetWindowState()
	{
		if (is_animating_) game_system.button_system.state = state_before_open_;
		StopAnimationCoroutine();
		PopBackKey();
		is_open = false;
	}
}
