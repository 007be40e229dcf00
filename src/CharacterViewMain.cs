/*
 * Runs the character view menu screen. It sets the background, loads gacha voice clips and menu
 * sound effects, and in avatar edit mode lets a view-mode copy of the avatar be changed. Start
 * copies the saved avatar into that copy and places the camera. EndCallBack either tears down at
 * once or, in edit mode, writes the copy back, sends it through setAvatarAPI and tears down once
 * the request ends. Teardown clears the sounds loaded here and despawns the Menu and Character
 * pools.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;


public class CharacterViewMain : MenuMainBase
{
    [SerializeField]
    public MenuBackGround	                back_ground_sprite_ = null;

    [SerializeField]
    public ViewModeCharacterManager         change_character_ = null;

    [SerializeField]
    public CharacterViewArrangementService  arrangement_service_ = null;

    [SerializeField]
    public MenuViewDressUpMainButtonManager button_manager_ = null;

    [SerializeField]
    public Transform    camera_axis_  = null;

    [SerializeField]
    public Transform    camera_       = null;

    [SerializeField]
    public ViewController view_Controller_ = null;

	MenuViewArrangeWindow	arrange_window_ = null;
	public MenuViewArrangeWindow arrange_window
	{
		get
		{
			return arrange_window_;
		}
		set
		{
			arrange_window_ = value;
		}
	}

	ViewModeCharacterManager mode_character_manager_ = null;
	public ViewModeCharacterManager mode_character_manager
	{
		get
		{
			return mode_character_manager_;
		}
		set
		{
			mode_character_manager_ = value;
		}
	}

	public GameObject bg_cam_ = null;
	public DictionaryBack back_data_;

	public int chara_id_;

	GameSystem game_system_ = null;

	/// <summary>
	/// Names of each voice clip set loaded by LoadVoise, kept so RemoveVoise can clear them; a name
	/// loaded twice is listed twice.
	/// </summary>
	List<string> voise_list_ = new List<string>();

    /// <summary>
    /// One request object, sent by SetAvatarRequest and then polled through its is_end and is_error
    /// flags by GetAllInventoryCoroutine.
    /// </summary>
    setAvatarAPI setAvatarAPI_ = new global::setAvatarAPI();


    public void SetBackGround(DictionaryBack back_data)
	{
		back_data_ = back_data;
		// A weapon_id of zero or less means no sprite background, so the sprite is hidden and the
		// background camera shown. Otherwise the reverse happens, and the sprite is restarted so
		// it loads the new asset name.
		if (back_data.weapon_id <= 0)
		{
			back_ground_sprite_.gameObject.SetActive(false);
			bg_cam_.SetActive(true);
			return;
		}
		back_ground_sprite_.gameObject.SetActive(true);
		bg_cam_.SetActive(false);
		back_ground_sprite_.asset_data_name_ = back_data.sprite_text_;
		back_ground_sprite_.Start();
    }

	public void LoadVoise(int set_id)
	{
		// Only the last two decimal digits pick the character: set_id 1203 gives 3 and the clip
		// name vo_gacha_0003.
		int l_character_id = set_id % 100;
		Debug.Log("l_character_id " + l_character_id);

        string characterName = "vo_gacha_" + l_character_id.ToString("D4");
        Debug.Log("LoadVoise =" + characterName);

        GameSystem.instance.sound_ctrl.SoundDataLoadList("voice/gacha/", characterName, null);
		voise_list_.Add(characterName);
	}

	public void RemoveVoise()
	{
		foreach(string name in voise_list_)
		{
			GameSystem.instance.sound_ctrl.SoundDataClear(name);
		}
	}

	protected override void Start()
    {
		game_system_ = GameSystem.instance;
		game_system_.loading_tips_ctrl.stop ();
		if(game_system_.data_system.menu_system.is_edit_avatar)//アバターを探索
		{
			AvatarParam h_avatar_param = game_system_.data_system.user_param.get_view_mode_avatar_data(game_system_.data_system.menu_system.edit_chara);
			AvatarParam avatar_param = game_system_.data_system.user_param.get_avatar_data(game_system_.data_system.menu_system.edit_chara);
			// Copies the saved look into the view-mode avatar so editing starts from it. The
			// accessory list is copied into a new list so edits to one don't change the other.
			h_avatar_param.accessories_id_list = new List<int>(avatar_param.accessories_id_list);
			h_avatar_param.body_id = avatar_param.body_id;
			h_avatar_param.character_id = avatar_param.character_id;
			h_avatar_param.face_id = avatar_param.face_id;
			h_avatar_param.hair_id = avatar_param.hair_id;
			change_character_.GetViewModeCostumeManager(0).outline_active_ = false;
			camera_axis_.localPosition = new Vector3(0,0,-8.5f);
			camera_.localRotation = Quaternion.Euler(4,0,0);
		}
		// Loaded here and cleared again in EndCharacterView.
		GameSystem.instance.sound_ctrl.SoundDataLoadList("se/", "sound_menu", null);
        base.Start();
    }

	protected override void EndCallBack()
	{
        Debug.Log("CharacterViewEnd");
		// In edit mode, cleanup waits for the server save to finish. The flag is cleared now, so
		// the error path still ends in EndCharacterView.
		if(game_system_.data_system.menu_system.is_edit_avatar)//アバターを探索
		{
            SetAvatarRequest();
			game_system_.data_system.menu_system.is_edit_avatar = false;
		}else
		{
			EndCharacterView();
		}
	}

	private void EndCharacterView()
	{
        // Undoes the sound loads from Start and LoadVoise; reached both on a direct close and
        // after the edit-mode request ends.
        GameSystem.instance.sound_ctrl.SoundDataClear("sound_menu");
        RemoveVoise();
		game_system_.data_system.menu_system.is_edit_avatar = false;
		// Returns every pooled object of the Menu and Character groups once the view closes.
		game_system_.pool_system.DespawnAll("Menu");
		game_system_.pool_system.DespawnAll("Character");
	}

    private void SetAvatarRequest()
	{
		AvatarParam h_avatar_param = game_system_.data_system.user_param.get_view_mode_avatar_data(game_system_.data_system.menu_system.edit_chara);
		AvatarParam avatar_param = game_system_.data_system.user_param.get_avatar_data(game_system_.data_system.menu_system.edit_chara);
		// Commits the edited view-mode look back to the saved avatar locally before the request,
		// so the edit is kept even if the request fails. Only body, hair and accessories are sent.
		avatar_param.accessories_id_list = new List<int>(h_avatar_param.accessories_id_list);
		avatar_param.body_id = h_avatar_param.body_id;
		avatar_param.character_id = h_avatar_param.character_id;
		avatar_param.face_id = h_avatar_param.face_id;
		avatar_param.hair_id = h_avatar_param.hair_id;

        Debug.Log("getAllInventoryAPI");

        // The loading indicator started here is ended by GetAllInventoryCoroutine once the request
        // finishes.
        GameSystem.instance.loading.play();
        setAvatarAPI_.Request(game_system_.data_system.menu_system.edit_chara,
                                   avatar_param.body_id,
                                   avatar_param.hair_id,
                                   avatar_param.accessories_id_list);
        StartCoroutine(GetAllInventoryCoroutine());


	}

    /// <summary>
    /// Waits for the request to end, then waits one more frame. On error the failure is logged and
    /// the view still closes, keeping the locally saved look.
    /// </summary>
    IEnumerator GetAllInventoryCoroutine()
    {
        // Polls once per frame until the request reports that it has ended, whether it succeeded
        // or not.
        while (true)
        {
            if (setAvatarAPI_.is_end) break;
            yield return null;
        }
        yield return null;
        GameSystem.instance.loading.end();
        if (!setAvatarAPI_.is_error)
        {
            EndCharacterView();
        }
        else
        {
            Debug.LogWarning("setAvatarAPI failed");
            EndCharacterView();
        }
    }

}
