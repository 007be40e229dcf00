/*
 * Hit box for a home character, covering either the body or a point under the chin, as chosen by
 * body_.
 */
using UnityEngine;

public class HomeCharacterCollider : MonoBehaviour {
	[SerializeField]BoxCollider collider_;
	[SerializeField]HomeCharacterControl ctrl_;
	[SerializeField]bool body_ = true;

	public HomeCharacterControl GetCharacterControl
	{
		get{return ctrl_;}
	}

	/// <summary>
	/// 本体か顎下か
	/// </summary>
	/// <value><c>true</c> if get body; otherwise, <c>false</c>.</value>
	public bool GetBody
	{
		get{return body_;}
	}

	public bool EnableCllider{ set{collider_.enabled = value;} }

	/// <summary>
	/// For the body, a 0.3-wide box of height size_ is centred at half height so its base sits at
	/// the origin; 1.6 gives a centre of 0.8. Otherwise the object is moved up by size_.
	/// </summary>
	public void SetHeight(float size_)
	{
		if(body_){
			collider_.size = new Vector3(0.3f,size_,0.3f);
			collider_.center = Vector3.up*size_/2f;
		}else{
			transform.localPosition = Vector3.up * size_;
		}
	}
}
