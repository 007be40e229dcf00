/*
 * After each frame's updates, places this object 3 units from a camera object found by name. It
 * sits on the horizontal line toward this object's parent and keeps its own height.
 */
using UnityEngine;

public class EffectCameraChase : MonoBehaviour {
	private GameObject camera_obj_;

	// Use this for initialization
	void Awake () {
	
	}

	void Start () {
		camera_obj_ = GameObject.Find("MayaCamera");
	}

	void LateUpdate () {
		//このエフェクトがカメラを追いかけるようにする
		if( camera_obj_ != null ) {
			Vector3 pos = transform.parent.position - camera_obj_.transform.position;
			//カメラより3の距離を離す
			Vector3 result = camera_obj_.transform.position + (pos.normalized*3.0f );

			transform.position = new Vector3( result.x, transform.position.y, result.z );	
		}
	}
}
