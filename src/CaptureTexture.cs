/*
 * Renders a camera into an off-screen texture sized to the UI root's manual width and height, and
 * shows that texture on a UI widget. end() detaches both the camera and the widget before
 * destroying the texture, so Start must have run first.
 */
using UnityEngine;

public class CaptureTexture : MonoBehaviour {
	private RenderTexture	texture_;
	
	public UITexture ui_texture{
		get { return this.ui_texture_; }
	}
	public RenderTexture texture{
		get { return this.texture_; }
	}

	[SerializeField]
	private UIRoot ui_root_;
	[SerializeField]
	private Camera camera_;
	[SerializeField]
	private UITexture ui_texture_;

	// Use this for initialization
	protected virtual void Start () {
		// 24 is the depth-buffer bit count; antiAliasing 4 below asks for 4x multisampling.
		texture_ = new RenderTexture( ui_root_.manualWidth, ui_root_.manualHeight, 24);
		texture_.enableRandomWrite = false;
		texture_.anisoLevel = 0;
		texture_.generateMips = false;
		texture_.antiAliasing	= 4;
		camera_.targetTexture = texture_;
		ui_texture_.mainTexture = texture_;
	}

	public void end() {
		camera_.targetTexture = null;
		ui_texture_.mainTexture = null;
		// テクスチャの開放
		Object.Destroy(texture_);
	}

}
