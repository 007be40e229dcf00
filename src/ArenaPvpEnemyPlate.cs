/*
 * Shows one rival row: rank, name, score, the medal count for the player's own score rank, and
 * costume and weapon icons. Taps are reported through two callbacks along with the row's list
 * index. The icon objects are spawned on first use and then kept, so calling SetPlate again on a
 * pooled plate only refreshes them.
 */
using UnityEngine;

public class ArenaPvpEnemyPlate : MenuPrefabBase
{
	ArenaPvpEnemyPlateCallBack call_back_;
	ArenaPvpEnemyPlateCallBack detail_call_back_;
	ArenaEnemyData data_;
	int list_id_;

	PoolSystem pool_;
	Transform costume_icon_;
	Transform weapon_icon_;

	[SerializeField]
	UILabel rank_;
	[SerializeField]
	UILabel name_;
	[SerializeField]
	UILabel score_;
	[SerializeField]
    UILabel prize_point_;
	[SerializeField]
	Transform costume_parent_;
	[SerializeField]
	Transform weapon_parent_;
	[SerializeField]
	Transform common_icon_prefab_;

    [SerializeField]
    BoxCollider button_col_;
    [SerializeField]
    GameObject button_obj_;
    [SerializeField]
    GameObject button_clear_obj_;
	
	/// <summary>
	/// Must run before PushButton or PushDetail can report anything, since it stores the callbacks
	/// and the list id they pass on.
	/// </summary>
	public void SetPlate( int list_id, ArenaEnemyData data, ArenaPvpEnemyPlateCallBack call_back, ArenaPvpEnemyPlateCallBack detail_call_back )
	{
		pool_ = GameSystem.instance.pool_system;

		call_back_ = call_back;
		detail_call_back_ = detail_call_back;
		list_id_ = list_id;

		data_ = data;

		rank_.text = data_.rank_.ToString();
		name_.text = data_.name_;
		score_.text = data_.score_.ToString();

        DataSystem ds = GameSystem.instance.data_system;
        // The prize label is looked up from the player's own score, not the rival's, so every
        // plate shows the same medal value.
        DictionaryArenaRank text_data = ds.dictionary_data_system.GetArenaRankDictionary(ds.arena_system.self_data.score);

		prize_point_.text = text_data.medal.ToString();

        Transform tmp_tr_ = null;

		tmp_tr_ = costume_icon_;
		// Reuses the icon from an earlier SetPlate when there is one, so a pooled plate does not
		// collect extra icons.
		if( tmp_tr_ == null )
		{
			tmp_tr_ = pool_.Spawn("Menu", common_icon_prefab_, Vector3.zero, Quaternion.identity, costume_parent_);
			costume_icon_ = tmp_tr_;
		}
        tmp_tr_.localScale = Vector3.one;
        tmp_tr_.localPosition = Vector3.zero;
        MenuCommonIcon icon1 = tmp_tr_.GetComponent<MenuCommonIcon>();
        icon1.SetIcon(data_.armor_id_, false);
		// The component is added only when missing, so a reused icon never gets a second one.
		if( icon1.gameObject.GetComponent<MenuDragScrollView>() == null )
		{
			icon1.gameObject.AddComponent<MenuDragScrollView>();
		}

		tmp_tr_ = weapon_icon_;
		if( tmp_tr_ == null )
		{
			tmp_tr_ = pool_.Spawn("Menu", common_icon_prefab_, Vector3.zero, Quaternion.identity, weapon_parent_);
			weapon_icon_ = tmp_tr_;
		}
        tmp_tr_.localScale = Vector3.one;
        tmp_tr_.localPosition = Vector3.zero;
        MenuCommonIcon icon2 = tmp_tr_.GetComponent<MenuCommonIcon>();
        icon2.SetIcon(data_.weapon_id_, false);
		if( icon2.gameObject.GetComponent<MenuDragScrollView>() == null )
		{
			icon2.gameObject.AddComponent<MenuDragScrollView>();
		}
        
        SetWin( data_.win_ );
	}

	public void PushButton()
	{
		if( call_back_ != null )
		{
			call_back_( this, list_id_ );
		}
	}

	public void PushDetail()
	{
		if( detail_call_back_ != null )
		{
			detail_call_back_( this, list_id_ );
		}
	}

    /// <summary>
    /// A beaten rival shows the clear object and has its button collider disabled, so its fight
    /// button cannot be clicked; an unbeaten rival shows the normal button.
    /// </summary>
    void SetWin(bool in_win)
    {
        if (in_win)
        {
            button_clear_obj_.SetActive(true);
            button_obj_.SetActive(false);
            button_col_.enabled = false;
        }
        else
        {
            button_clear_obj_.SetActive(false);
            button_obj_.SetActive(true);
            button_col_.enabled = true;
        }
    }
}
