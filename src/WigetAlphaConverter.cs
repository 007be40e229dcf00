/*
 * Feeds each value tweened by the VolumAnimation on the same object into that object's widget
 * alpha; both components must be present when Awake runs.
 */
using UnityEngine;

public class WigetAlphaConverter : MonoBehaviour {
	UIWidget widget_;

	void Awake(){
		widget_ = GetComponent<UIWidget> ();
		VolumAnimation anime = GetComponent<VolumAnimation> ();
		anime.OnTween += SetVal;

	}

	void SetVal(float val){
		widget_.alpha = val;
	}
}
