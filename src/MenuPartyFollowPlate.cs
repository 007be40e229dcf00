/*
 * Sets up a follow plate for the party screen. Following users show the "cancel_follow" text with
 * bond text "20" and the follow icon. Users not followed show "do_follow", "10" and the no-follow
 * icon.
 */
using UnityEngine;
using FollowAPI;

public class MenuPartyFollowPlate : FollowPlate {
	[SerializeField]
	UILabel follow_text_ = null;
	[SerializeField]
	GameObject follow_icon_ = null;
	[SerializeField]
	GameObject no_follow_icon_ = null;
	[SerializeField]
	UILabel kizuna_text_ = null;

	public override void UpdateInformation( FollowCommonData data, int plate_id ){
		base.UpdateInformation( data, plate_id );

		if(data.is_follow){
			follow_text_.text = GameSystem.instance.text_manager.GetTextData( "cancel_follow" ).text;
			kizuna_text_.text="20";
		}else{
			follow_text_.text = GameSystem.instance.text_manager.GetTextData( "do_follow" ).text;
			kizuna_text_.text="10";
		}

		follow_icon_.SetActive( data.is_follow );
		no_follow_icon_.SetActive( !data.is_follow );
	}
}
