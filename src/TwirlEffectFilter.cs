/*
 * Turns on a twirl image effect on a camera and sets its angle either at once or linearly over a
 * given time. StartTwirl ramps from 0 to the target, and EndTwirl ramps from the stored target
 * back to 0, then turns the effect off. The component is found or added on first use, and Update
 * does nothing until then.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TwirlEffectFilter : MonoBehaviour {
	[SerializeField]
	private Camera						main_camera_	= null;					/*対象一メラ*/
	[SerializeField]
	private Shader						twirl_shader_	= null;					/*対象シェーダ*/

	private Twirl						twirl_			= null;					/*エフェクト*/
	private float						twirl_angle_cnt_	= 0.0f;				/*回転用カウント*/
	private float						twirl_time_cnt_	= 0.0f;					/*時間用カウント*/
	private float						twirl_time_max_	= 0.0f;					/*時間最大値*/

	/*変化状態*/
	private enum State {
		NONE = -1,
		START,
		END,
	};
	private State							twirl_state_ = State.NONE;				/*状態*/

	// Use this for initialization
	void Start () {
		twirl_state_ = State.NONE;
	}
	
	// Update is called once per frame
	void Update () {
		//対象がなければなにもしない
		if(twirl_ == null){ return; }
		//移動状態ならばアップデート
		if( twirl_state_ == State.START)
		{
			UpdateStart();
		}
		else if( twirl_state_ == State.END)
		{
			UpdateEnd();
		}
	}

	/*準備系処理*/
	void TwirlPreparation()
	{
		if( twirl_ == null ) {
			if( main_camera_ == null ) { main_camera_ = Camera.main; }
			twirl_ = main_camera_.gameObject.GetComponent<Twirl>();
			if(twirl_ == null) {
				twirl_ = main_camera_.gameObject.AddComponent<Twirl>();
			}
			twirl_.shader = twirl_shader_;
			twirl_.enabled = false;

			twirl_.radius.x = 1.0f;
			twirl_.radius.y = 1.0f;
		}
	}

	/*画面全体をブラー状態にして回転開始*/
	public void StartTwirl(float angle,float time)
	{
		TwirlPreparation();
		twirl_.enabled = true;

		if(time <= 0.0f)
		{
			// Applied at once without storing the angle, so a later EndTwirl starts from the last
			// timed target, or from 0.
			twirl_.angle = angle;
		}else
		{
			twirl_state_ = State.START;							/*状態の設定*/
			twirl_angle_cnt_ = angle;
			twirl_time_cnt_ = 0;								/*カウントを０に*/
			twirl_time_max_ = time;
			twirl_.angle = 0;									/*回転角度*/
		}
	}

	//移動アップデート
	void UpdateStart()
	{
		if( twirl_.enabled ){
			twirl_time_cnt_ += Time.deltaTime;
			if(twirl_time_cnt_ < twirl_time_max_)
			{
				// Example: angle 90 over 2 s gives 22.5 after 0.5 s. When the ramp finishes, the
				// state clears but the effect stays on.
				twirl_.angle = twirl_angle_cnt_*twirl_time_cnt_/twirl_time_max_;	/*時間に合わせて角度を変える*/
			}else
			{
				twirl_.angle = twirl_angle_cnt_;
				
				twirl_state_ = State.NONE;
			}
		}
	}

	//スピードを徐々に戻しながらブラーを解除する
	public void EndTwirl(float time)
	{
		TwirlPreparation();
		twirl_.enabled = true;
		twirl_state_ = State.END;							/*状態の設定*/
		twirl_time_cnt_ = 0;								/*カウントを０に*/
		twirl_time_max_ = time;
		twirl_.angle = twirl_angle_cnt_;					/*回転角度*/
	}
	
	//移動アップデート
	void UpdateEnd()
	{
		if( twirl_.enabled ){
			twirl_time_cnt_ += Time.deltaTime;
			if(twirl_time_cnt_ < twirl_time_max_) 
			{
				twirl_.angle = twirl_angle_cnt_ - twirl_angle_cnt_*twirl_time_cnt_/twirl_time_max_;
			}else
			{
				twirl_.angle = 0;
				
				twirl_state_ = State.NONE;
				// With a time of 0 or less, this branch runs on the first update, so the effect
				// turns off one frame after EndTwirl.
				twirl_.enabled = false;
			}
		}
	}
	
	//なにかに干渉しているかどうか
	public bool IsTwirl() {
		// Reports only whether a ramp is running, not whether the effect is enabled.
		return !( twirl_state_ == State.NONE );
	}
}
