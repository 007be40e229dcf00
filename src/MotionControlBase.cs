/*
 * Drives a character's body Animator and its optional face Animator. The body play and cross-fade
 * helpers record the last state name, which lets PlayEndLoopAnimation follow a motion with idle or
 * with that motion's _ed state. The face methods route numeric ids by their hundreds digit: 1xx
 * ids are eye states and 3xx ids are mouth states. A coroutine blinks the eyes every three to five
 * seconds, and EyeWait re-applies an eye state once the face transition has ended. Initialization
 * and OnEnable can start the body state at a random point, and the coroutines are stopped on
 * disable or destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MotionControlBase : MonoBehaviour
{
    public Transform modelTransform;
    public Transform bodyRootTransform;

    public bool PlayigAnimation;

	public Animator animator;
	public Animator face_animator_;
	/// <summary>
	/// Handle of the running blink coroutine, kept so that StopEyeBlink can stop it. It is null
	/// when no blink coroutine runs.
	/// </summary>
	private IEnumerator eye_blink_;
	private IEnumerator eye_waite_;

	/// <summary>
	/// 待機時に笑顔になるかどうか
	/// </summary>
	public bool override_idle_face_smile = false;

    private bool random_start = false;
    private int random_start_state_name = -1;
	/// <summary>
	/// The last requested eye id. The blink coroutine fades back to this state after each blink.
	/// </summary>
	private int play_eye_id = 100;
	private int play_mouth_id = 300;
	private string pre_play_state_name_ = string.Empty;
    private bool is_talk_ = false;

	/// <summary>
	/// 直前の口のid
	/// </summary>
	public int pre_play_mauth_id{
		get{ return play_mouth_id;}
	}

    /// <summary>
    /// Motions in this list get no follow-up in PlayEndLoopAnimation. Motions in the next list fall
    /// back to idle, and any other motion continues with its _ed state.
    /// </summary>
    List<string> motion_name_no_end_state_name = new List<string> { "idle", "grown_up", "happy", "reply", "shock" };
    List<string> motion_name_idle_end_state_name = new List<string> { "overlook", "C", "item", "talk" };

	/// <summary>
    /// 直前のアニメーション名
	/// </summary>
	private string pre_play_state_name{
		get { return pre_play_state_name_; }
		set {
			// Drops the last underscore and everything after it, so talk_02 is stored as talk and
			// then matched against the lists above. A name without an underscore is kept whole.
			if( value.Contains("_") ){
				pre_play_state_name_ = value.Substring(0,value.LastIndexOf("_"));
			}else{
				pre_play_state_name_ = value;
			}
		}
	}

    public bool is_talk {
        get { return is_talk_; }
    }

    public virtual void AnimatorPlay(string play_name,bool rebind = true)
    {
        if (rebind)
        {
            animator.Rebind();
        }
        pre_play_state_name = play_name;
        animator.Play(play_name);
    }

    public void AnimatorPlayRandom( string play_name)
    {
        pre_play_state_name = play_name;
        // Starts at a random normalized time between 0 and 1, so several instances playing the
        // same state do not run in step.
        animator.Play(play_name,0,Random.Range(0f,1f));
    }

    public void AnimatorCrossFade(string play_name,float cross_fade_time) {
        pre_play_state_name = play_name;
        animator.CrossFade(play_name,cross_fade_time);
    }
    public void AnimatorCrossFadeRandom(string play_name, float cross_fade_time)
    {
        pre_play_state_name = play_name;
        // Layer -1 together with a random normalized start time gives the same random offset when
        // cross-fading.
        animator.CrossFade(play_name, cross_fade_time,-1, Random.Range(0f,1f));
    }

    public void FaceCrossFade(string play_name, float cross_fade_time)
    {
        if (face_animator_ != null && face_animator_.runtimeAnimatorController != null)
        {
            face_animator_.CrossFade(play_name, cross_fade_time);
        }
    }

	public void FaceCrossFade(int play_id,float cross_fade_time)
	{
		if (gameObject.activeInHierarchy && face_animator_ != null && face_animator_.runtimeAnimatorController != null)
		{
			// The hundreds digit selects the face part. For example, 102 gives 1 (eyes) and 399
			// gives 3 (mouth).
			int ins = Mathf.FloorToInt (play_id / 100f);
		
			// 瞬き対応
			if( ins == 1) {
				play_eye_id = play_id;

                // Eye ids skip the direct play below. Blinking is stopped and any pending EyeWait
                // is replaced, and EyeWait itself then performs the cross-fade and restarts
                // blinking.
                StopEyeBlink();
				if ( eye_waite_ != null ) {
                    StopCoroutine(eye_waite_); 
                }

	    		eye_waite_ = EyeWait(play_id,cross_fade_time); 

                StartCoroutine(eye_waite_);

				return;
			}

			// 口パク対応
			if (ins == 3) {
				// With the smile override on, the neutral mouth 300 is replaced by 302.
				if( override_idle_face_smile && play_id == 300){
					play_id = 302;
				}
                // Id 399 sets the talking flag but leaves play_mouth_id unchanged, so
                // pre_play_mauth_id still returns the last mouth id that was not 399.
                if (play_id == 399)
                {
                    is_talk_ = true;
                }
                else {
                    play_mouth_id = play_id;
                    is_talk_ = false;
                }
			}
            
            // Fade times of 0.1 or less jump straight to the state instead of cross-fading.
            if (cross_fade_time > 0.1f)
            {
                face_animator_.CrossFade(play_id.ToString(), cross_fade_time);
            }
            else
            {
                face_animator_.Play(play_id.ToString());
            }
		}
	}

    IEnumerator EyeWait(int play_id, float cross_fade_time) 
	{
		// 瞬き対応
		if (play_eye_id > 101 & play_eye_id < 105) {
		}else{

			// Reached only for eye ids outside 102 to 104. Those three ids start no blink
			// coroutine, so they are held without blinking.
			eye_blink_ = EyeBlink (play_eye_id);
			StartCoroutine(eye_blink_);
		}

        face_animator_.CrossFade(play_id.ToString(), cross_fade_time);

        // Waits two frames so the cross-fade has started before the transition is polled, then
        // waits until that transition has finished.
        yield return null;
        yield return null; 
        while (face_animator_.GetAnimatorTransitionInfo(0).normalizedTime > 0) 
        {
            yield return null;
        }

        // If the face did not end up in the requested state after the transition, the cross-fade
        // is issued again.
        if (!face_animator_.GetCurrentAnimatorStateInfo(0).IsName(play_id.ToString())) {
            face_animator_.CrossFade(play_id.ToString(), cross_fade_time);
        }
    }

    /// <summary>
    /// アニメーション終了時にidle or _edのアニメーションループをつなげる
    /// </summary>
    public void PlayEndLoopAnimation()
    {
        if (pre_play_state_name != null && pre_play_state_name != string.Empty)
        {
            if (motion_name_idle_end_state_name.Contains(pre_play_state_name))
            {
                // Dividing 0.2 by the current state's length gives a normalized fade of about 0.2
                // seconds. For a 2-second state the value is 0.1.
                animator.CrossFade("idle", 0.2f / animator.GetCurrentAnimatorStateInfo(0).length);
            }
            else if (motion_name_no_end_state_name.Contains(pre_play_state_name))
            {
                // idle
            }
            else
            {
                // Any other motion continues with its own closing state, so wave cross-fades to
                // wave_ed.
                animator.CrossFade(pre_play_state_name + "_ed", 0.2f / animator.GetCurrentAnimatorStateInfo(0).length);
                // _ed
            }
        }
    }

    public bool IsPlay(string in_name)
    {
        return animator.GetCurrentAnimatorStateInfo(0).IsName(in_name);
    }

    public void AnimatorPlaySpeedChange( float speed) {
        animator.speed = speed;
        if (face_animator_ != null)
        {
            face_animator_.speed = speed;
        }
    }

    /// <summary>
    /// 残りのモーション時間を取得
    /// </summary>
    public float GetMotionTime( bool timeLeft = true)
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        float ret_time = stateInfo.length;
        if (timeLeft)
        {
            // Subtracts the elapsed part. A 3-second state at normalized time 0.5 leaves 1.5
            // seconds, and the Playing property tests whether this remainder is above zero.
            ret_time -= stateInfo.length * stateInfo.normalizedTime;
        }
        return ret_time;
    }

    public bool Playing {
        get
        {
            return GetMotionTime() > 0;
        }
    }

    protected void Initialization(bool random = true)
    {
        if (face_animator_ != null && face_animator_.runtimeAnimatorController != null)
        {

            play_eye_id = 100;
            eye_blink_ = EyeBlink(play_eye_id);
            StartCoroutine(eye_blink_);

			if( override_idle_face_smile ){
				face_animator_.Play("303");
			}
        }

        // ランダム設定がTrueならば、アニメーション開始時に開始フレームをランダムにいじる
        if (random)
        {
            random_start = random;
            if (animator != null)
            {
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                // Records the current base-layer state so that OnEnable can restart it at a random
                // point later.
                random_start_state_name = stateInfo.shortNameHash;
            }

            animator.Play(random_start_state_name, 0, Random.Range(0f, 1f));
        }
    }

	// 瞬き用
	IEnumerator EyeBlink(int eye_id){
		
        // Alternates two phases. First it waits 3 to 5 seconds and fades to eye state 102. Next it
        // waits a frame and for that transition to end, then fades back to play_eye_id, which may
        // have changed in the meantime.
        bool blinked = false;

		while (true)
		{

            // 1フレームおきに次のアニメーションが実行されているかを確認し、実行
            if (blinked)
            {
                // Each yield may resume after face_animator_ has been cleared. The field is
                // therefore checked again after every wait, and the handle is cleared before the
                // coroutine ends.
                if (face_animator_ == null)
                {
                    eye_blink_ = null;
                    yield break;
                }

                yield return null;

                while (face_animator_ != null ) {

                    if (face_animator_.GetAnimatorTransitionInfo(0).normalizedTime > 0)
                    {
                        yield return null;
                    }
                    else
                    {
                        break;
                    }
                }

                if (face_animator_ == null)
                {
                    eye_blink_ = null;
                    yield break;
                }
                
				face_animator_.CrossFade(play_eye_id.ToString(), 2f,0);

                blinked = false;
			}
			else{
                // 3~5秒に一回実行
                yield return new WaitForSeconds(Random.Range(3f, 5f));

                if (face_animator_ == null)
                {
                    eye_blink_ = null;
                    yield break;
                }

                face_animator_.CrossFade("102", 2f,0);
                
                blinked = true;
			}
            
        }
	}

	void OnEnable(){

        // Picks a new random start point each time the object is enabled again, but only if
        // Initialization recorded a state.
        if( animator != null  && random_start){
			animator.Play(random_start_state_name,0,Random.Range(0f,1f));
		}

		if (face_animator_ != null && face_animator_.runtimeAnimatorController != null) {
            face_animator_.Play(play_eye_id.ToString());

            // 瞬き対応
            if (play_eye_id > 101 && play_eye_id < 105)
            {
            }
            else
            {
                // Uses the same rule as EyeWait: eye ids 102 to 104 are held without blinking, and
                // any other id restarts the blink loop.
                eye_blink_ = EyeBlink(play_eye_id);
                StartCoroutine(eye_blink_);
            }
				
			if( override_idle_face_smile ){
				face_animator_.Play("303");
			}
        }
        return; 
	}

    void OnDisable() {
        // Clears the blink handle so that a later OnEnable starts a fresh blink coroutine.
        StopEyeBlink();
    }

    public void StopEyeBlink() {
        if (eye_blink_ != null)
        {
            StopCoroutine(eye_blink_);
            eye_blink_ = null;
        }
    }

    void OnDestroy() {
        StopEyeBlink();

		// EyeWait is stopped here as well, because StopEyeBlink does not touch it.
		if (eye_waite_ != null)
        {
            StopCoroutine(eye_waite_);
            eye_waite_ = null;
        }
   }
}
