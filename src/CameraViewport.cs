/*
 * Splits the screen between two cameras and moves and scales the object under each one to match.
 * On each frame Update clamps rect_ to 0..1. When aspect_ is set, calcHeight then stacks camera_
 * and camera_sub_ vertically using rect_.height. Otherwise calcWidth places them side by side
 * using rect_.width. reverse_ swaps which side camera_ takes, and both methods need all four
 * references assigned.
 */
using UnityEngine;

public class CameraViewport : MonoBehaviour
{
  const float SCREEN_WIDTH_  = 1280.0f;// 基準ぴったりの解像度
  const float SCREEN_HEIGHT_ = 800.0f;

  [SerializeField]
  bool reverse_ = false; // 反転するかどうか

  [SerializeField]
  bool aspect_  = false; // アスペクト比で切り捨てを判断するかどうか
//--------------------------------------
  [SerializeField]
	Camera camera_;// ビューポートの上の方に表示

	[SerializeField]
	GameObject body_;// ビューポートの上の方につける

//--------------------------------------
  [SerializeField]
	Camera camera_sub_;// ビューポートの上の方に表示

	[SerializeField]
	GameObject body_sub_;// ビューポートの上の方につける
//--------------------------------------
	[SerializeField]
	private Rect rect_ = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

  /// <summary>
  /// Values written here are clamped only on the next Update.
  /// </summary>
  public Rect rect
  {
    get
    {
      return rect_;
    }
    set
    {
      rect_ = value;
    }
  }

  void Update()
	{
  		// Out-of-range sizes are pinned, so 1.3 becomes 1 and -0.2 becomes 0.
  		rect_.width  = (rect_.width  < 1.0f) ? rect_.width : 1.0f;
      rect_.height = (rect_.height < 1.0f) ? rect_.height : 1.0f;
      rect_.width  = (rect_.width  > 0.0f) ? rect_.width : 0.0f;
      rect_.height = (rect_.height > 0.0f) ? rect_.height : 0.0f;

  		if(aspect_)	{calcHeight();}
      else       {calcWidth ();}
	}

  void calcHeight()
  {
    if(reverse_ == true)
    {
      this.camera_.rect     = new Rect(0.0f, 1.0f-this.rect_.height, 1.0f, this.rect_.height);
      this.camera_sub_.rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f-this.rect_.height);
    }
    else
    {
      this.camera_.rect     = new Rect(0.0f, 0.0f, 1.0f, this.rect_.height);
      this.camera_sub_.rect = new Rect(0.0f, this.rect_.height, 1.0f, 1.0f-this.rect_.height);
    }

    float   scale = 1.0f;
    float scale_sub = 0.0f;
    // A height of 0 or 1 would divide by zero, so the body of the empty camera gets scale 0
    // instead.
    if(this.rect_.height > 0.0f)
    {
      scale     = 1.0f/this.rect_.height;
    }
    else
    {
      scale     = 0.0f;
    }
    if(this.rect_.height < 1.0f)
    {
      scale_sub = 1.0f/(1.0f-this.rect_.height);
    }
    else
    {
      scale_sub = 0.0f;
    }
    // Each body is scaled by the inverse of its camera's share, so a height of 0.25 gives scales
    // of 4 and about 1.33.
    this.body_.transform.localScale     = new Vector3(    scale,     scale, 1);
    this.body_sub_.transform.localScale = new Vector3(scale_sub, scale_sub, 1);

    if(reverse_ == true)
    {
      this.body_.transform.localPosition     = new Vector3(0, ( 1.0f - this.rect_.height) * 400.0f *    scale, 0);
      this.body_sub_.transform.localPosition = new Vector3(0,                ( -this.rect_.height * 400.0f*scale_sub), 0); 
    }
    else
    {
      // With height 0.5 and no reverse, both scales are 2, so body_ goes to y -400 and body_sub_
      // goes to y 400.
      this.body_.transform.localPosition     = new Vector3(0, (-( 1.0f - this.rect_.height) * 400.0f *    scale), 0);
      this.body_sub_.transform.localPosition = new Vector3(0,                (  this.rect_.height * 400.0f * scale_sub), 0); 
    }
  }

  void calcWidth()
  {
    if(reverse_ == true)
    {
      this.camera_.rect     = new Rect(1.0f-this.rect_.width,0.0f, this.rect_.width, 1.0f);
      this.camera_sub_.rect = new Rect(                 0.0f, 0.0f, 1.0f - this.rect_.width, 1.0f);
    }
    else
    {
      this.camera_.rect     = new Rect(0.0f,                 0.0f, this.rect_.width, 1.0f);
      this.camera_sub_.rect = new Rect(this.rect_.width, 0.0f, 1.0f - this.rect_.width, 1.0f);
    }

    this.body_.transform.localScale     = Vector3.one;
    this.body_sub_.transform.localScale = Vector3.one;

    float aspect      = 0.0f; float base_width    = 0.0f;
    float width_ratio = 0.0f; float max_disp_zure = 0.0f;
//-------------
    aspect      = ((float)Screen.width/(float)Screen.height);
    base_width  = 1.60f;

    width_ratio   = (aspect/base_width); // 比率算出
    // This offset applies when the screen is wider than 1.6. At 1920x1080 the aspect is about
    // 1.778 and the ratio about 1.111, giving an offset of 0.111 * 640 * 0.5, about 35.6. Narrower
    // screens give a negative offset.
    max_disp_zure = (width_ratio - 1.0f) * (SCREEN_WIDTH_/2.0f) * 0.5f;// 補正する分
    
    if(reverse_ == true)
    {
      this.body_.transform.localPosition     = new Vector3(( 1.0f - this.rect_.width) * (SCREEN_WIDTH_/2.0f) - max_disp_zure, 0, 0);
      this.body_sub_.transform.localPosition = new Vector3(-(this.rect_.width * (SCREEN_WIDTH_/2.0f) - max_disp_zure), 0, 0);
    }
    else
    {
      // With width 0.5 and that 35.6 offset, body_ lands near x -284.4 and body_sub_ near 284.4.
      // At exactly 1.6 they sit at -320 and 320.
      this.body_.transform.localPosition     = new Vector3(-(( 1.0f - this.rect_.width) * (SCREEN_WIDTH_/2.0f) - max_disp_zure), 0, 0);
      this.body_sub_.transform.localPosition = new Vector3((    this.rect_.width * (SCREEN_WIDTH_/2.0f) - max_disp_zure), 0, 0);
    }

  }
}
