/*
 * Reveals the base class's UI texture by raising its fill amount by speed each frame, and sets
 * is_end once the reveal is complete.
 */
using UnityEngine;
using System.Collections;

public class ScreenCaptureTexture : CaptureTexture{
	private bool is_end_ = false;
	private float fill_ = 0.0f;
	private float speed_ = 0.25f;
	
	public bool is_end {
		get { return is_end_; }
		set { is_end_ = value; }
	}
	public float speed {
		get { return this.speed_; }
		set { this.speed_ = value; }
	}
	public float fill{
		get { return this.fill_; }
	}

	/// <summary>
	/// Empty override, so the base render-texture setup does not run here.
	/// </summary>
	protected override void Start () {
	}
	
	private IEnumerator inSceneCoroutine()
	{
		is_end_ = false;
		this.fill_ = 0.0f;
		while (true) {
			this.fill_+= speed_;
			this.ui_texture.fillAmount = this.fill_;
			// The loop stops only once fill exceeds 1. With speed 0.25 this takes five steps,
			// leaving fill at 1.25 while the widget is set to 1.
			if(this.fill_>1.0f) {
				break;
			}
			yield return null;
		}
		this.ui_texture.fillAmount =1.0f;
		is_end_ = true;
		yield return null;
	}
	
	public void inScene() {
		StartCoroutine( inSceneCoroutine() );
	}
	
	public void reset( bool in_enable ) {
		if( in_enable) {
			this.ui_texture.fillAmount = 1.0f;
		} else {
			this.ui_texture.fillAmount = 0.0f;
		}
	}
}
