/*
 * Controls the home room cameras and the camera Animator. SetCameraIn, PlayCameraIn and
 * PlayCameraOut set the Animator's in and out flags, and LateUpdate ends the out phase once the
 * Animator reaches camera_wait. camera_wait and camera_out together decide is_playing.
 * SettingLoginBonusCameraLayer switches the culling masks and field of view between the login
 * bonus layout and the normal one.
 */
using UnityEngine;

public class HomeRoomCamera : MonoBehaviour
{

	[SerializeField]
	Transform[] eye_line_anchor_;


	public Transform adv_anchor_transform { get { return adv_anchor_transform_; } }
	[SerializeField]
	Transform adv_anchor_transform_;

	public Transform login_adv_anchor_transform { get { return login_adv_anchor_transform_; } }
	[SerializeField]
	Transform login_adv_anchor_transform_;

	// エモーショナルシーン用カメラ
	[SerializeField]
	private Camera emotional_camera_;
	public Camera main_ui_camera;
	public Camera floor_camera;
	public Camera model_camera;
	public GameObject screen_camera_obj;
	//アニメーター

	[SerializeField]
	private Animator camera_animator_;

	private bool camera_out = false;
	//カメラ用アニメーションが再生中かどうか
	private bool camera_wait = true;

	/// <summary>
	/// Anchor values start at 1, so Anchor value 1 maps to index 0.
	/// </summary>
	public Transform GetEyeLineAnchor( Anchor anchor ){ return eye_line_anchor_[(int)(anchor - 1)]; }
	public bool CameraWait{get{return camera_wait;}}
	public bool is_playing
	{
		get
		{
			bool ret_b = false;
			if( camera_wait == false )
			{
				// While idle this is false. During the out phase it is true. Otherwise it is true
				// while the current state has time left.
				ret_b = camera_out == false ? GetCameraAnimTime() > 0 : camera_out;
			}

			return ret_b;
		}
	}

	public void SetCharaTopCamera( bool flag )
	{
		int character_layer = LayerMask.NameToLayer( "Character" );
		if( flag == true )
		{
			model_camera.gameObject.SetActive( true );
			screen_camera_obj.gameObject.SetActive( true );
			// Layer & 31 keeps the shift within an int mask. true hides the Character layer from
			// the floor camera while the model and screen cameras are shown; false does the
			// reverse.
			floor_camera.cullingMask &= ~( 1 << ( character_layer & 31 ) );
		}
		else
		{
			model_camera.gameObject.SetActive( false );
			screen_camera_obj.gameObject.SetActive( false );
			floor_camera.cullingMask |= ( 1 << ( character_layer & 31 ) );
		}
	}

	public void SettingLoginBonusCameraLayer( bool flag )
	{
		int ui_layer = LayerMask.NameToLayer( "UISUb" );
		int room_layer = LayerMask.NameToLayer( "Floor" );

		if( flag == true )
		{
			main_ui_camera.cullingMask |= ( 1 << ( ui_layer & 31 ) );
			model_camera.cullingMask &= ~( 1 << ( room_layer & 31 ) );
			// The login bonus layout narrows both cameras to a 15° field of view, and the normal
			// layout restores 42°. The normal layout leaves the emotional camera's enabled state
			// as it is.
			model_camera.fieldOfView = 15.0f;

			emotional_camera_.enabled = true;
			emotional_camera_.fieldOfView = 15.0f;
		}
		else
		{
			//ログインボーナスの表示が終わった
			main_ui_camera.cullingMask &= ~( 1 << ( ui_layer & 31 ) );
			model_camera.cullingMask|= ( 1 << ( room_layer & 31 ) );
			model_camera.fieldOfView = 42.0f;

			emotional_camera_.fieldOfView = 42.0f;
		}
	}

	public void SetCameraIn()
	{
		camera_wait = false;
		emotional_camera_.enabled = false;
		camera_animator_.Play( "camera_in_wait" );
		camera_animator_.SetBool( "in", true );
		camera_animator_.SetBool( "out", false );

		// Called last, this re-enables the emotional camera that was disabled a few lines above.
		SettingLoginBonusCameraLayer(true);
	}

	//「camera_in」アニメーション再生関数
	public void PlayCameraIn()
	{
		camera_wait = false;
		emotional_camera_.enabled = false;
		camera_animator_.SetBool( "in", true );
		camera_animator_.SetBool( "out", false );
	}

	//「camera_out」アニメーション再生関数
	public void PlayCameraOut()
	{
		camera_out = true;
		emotional_camera_.enabled = false;
		camera_animator_.SetBool( "out", true );
		camera_animator_.SetBool( "in", false );
	}

	void LateUpdate()
	{
		//「camera_out」フラグがONなら「camera_out」アニメーション中判定
		if( camera_out == true )
		{
			//「camera_out」アニメーション終了判定
			if( camera_animator_.GetCurrentAnimatorStateInfo(0).IsName("camera_wait") == true )
			{
				
				// The out phase ends when layer 0 reaches camera_wait. The camera is then idle and
				// the emotional camera is shown again.
				camera_out = false;
				camera_wait = true;
				emotional_camera_.enabled = true;
			}
		}
	}

	public float GetCameraAnimTime( bool timeLeft = true )
	{
		float ret_f = 0;

		AnimatorStateInfo state_info = camera_animator_.GetCurrentAnimatorStateInfo( 0 );

		ret_f = state_info.length;
		if( timeLeft == true )
		{
			// Remaining time: a 2-second state at normalizedTime 0.25 leaves 1.5 seconds. At
			// normalizedTime 1 or more the result is 0 or negative.
			ret_f -= state_info.length * state_info.normalizedTime;
		}

		return ret_f;
	}
}
