/*
 * Popup that lists a rival's party, one ArenaPvpNewDetailSoloPlate per member, stacked downward by
 * the grid's cell height. The title is either the rival's or record's name or the text of a given
 * key. Tapping a member plate fills an embedded character window with that member's weapon and
 * costume. Closing plays the cancel sound, waits for the MenuScaleAnimation to end and then
 * returns the window to the Menu pool; the despawn hook clears the party plates and sets the
 * button state back to Normal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaPvpNewDetailWindow : PopupBase
{
    PoolSystem pool_;

    ArenaEnemyData enemy_data_;

	ArenaRecordData record_data_;

    [SerializeField]
    UILabel no_member_text_;

    [SerializeField]
    UILabel title_text_;

    [SerializeField]
    UIGrid party_grid_;

    [SerializeField]
    Transform party_prefab_;
    [SerializeField]
    Transform party_parent_;
    
    [SerializeField]
    GameObject character_window_prefab_;
    CharacterWindowManager character_window_;

    List<Transform> enemy_tr_list_ = new List<Transform>();

    public override void Awake()
    {
        // The character window is created once per object in Awake, not on each spawn, and is
        // parented to this popup before base.Awake runs.
        GameObject character_window_object = GameObject.Instantiate(character_window_prefab_) as GameObject;
        character_window_object.transform.parent = this.transform;
        character_window_object.transform.localPosition = Vector3.zero;
        character_window_object.transform.localScale = Vector3.one;
        character_window_ = character_window_object.GetComponent<CharacterWindowManager>();

        base.Awake();
    }

    protected override void OnSpawned()
    {
        // SetParty uses pool_, so any SetDetail call has to come after this.
        pool_ = GameSystem.instance.pool_system;
        base.Open();
    }
    protected override void OnDespawned()
    {
        ResetParty();
        GameSystem.instance.button_system.state = ButtonState.Normal;
    }

    protected override void OnBackKey()
    {
        PushBackButton();
    }

    /// <summary>
    /// Uses the text of a given key as the title instead of the rival's name.
    /// </summary>
    public void SetDetail(ArenaEnemyData enemy_data, string title_key)
    {
        enemy_data_ = enemy_data;

        title_text_.text = GameSystem.instance.text_manager.GetTextData(title_key).text;

		SetParty(enemy_data_.param_);
    }
	
	public void SetDetail( ArenaEnemyData enemy_data )
	{
		enemy_data_ = enemy_data;

		SetTitle( enemy_data_.name_ );

		SetParty( enemy_data_.param_ );
	}

    /// <summary>
    /// Fills from a record entry instead of a rival; record_data_ is stored and enemy_data_ is left
    /// unchanged.
    /// </summary>
    public void SetDetail(ArenaRecordData record_data)
    {
        record_data_ = record_data;

        SetTitle(record_data_.name_);

        SetParty(record_data_.param_);
    }

    /// <summary>
    /// The arena_pvp_detail_name text is a format string whose {0} receives the name.
    /// </summary>
    void SetTitle(string name)
    {
        string msg = string.Empty;
        string msg_head = string.Empty;

        msg_head = GameSystem.instance.text_manager.GetTextData("arena_pvp_detail_name").text;
        msg = string.Format(msg_head, name);
        title_text_.text = msg;
    }

	/// <summary>
	/// Plate n is placed at n times minus the cell height, so with a 100-unit cell the third member
	/// sits at y = -200; each plate's number is its position in the party.
	/// </summary>
	void SetParty( List<ArenaEnemySoloData> enemy_list )
	{
		ResetParty();

		int count = 0;
		foreach (ArenaEnemySoloData enemy_data in enemy_list)
		{
			Transform tmp_tr_ = null;

			tmp_tr_ = pool_.Spawn("Menu", party_prefab_, Vector3.zero, Quaternion.identity, party_parent_);
			tmp_tr_.localPosition = new Vector3(0, count * -party_grid_.cellHeight, 0);
            tmp_tr_.localScale = Vector3.one;
			ArenaPvpNewDetailSoloPlate plate = null;
			plate = tmp_tr_.GetComponent<ArenaPvpNewDetailSoloPlate>();
			plate.SetSoloData(count, enemy_data, new ArenaPvpDetailSoloPlateCallBack(PushDetail));

			enemy_tr_list_.Add(tmp_tr_);

			count++;
		}

		// The no-member label shows only for an empty party.
		no_member_text_.gameObject.SetActive( enemy_list.Count == 0 );
	}

	/// <summary>
	/// Despawns the plates SetParty spawned and empties the list; with an empty list it does
	/// nothing.
	/// </summary>
	void ResetParty()
	{
		if( enemy_tr_list_.Count > 0)
		{
			foreach (Transform tr in enemy_tr_list_)
			{
				pool_.Despawn("Menu", tr);
			}
			enemy_tr_list_.Clear();
		}
	}

	void PushBackButton()
	{
        // Starts the close animation that WaitCloseAnimation then waits for.
        base.Close();
		GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySECancel();
		StartCoroutine( WaitCloseAnimation() );
	}

    void PushDetail(ArenaPvpNewDetailSoloPlate plate, int number)
    {
        // The member's items are read from the tapped plate itself.
        UserEquipParam weapon = plate.enemy_solo_data_.weapon_;
        UserEquipParam costume = plate.enemy_solo_data_.costume_;

        character_window_.SetWindowData(weapon, costume, null);
	}

	IEnumerator WaitCloseAnimation()
	{
		// Checks the scale animation once per frame until it reports its end.
		MenuScaleAnimation anim_ = this.GetComponent<MenuScaleAnimation>();
		while( true )
		{
			if( anim_.isEnd() )
			{
				break;
			}
			yield return null;
		}
		//Fadeアウト足りない分文止める
		yield return null;

        // Despawning runs OnDespawned, which clears the party plates and resets the button state.
        GameSystem.instance.pool_system.Despawn("Menu", this.transform);
	}
}
