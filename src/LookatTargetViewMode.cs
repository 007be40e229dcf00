/*
 * Orbits, zooms and aims a camera rig from ViewController gestures. One-finger drags set target
 * angles for root_tf_, pinches set a target z for axis_, and two-finger drags set a look angle for
 * camera_, optionally pushing springs through springManagerAddForce. Handlers only change targets,
 * and Update moves the transforms toward them. root_tf_ covers a config_speed share of the
 * remaining gap on each frame, so it eases out. Start needs view_ctrl_, root_tf_ and
 * GameSystem.instance, and also axis_ when panning is on.
 */
using UnityEngine;

public class LookatTargetViewMode : MonoBehaviour
{
  [SerializeField][Header("ズーム距離")]
  float to_zoom_volume = 0;// ズーム距離.

  [SerializeField][Header("Rootの回転にリミットを設けるかどうか")][Space(15)]
  bool limit_root_angle_ = false;

  [Header("Rootの回転操作反転　X軸")]
  public bool drag_input_reverse_x_ = false;

  [Header("Rootの回転操作反転　Y軸")]
  public bool drag_input_reverse_y_ = false;

  // ----------------

  [SerializeField][Space(15)]
  ViewController view_ctrl_;// 視点を操作する処理.

  [SerializeField]
  Transform root_tf_;// 回転操作で利用する.

  [SerializeField][Space(15)]
  protected Transform axis_;// ズームで利用する.

  [SerializeField]
  protected Transform camera_;// パンで利用する.

  // ----------------

  [SerializeField]
  [Space]
  [Header("Rootを軸としたカメラの角度")]
  Vector2 to_root_angle = Vector2.zero;// 現在のRootを軸としたカメラの角度.

  [SerializeField]
  [Header("カメラ首振りの角度")]
  Vector2 to_camera_angle = Vector2.zero;// 現在のカメラ首振りの角度.

  [Header("リミットを設けた場合の最大角度")]
  [SerializeField]
  float root_angle_limit_ = 45.0f;// Root回転にリミットをつけるなら利用.

  [SerializeField][Header("Rootの最小仰角")]
  float xRotateMin = -30;// Rootの最小仰角.
  
  [SerializeField][Header("Rootの最大仰角")]
  float xRotateMax = 50;// Rootの最大仰角.

  [SerializeField][Header("ドラッグの値の係数")]
  float RotateRate = 0.2f;// ドラッグの距離の係数.

  [Header("ピンチによるズームを有効にするかどうか")][SerializeField]
  [Space(0)]
  [Space(15)]
  bool update_zoom_ = true;// Updateのなかで処理するかどうか.

  [SerializeField][Header("最大ズーム距離")]
  float ZoomFarMax = 20;// 最大ズーム距離.

  [Header("最小ズーム距離")][SerializeField]
  float ZoomNearMax = 5;// 最小ズーム距離.

  public float zoom_rate = 0.01f;// ピンチの距離の係数

  [SerializeField]
  [Space(15)]
  [Header("ダブルドラッグによるカメラのパンを有効にするかどうか")]
  bool update_pan_ = true;// Updateのなかで処理するかどうか.

  [SerializeField]
  Vector2 CameraEularMin = new Vector2(-6.00f, -5.00f);// カメラの最小角度

  [SerializeField]
  Vector2 CameraEularMax = new Vector2(6.00f, 5.00f);// カメラの最大角度

  [SerializeField]
  [Header("移動速度")]
  float MoveMaxRate = 700.0f * 0.001f;// カメラパンの移動率.

  [SerializeField]
  float rootMoveSpeed = 1.0f;// ルートを移動させる移動速度

  [SerializeField]
  float config_speed        = 0.5f;// 移動速度.
  ButtonSystem button_system;// ボタンシステムを参照する.
  float          screen_size_ratio     = 1.0f;// 画面サイズに対する現在の画面サイズの比率.
  bool           angle_lock_           = false;// 角度を操作するボタンが押させれていたら現在配置位置から動かないようにする.
  Vector2 camera_angle_move_speed = Vector2.zero;// カメラが動く速度.

  float current_y_angle       = 0;    // 現在の Y軸での回転行列の情報を持つ余地.
  float rota_axis_to_x_speed       = 0;// X軸を回転させる移動速度.
  float rota_axis_to_y_speed       = 0;// Y軸を回転させる移動速度.

  System.Action<Vector3> spring_add_force_;// スプリングマネージャのリストに格納された値に力を加える.

  public event System.Action<Vector3> springManagerAddForce
  {
    add { spring_add_force_ += value; }
    remove { spring_add_force_ -= value; }
  }

  // この視点操作にフックさせるなら実装する.
  [SerializeField]
  private bool UseController = true;

  void Start()
  {
    this.current_y_angle = this.root_tf_.localEulerAngles.y;
    if(this.UseController == true)
    {
      this.view_ctrl_.OnDragStart += ViewOnDragStart;// 一度ドラッグを開始したら最低位置ドラッグに操作を行う.
      this.view_ctrl_.OnDrag      += ViewOnDrag;    // ドラッグ. 
      if (this.update_zoom_ == true) { this.view_ctrl_.OnPinchIO += ViewOnPinchIO; }// ピンチはオプションなので参照してないと登録しない.
      if (this.update_pan_ == true)
      {
        // The zoom target starts from axis_'s current z, so the first UpdateZoom in this case does
        // not move it.
        to_zoom_volume = this.axis_.localPosition.z;
        this.view_ctrl_.OnDoubleFinger += ViewOnDoubleFinger;// ダブルドラッグを参照していなければ続きを行わない.
      }
    }
    this.button_system = GameSystem.instance.button_system;// ボタンシステムを参照する.
  }

  void Update()
  {
    this.UpdateRootAngele();// 現在値を元にRootを回転させる.
    if (this.update_zoom_ == true) { this.UpdateZoom(); } // ズーム.
    if (this.update_pan_ == true) { this.CameraRotationUpdate(); }// 首振り.
  }

  void ViewOnDragStart(Vector2 dragStartPosition)
  {

  }

  /// <summary>
  /// 視点設定のリセット.
  /// </summary>
  /// <param name="angle_lock"></param>
  public void AngleReset(bool angle_lock)
  {
    // This sets both targets to 0 so Update eases the root back. With angle_lock true, later drags
    // are ignored until AngleReset is called again with false.
    this.angle_lock_     = angle_lock;
    this.to_root_angle.y = 0;
    this.to_root_angle.x = 0;
  }

  /// <summary>
  /// 回転処理
  /// </summary>
  void UpdateRootAngele()
  {
    // With config_speed 0.5 and the root at 10 degrees aiming for 30, the step is 10, so it
    // reaches 20 on this frame and 25 on the next, halving the gap each frame.
    this.rota_axis_to_x_speed = Mathf.Abs(Mathf.DeltaAngle(this.root_tf_.localEulerAngles.x, this.to_root_angle.x)) * this.config_speed;// X軸側移動速度.
    // Y is kept unwrapped in current_y_angle so plain MoveTowards can follow to_root_angle.y past
    // 360, while X is read back from the transform and stepped with MoveTowardsAngle.
    this.rota_axis_to_y_speed = Mathf.Abs(this.current_y_angle - this.to_root_angle.y)                             * this.config_speed;// Y軸側移動速度.

    this.current_y_angle = Mathf.MoveTowards(this.current_y_angle, this.to_root_angle.y, this.rota_axis_to_y_speed);
    this.root_tf_.localEulerAngles = new Vector3(Mathf.MoveTowardsAngle(this.root_tf_.localEulerAngles.x, this.to_root_angle.x, this.rota_axis_to_x_speed), this.current_y_angle, 0);
  }

  public void ViewOnDrag(Vector2 deltaMovement)
  {
    // Drags are also ignored when the shared button system is in any state other than Normal or
    // All.
    if (button_system.state != ButtonState.Normal && button_system.state != ButtonState.All) { return; }// 処理不許可の場合.
    if (UICamera.isOverUI == true){ return; }
    if (angle_lock_ == true) { return; }// 角度調整不許可の場合.
    deltaMovement *= this.screen_size_ratio;// 移動速度の調整.

    if( drag_input_reverse_x_ )
      deltaMovement.x *= -1f;         

    if( drag_input_reverse_y_ )
      deltaMovement.y *= -1f;         

    // A y delta of 10 with RotateRate 0.2 lowers the X target by 2, which is kept within
    // xRotateMin..xRotateMax (-30..50 by default).
    to_root_angle.x = Mathf.Clamp(to_root_angle.x - deltaMovement.y * RotateRate, xRotateMin, xRotateMax);// X軸方向の値を最適化する.

    if (limit_root_angle_ == true)
    {
      // With the limit on, Y stays within ±root_angle_limit_; otherwise it grows without bound.
      to_root_angle.y = Mathf.Clamp(to_root_angle.y + deltaMovement.x * RotateRate, -root_angle_limit_, root_angle_limit_);
    }else
    {
      to_root_angle.y += deltaMovement.x * RotateRate;
    }
  }

  void UpdateZoom()
  {
    Vector3 p = axis_.localPosition;
    float moveSpeed = Mathf.Abs(to_zoom_volume - p.z) * config_speed;// 移動速度.
    this.to_zoom_volume = Mathf.MoveTowards(this.to_zoom_volume, p.z, moveSpeed);
    p.z = to_zoom_volume;
    axis_.localPosition = p;
  }

  public void ViewOnPinchIO(float distance)
  {
    if (UICamera.isOverUI == true) { return; }// UI上だったら処理をしない.
    distance *= this.screen_size_ratio;// 移動速度の調整.
    to_zoom_volume = to_zoom_volume + (distance * zoom_rate);
    // The range is asymmetric, -ZoomFarMax..ZoomNearMax (-20..5 by default), so spreading the
    // fingers gives a positive distance that raises z toward the near limit.
    to_zoom_volume = Mathf.Clamp(to_zoom_volume, -ZoomFarMax, ZoomNearMax);
  }

  /// <summary>
  /// Each frame steps by the fixed amount set in ViewOnDoubleFinger rather than easing. With
  /// config_speed 0.5, a 4 degree gap closes in two steps of 2 degrees.
  /// </summary>
  void CameraRotationUpdate() { this.camera_.localEulerAngles = new Vector3(Mathf.MoveTowardsAngle(camera_.localEulerAngles.x, to_camera_angle.x, camera_angle_move_speed.x), Mathf.MoveTowardsAngle(camera_.localEulerAngles.y, to_camera_angle.y, camera_angle_move_speed.y), 0); }

  public void ViewOnDoubleFinger(Vector2 deltaMovement)
  {
    if (UICamera.isOverUI == true){ return; }
    deltaMovement *= screen_size_ratio;// 移動速度の調整.

    // A target above 180 is wrapped to its negative equivalent, so 354 becomes -6, before clamping
    // against CameraEularMin..CameraEularMax.
    if (to_camera_angle.x > 180.0f) to_camera_angle.x -= 360.0f;
    if (to_camera_angle.y > 180.0f) to_camera_angle.y -= 360.0f;

    to_camera_angle.x = Mathf.Clamp((to_camera_angle.x + deltaMovement.y * MoveMaxRate), CameraEularMin.x, CameraEularMax.x);
    to_camera_angle.y = Mathf.Clamp((to_camera_angle.y - deltaMovement.x * MoveMaxRate), CameraEularMin.y, CameraEularMax.y);

    camera_angle_move_speed.x = Mathf.Abs(Mathf.DeltaAngle(camera_.localEulerAngles.x, to_camera_angle.x)) * this.config_speed;// 移動速度の計算.
    camera_angle_move_speed.y = Mathf.Abs(Mathf.DeltaAngle(camera_.localEulerAngles.y, to_camera_angle.y)) * this.config_speed;

    if(spring_add_force_ != null)
    {
      Vector3 vec    = Vector3.zero;
      // The horizontal finger motion is rotated into the XZ plane by the root's world Y angle. At
      // 90 degrees, an x delta of 10 gives a force of (0, y delta, -10) before scaling by
      // rootMoveSpeed.
      float   radian = (Mathf.PI/180.0f)*(this.root_tf_.eulerAngles.y);
      vec.x =  deltaMovement.x*Mathf.Cos(radian);
      vec.z = -deltaMovement.x*Mathf.Sin(radian);
      vec.y =  deltaMovement.y;
      spring_add_force_(vec*rootMoveSpeed);
    }
  }
}
