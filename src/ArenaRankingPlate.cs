/*
 * One row of the ranking list. SetPlate stores a ranking entry and two callbacks, then fills the
 * labels, the decoration sprite and two icons from that entry. The costume and weapon icons are
 * spawned from the pool only the first time a plate is set, so a plate that is set again reuses
 * and updates its existing icons. The button handlers pass the plate itself to the stored
 * callbacks.
 */
using UnityEngine;

public class ArenaRankingPlate : MenuPrefabBase
{
	/*
	   =========================================
	
	     メンバー / アクセサ
	
	   =========================================
	*/
	private ArenaRankingPlateCallBack 	call_back_ = null;

	private ArenaRankingPlateCallBack 	detail_call_back_ = null;

	private ArenaRankingData		data_ = null;
	/// <summary>
	/// Returns the entry passed to the most recent SetPlate call.
	/// </summary>
	public	ArenaRankingData    gacha_data_ { get{ return data_; } }

	private PoolSystem			pool_ = null;
	private Transform			costume_icon_ = null;
	private Transform			weapon_icon_ = null;

	[SerializeField]
	private UISprite decoration_;
	[SerializeField]
	private Transform costume_parent_;
	[SerializeField]
	private Transform weapon_parent_;
	[SerializeField]
	private Transform common_icon_prefab_ = null;
	[SerializeField]
	private UILabel name_text_ = null;
	[SerializeField]
	private UILabel score_text_ = null;
	[SerializeField]
	private UILabel lv_text_ = null;
	[SerializeField]
	private UILabel rank_text_ = null;

	public void SetPlate( ArenaRankingData data, ArenaRankingPlateCallBack call_back, ArenaRankingPlateCallBack detail_call_back )
	{
		pool_ = GameSystem.instance.pool_system;

		data_ = data;
		call_back_ = call_back;
		detail_call_back_ = detail_call_back;

		Transform obj = null;

		// Spawned only while the field is null. Later calls just reset scale and position and
		// change the icon id.
		if( costume_icon_ == null ) costume_icon_ = pool_.Spawn( "Menu", common_icon_prefab_, Vector3.zero, Quaternion.identity, costume_parent_  );
		obj = costume_icon_;
		obj.localScale = Vector3.one;
		obj.localPosition = Vector3.zero;

		MenuCommonIcon costume_icon = obj.GetComponent<MenuCommonIcon>();
		costume_icon.SetIcon(data_.armor_id_, false);

		// The component is added only when it is missing, so a reused icon never gets a second
		// copy.
		if(costume_icon.gameObject.GetComponent<MenuDragScrollView>() == null)
		{
			costume_icon.gameObject.AddComponent<MenuDragScrollView>();
		}

		// Same reuse rule as the costume icon, under the weapon parent.
		if( weapon_icon_ == null ) weapon_icon_ = pool_.Spawn( "Menu", common_icon_prefab_, Vector3.zero, Quaternion.identity, weapon_parent_  );
		obj = weapon_icon_;
		obj.localScale = Vector3.one;
		obj.localPosition = Vector3.zero;
	
		MenuCommonIcon weapon_icon = obj.GetComponent<MenuCommonIcon>();
		weapon_icon.SetIcon(data_.weapon_id_, false);
	
		if(weapon_icon.gameObject.GetComponent<MenuDragScrollView>() == null)
		{
			weapon_icon.gameObject.AddComponent<MenuDragScrollView>();
		}

		SetName( data_.name_ );
		SetLevel( data_.lv_ );
		SetScore( data_.score_ );
		SetDecoration( data_.title_ );

		SetRanking( data_.rank_ );
	}

	public void PushButton( int number )
	{
		// call_back_ and detail_call_back_ are set in SetPlate; when either is null, its handler
		// does nothing.
		if( call_back_ != null ) call_back_( this, number );
	}

	public void PushDetail()
	{
		// The detail callback always receives 0 as its number.
		if( detail_call_back_ != null ) detail_call_back_( this, 0 );
	}

	/*
	   =========================================
	
	     表示関係
	
	   =========================================
	*/
	void SetName( string in_name )
	{
		name_text_.text = in_name;
	}

	void SetScore( int in_score )
	{
		score_text_.text = in_score.ToString();
	}

	void SetLevel( int in_lv )
	{
		lv_text_.text = in_lv.ToString();
	}

	void SetDecoration( int in_title )
	{
		ArenaSystem arena_system = GameSystem.instance.data_system.arena_system;

		// The arena system maps the title id to a sprite name.
		string spriteName = arena_system.GetDecorationName( in_title );
		
		decoration_.spriteName = spriteName;
	}

	void SetRanking( int in_rank )
	{
		TextManager.TextData data_text = null;
		data_text = GameSystem.instance.text_manager.GetTextData( "menu_arena", "arena_rank" );
		// The localized arena_rank text is used as a format string with the rank as its first
		// argument.
		rank_text_.text = string.Format( data_text.text, in_rank );
	}
}
