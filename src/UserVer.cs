/*
 * Exposes an Inspector-assigned label through a read-write property; TitleCtrl writes the player's
 * ID into it and toggles its object.
 */
using UnityEngine;


public class UserVer : MonoBehaviour {

	//==================================================
	//  ・メンバ変数.
	//==================================================

	// Ver表記.
	[SerializeField]
    private UILabel label_ = null;

	// Ver表記ゲッタ.
	public UILabel label { 
		get { return label_; } 
		set { label_ = value; }
	}


	
}
