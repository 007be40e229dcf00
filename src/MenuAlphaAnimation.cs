/*
 * Menu alpha fade that delays play and reverse by wait_time_ through coroutines and exposes delay
 * and speeds through IAnimation. Awake sets no auto play, auto stop and an ease-in-out curve
 * without calling base.Awake, so SetParam and SetSpeed call base.Awake to recompute after they
 * change values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuAlphaAnimation : AlphaAnimation,IAnimation, IMenuAnimationBase
{
		// ウエイトタイム
		float wait_time_ = 0.0f;
		/// <summary>
		/// True only while a delay coroutine runs, so isEnd reports unfinished during the wait even
		/// if enabled is false.
		/// </summary>
		bool is_wait_ = false;

		// IAnimationを実装
		public BaseAnimation anim{
				get {
						return (BaseAnimation)this;
				}
		}

		public float wait_time {
				get {
						return wait_time_;
				}
				set {
						wait_time_ = value;
				}
		}

		public float play_speed {
				get {
						return playSpeed;
				}
				set {
						playSpeed = value;
				}
		}

		public float reverse_speed {
				get {
						return reverseSpeed;
				}
				set {
						reverseSpeed = value;
				}
		}

		protected override void Awake ()
		{
				// auto_playだと初期のremoveDragAlphaをawakeで取ろうとしたとき
				// まだスパイクが初期化されていないので不可
				auto_play_ = false;
				auto_stop_ = true;

				// shopのview→order などイージング指定したい
				animation_ = AnimationCurve.EaseInOut (0.0f, 0.0f, 1.0f, 1.0f);
		}

		public override void play ()
		{
				StartCoroutine (WaitPlay ());
		}

		IEnumerator WaitPlay ()
		{
				is_wait_ = true;
				yield return new WaitForSeconds (wait_time_);
				is_wait_ = false;
				base.play ();
		}

		public override void reverse ()
		{
				StartCoroutine (WaitReverse ());
		}

		IEnumerator WaitReverse ()
		{
				is_wait_ = true;
				yield return new WaitForSeconds (wait_time_);
				is_wait_ = false;
				base.reverse ();
		}

		public override bool isEnd ()
		{
				//Enableがfalseになると描画がスキップされてしまう問題回避
				return (enabled == false && is_wait_ == false);
		}

		// 開始位置と終了位置を設定し計算する
		public void SetParam (float start, float end, int axis)
		{
				param_start_ = start;
				param_end_ = end;

				// 計算し直す
				base.Awake ();
		}

		// 再生速度を設定
		public void SetSpeed (float speed)
		{
				playSpeed = speed;

				// 計算し直す
				base.Awake ();
		}

		// AnimationCurveを設定
		public void SetAnimationCurve (Keyframe start_key_frame, Keyframe end_key_frame)
		{
				// Keys 0 and 1 are the two keys of the EaseInOut curve built in Awake, so these
				// replace its start and end.
				animation_.MoveKey (0, start_key_frame);
				animation_.MoveKey (1, end_key_frame);
		}

		/// <summary>
		/// Start runs after Awake, so sprite_ is set only then, from the first UIWidget on this
		/// object or its children.
		/// </summary>
		void Start ()
		{
				// スプライトセット
				sprite_ = gameObject.GetComponentInChildren<UIWidget>();
		}
}
