/*
 * Forwards a push of this icon to the callback given through SetCallBack.
 */
using UnityEngine;

public class OptionDefaultButton : MonoBehaviour {
	DefaultButtonCallBack call_back_;
		
	public void SetCallBack( DefaultButtonCallBack call_back ){
		call_back_ = call_back;
	}

	public void PushIcon(){
		call_back_();		
	}
}
