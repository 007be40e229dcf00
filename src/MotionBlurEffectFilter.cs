/*
 * Turns on a motion blur component on a camera and moves that camera's local z position and z
 * roll, either at once or linearly over a given time. StartBlur ramps from zero to the targets,
 * and EndBlur ramps from the stored targets back to zero, then switches the blur off. The
 * component is found or added on the first Start or End call, and Update does nothing until then.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class MotionBlurEffectFilter : MonoBehaviour
{
	[SerializeField]
	private Camera						main_camera_	= null;				/*対象一メラ*/
	[SerializeField]
	private Shader						blur_shader_	= null;				/*対象シェーダ*/

	private MotionBlur					blur_			= null;				/*エフェクト*/
	private Transform						blur_trans_		= null;				/*エフェクト用トランスフォーム*/
	private float							blur_pos_cnt_	= 0.0f;				/*移動用カウント*/
	private float							blur_angle_cnt_	= 0.0f;				/*回転用カウント*/
	private float							blur_time_cnt_	= 0.0f;				/*時間用カウント*/
	private float							blur_time_max_	= 0.0f;				/*時間最大値*/

	/*変化状態*/
	private enum State {
		NONE = -1,
		START,
		END,
	};

	private State						blur_state_ = State.NONE;				/*状態*/
	
	void Start () {
		blur_state_ = State.NONE;
	}
	
	
	void Update () {
		//対象がなければなにもしない
		if(blur_ == null){ return; }
		//移動状態ならばアップデート
		if( blur_state_ == State.START)
		{
			UpdateStart();
		}
		else if( blur_state_ == State.END)
		{
			UpdateEnd();
		}
	}
	
	/*準備系処理*/
	void BlurPreparation()
	{
		if( blur_ == null ) {
			if( main_camera_ == null ) { main_camera_ = Camera.main; }
			// blur_ lives on the camera object, so blur_trans_ is the camera's own transform and
			// the ramps move the camera itself.
			blur_ = main_camera_.gameObject.GetComponent<MotionBlur>();
			if(blur_ == null) {
				blur_ = main_camera_.gameObject.AddComponent<MotionBlur>();
			}
			blur_trans_ = blur_.transform;
			blur_.shader = blur_shader_;
			blur_.enabled = false;
			
			blur_.blurAmount = 1.0f;
		}
	}
	
	/*画面全体をブラー状態にして回転開始*/
	public void StartBlur(float angle, float pos, float time)
	{
		BlurPreparation();
		blur_.enabled = true;
		// With no time, the targets are applied at once but not stored, so a later EndBlur ramps
		// back from the last timed StartBlur's targets, or from 0.
		if(time <= 0.0f)
		{
			blur_trans_.localPosition = new Vector3( 0, 0, pos );	/*位置*/
			blur_trans_.localEulerAngles = new Vector3(0, 0, angle);/*角度*/
		}else
		{
			blur_state_ = State.START;							/*状態の設定*/
			blur_pos_cnt_ = pos;								/*最大値の設定*/
			blur_angle_cnt_ = angle;
			blur_time_cnt_ = 0;									/*カウントを０に*/
			blur_time_max_ = time;
			blur_trans_.localPosition = new Vector3( 0, 0, 0 );		/*位置*/
			blur_trans_.localEulerAngles = new Vector3(0, 0, 0);	/*角度*/
		}
	}
	
	//移動アップデート
	void UpdateStart()
	{
		if( blur_.enabled ){
			blur_time_cnt_ += Time.deltaTime;
			if(blur_time_cnt_ < blur_time_max_)
			{
				// Linear ramp: pos 2 over 1 s gives local z 0.5 after 0.25 s. When the ramp
				// finishes, the state is cleared but the blur stays enabled.
				blur_trans_.localPosition = new Vector3( 0, 0, (blur_pos_cnt_*blur_time_cnt_/blur_time_max_) );		/*位置*/
				blur_trans_.localEulerAngles = new Vector3(0, 0, (blur_angle_cnt_*blur_time_cnt_/blur_time_max_));	/*角度*/
			}else
			{
				blur_trans_.localPosition = new Vector3( 0, 0, blur_pos_cnt_ );		/*位置*/
				blur_trans_.localEulerAngles = new Vector3(0, 0, blur_angle_cnt_);	/*角度*/
				
				blur_state_ = State.NONE;
			}
		}
	}
	
	//スピードを徐々に戻しながらブラーを解除する
	public void EndBlur(float time)
	{
		BlurPreparation();
		blur_.enabled = true;
		blur_state_ = State.END;							/*状態の設定*/
		blur_time_cnt_ = 0;									/*カウントを０に*/
		blur_time_max_ = time;
		blur_trans_.localPosition = new Vector3( 0, 0, blur_pos_cnt_ );		/*位置*/
		blur_trans_.localEulerAngles = new Vector3(0, 0, blur_angle_cnt_);	/*角度*/
	}
	
	//移動アップデート
	void UpdateEnd()
	{
		if( blur_.enabled ){
			blur_time_cnt_ += Time.deltaTime;
			if(blur_time_cnt_ < blur_time_max_) 
			{
				blur_trans_.localPosition = new Vector3( 0, 0, (blur_pos_cnt_ - blur_pos_cnt_*blur_time_cnt_/blur_time_max_) );		/*位置*/
				blur_trans_.localEulerAngles = new Vector3(0, 0, (blur_angle_cnt_ - blur_angle_cnt_*blur_time_cnt_/blur_time_max_));	/*角度*/
			}else
			{
				blur_trans_.localPosition = new Vector3( 0, 0, 0 );		/*位置*/
				blur_trans_.localEulerAngles = new Vector3( 0, 0, 0);	/*角度*/
				
				blur_state_ = State.NONE;
				// EndBlur with a time of 0 or less reaches this branch on the first update, so it
				// snaps to zero and disables the blur one frame later.
				blur_.enabled = false;
			}
		}
	}
	
	//なにかに干渉しているかどうか
	public bool IsBlur() {
		// Reports only whether a ramp is running; after StartBlur finishes, the blur stays on
		// while this returns false.
		return !( blur_state_ == State.NONE );
	}
}
