/*
 * Character thumbnail that reports taps to a callback; selecting it greys it out and disables its
 * collider so it cannot be tapped again until deselected.
 */
using UnityEngine;

public class SelectCharaIcon : MonoBehaviour {

	[SerializeField]
	public UILabel name_;

	public UISprite sprite_;

	[SerializeField]
	private GameObject sprite_gray_;

	[SerializeField]
	private BoxCollider collider_;
	
	public int character_id_;

	protected SelectCharaCallBack call_back_;

	public void SetChara( int num )
	{
		character_id_ =  num;
			// The id is zero-padded to four digits: 12 gives common_thumbnail_chara_0012.
			sprite_.spriteName = "common_thumbnail_chara_" + character_id_.ToString ("D4");
	}

	public void SetCallBack(SelectCharaCallBack call_back)
	{
		call_back_  = call_back;
	}


	public void PushIcon()
	{
		// SetCallBack must be called before the first tap.
		call_back_( this );
	}

	public bool active_;
	public virtual void SetActive( bool in_active )
	{
		active_ = in_active;
		if( in_active )
		{
			sprite_gray_.SetActive( true );
			collider_.enabled = false;
		}
		else
		{
			sprite_gray_.SetActive( false );
			collider_.enabled = true;
		}
	}

	public int index_;

	// Use this for initialization
	void Start () {
		SetActive(false);
	}

	// Update is called once per frame
	void Update () {

	}
}
