/*
 * Drives one party slot: a costume icon, a weapon icon and a 3D character preview rendered by a
 * per-slot camera. SetMemoria, SetCostumeIcon and SetWeaponIcon store the chosen equipment in
 * memoria_ and update the icons. SetModel then writes that equipment into the matching owned
 * character and starts LoadCoroutine. LoadCoroutine picks the avatar data and loads the model,
 * while is_wait reports that loading is in progress. Icon pushes go to call_Back_ with the slot
 * and the selection mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuPartyCharacterWindow : MonoBehaviour
{
	public PartyMemoriaData memoria_ = new PartyMemoriaData();
	public CharacterWindowCallBack call_Back_;

	[SerializeField]
	GameObject indicator_icon_ = null;
	[SerializeField]
	GameObject leader_icon_ = null;
	[SerializeField]
	GameObject friend_icon_ = null;
	[SerializeField]
	UIViewport viewport_ = null;
	public bool friend_mode_ = false;
	public bool leader_mode_ = false;

	[SerializeField]
	ScaleAnimation weapon_scale_anim_ = null;
	[SerializeField]
	AlphaAnimation weapon_alpha_anim_ = null;
	[SerializeField]
	MenuSelectPartyUnit weapon_item_ = null;
	[SerializeField]
	GameObject empty_icon_ = null;
	[SerializeField]
	GameObject empty_weapon_ = null;
	[SerializeField]
	GameObject costume_item_ = null;

	[SerializeField]
	UILabel costume_lv_ = null;
	[SerializeField]
	UILabel costume_rare_ = null;

	[SerializeField]
	CharacterResourcesManager character_resouces_ = null;
	[SerializeField]
	Transform model_ = null;
	[SerializeField]
	Transform camera_ = null;
	[SerializeField]
	Transform weapon_icon_prefab_ = null;
	[SerializeField]
	public GameObject window_sprite_ = null;
	[SerializeField]
	public GameObject window_sprite_2_ = null;
	int id_ = 0;
	bool is_wait_ = false;

	public MenuSelectPartyUnit weapon_item { get { return weapon_item_; } }

	void Start()
	{
		GameObject obj=GameObject.Find("UICamera");
		Camera cam=obj.GetComponent<Camera>();
		// The camera is reparented to this window's parent before the viewport is bound to the UI
		// camera.
		camera_.parent=transform.parent;
		viewport_.sourceCamera=cam;
		leader_icon_.SetActive( leader_mode_ );
		friend_icon_.SetActive( friend_mode_ );
	}

	public void SetId( int id )
	{
		id_ = id;
		camera_.name = "CharacterCamera_" + id.ToString();
		// Each slot's camera is offset along x by 500 per id so the previews do not overlap; id 2
		// puts it at x = 1000.
		camera_.localPosition = new Vector3( id_ * 500, 0 ,0 );
	}

	public void PushCostumeIcon()
	{
		// call_Back_ is invoked without a null check, so it must be assigned before the icons can
		// be pushed.
		call_Back_( this, SelectWindowMode.Costume );
	}

	public void PushWeaponIcon()
	{
		call_Back_( this, SelectWindowMode.Weapon );
	}

	/// <summary>
	/// Loads and shows the preview model; the id argument is used only when avatars are enabled and
	/// the slot is not a friend. With avatars on, a friend slot takes avatar data from its costume
	/// set and an own slot from the user's avatar data. With avatars off, an own slot looks up the
	/// costume the character has equipped. A non-zero weapon instance selects Battle control with
	/// that weapon; otherwise Normal is used.
	/// </summary>
	public IEnumerator LoadCoroutine( int id, int avatar_id )
	{
		camera_.gameObject.SetActive( true );
		indicator_icon_.SetActive( true );
		is_wait_ = true;
		if( character_resouces_ == null )
			character_resouces_ = model_.gameObject.AddComponent<CharacterResourcesManager>();
		
		DataSystem data_system = GameSystem.instance.data_system;

		if( GameSystem.instance.data_system.user_param.avatar_enable ){

			AvatarParam avatar_data = null;
			if( memoria_.set_friend_ ){

				avatar_data = data_system.dictionary_data_system.GetCostumesetDictionary( memoria_.costume_.id ).GetAvatarParam();
			}else{
				avatar_data = data_system.user_param.get_avatar_data( id );
			} 
			if( memoria_.weapon_.instance_id != 0 )
				StartCoroutine( character_resouces_.loadCoroutine( avatar_data , CharacterResourcesManager.ControlType.Battle,data_system.dictionary_data_system.GetWeaponDictionary( memoria_.weapon_.id ) ));
			else
				StartCoroutine( character_resouces_.loadCoroutine( avatar_data , CharacterResourcesManager.ControlType.Normal) );
		}else{
			AvatarParam avatar_data = null;
			if( !memoria_.set_friend_ ){

				int costume_id=data_system.user_param.get_costume_instance_data( data_system.user_param.get_character_data( id ).instance_costume_id ).id;
				avatar_data = data_system.dictionary_data_system.GetCostumesetDictionary( costume_id ).GetAvatarParam();
			}else{
				avatar_data = data_system.dictionary_data_system.GetCostumesetDictionary( memoria_.costume_.id ).GetAvatarParam();
			} 
			if( memoria_.weapon_.instance_id != 0 )
				StartCoroutine( character_resouces_.loadCoroutine( avatar_data , CharacterResourcesManager.ControlType.Battle,data_system.dictionary_data_system.GetWeaponDictionary( memoria_.weapon_.id ) ));
			else
				StartCoroutine( character_resouces_.loadCoroutine( avatar_data , CharacterResourcesManager.ControlType.Normal) );
		}

		// Waits each frame until the resource manager reports the model loaded, keeping is_wait
		// true meanwhile.
		while( !character_resouces_.is_load ){
			yield return null;
		}
		is_wait_ = false;
		// The loaded model is shown at half scale.
		character_resouces_.transform.localScale = new Vector3(0.5f,0.5f,0.5f);

		if( memoria_.weapon_.instance_id != 0 ){
			character_resouces_.CharacterInitialize( CharacterResourcesManager.ControlType.Battle, true, false );
		}else{
			character_resouces_.CharacterInitialize( CharacterResourcesManager.ControlType.Normal, true, false );
		}
		indicator_icon_.SetActive( false );
	}

	public void PushClear()
	{
		// Clearing drops friend mode and hides the preview and indicator, then empties costume and
		// weapon without rebuilding a model.
		memoria_.set_friend_ = false;
		camera_.gameObject.SetActive( false );
		indicator_icon_.SetActive( false );
		ResetCostume();
		ResetWeapon( false );
	}

	public void ResetWeapon( bool set_model_ = true )
	{
		weapon_item_.Reset();
		empty_weapon_.SetActive( true );
		// An instance_id of 0 in UserEquipParam marks an empty slot throughout this class.
		memoria_.weapon_ = new UserEquipParam();

		if( !set_model_ ){
			return;
		}

		// With no costume left the model is removed; otherwise it is rebuilt without the weapon.
		if( memoria_.costume_.instance_id == 0 ){
			character_resouces_.CharacterDespawn();
		}else{
			SetModel();
		}
	}

	public void ResetCostume()
	{
		costume_item_.SetActive( false );
		empty_icon_.SetActive( true );
		character_resouces_.CharacterDespawn();
		memoria_.costume_ = new UserEquipParam();
	}

	public void SetMemoria( UserEquipParam costume, UserEquipParam weapon )
	{
		// The costume is set without loading a model, so the weapon step below triggers the single
		// model load (or model rebuild).
		SetCostumeIcon( costume, false );
		if( weapon.instance_id == 0 )
			ResetWeapon( true );
		else
			SetWeaponIcon( weapon, true );
	}

	public void SetWeaponIcon( UserEquipParam param, bool set_model_ = true )
	{
		// An empty parameter (instance_id 0) is ignored and leaves the current weapon unchanged.
		if( param.instance_id == 0 ){
			return;
		}

		weapon_item_.SetIcon( weapon_icon_prefab_ );
		weapon_item_.SetIconData( param, "CharacterWindowIcon_W_" + id_.ToString() );
		memoria_.weapon_ = param;
		weapon_item_.SetIconData( memoria_.weapon_ );
		empty_weapon_.SetActive( false );
		weapon_scale_anim_.gameObject.SetActive(true);
		weapon_scale_anim_.play();
		weapon_alpha_anim_.play();

		if( set_model_ ){
			SetModel();
		}
	}

	public void SetCostumeIcon( UserEquipParam param, bool set_model_ = true )
	{
		// An empty costume is ignored here; clearing goes through ResetCostume.
		if( param.instance_id == 0 ){
			return;
		}

		memoria_.costume_ = param;
		costume_item_.SetActive( true );
		empty_icon_.SetActive( false );
		costume_lv_.text = param.level.ToString();
		costume_rare_.text = param.rare.ToString();

		if( set_model_ ){
			SetModel();
		}
	}

	public void SetModel()
	{
        // Both window sprites are moved to layer 30 before the preview loads.
        window_sprite_.layer = 30;
		window_sprite_2_.layer = 30;

		// Nothing loads when no costume is set.
		if( memoria_.costume_.instance_id != 0 ){
			int character_id = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary( memoria_.costume_.id ).character_id_;


			// For an own slot the first owned character with this costume's character id receives
			// the weapon and costume instance ids, and only that match starts a load; no match
			// means no load. A friend slot skips user data and loads with avatar id 0.
			if( !memoria_.set_friend_ ){
				int avatar_id = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary( memoria_.costume_.id ).avatar_id_; 
				UserParam user_param = GameSystem.instance.data_system.user_param;
				foreach( UserCharacterParam param in user_param.character_param ) {
					if( param.character_id == character_id ) { // CharacterID==CharacterID
						param.instance_weapon_id = memoria_.weapon_.instance_id; // Set WeaponInstance
						param.instance_costume_id = memoria_.costume_.instance_id; // Set Costume
						StartCoroutine( LoadCoroutine( character_id,avatar_id) );
						return;
					}
				}
			}else{
				StartCoroutine( LoadCoroutine( character_id,0) );
			}
		}
	}

	public int window_id { get { return id_; } }
	public bool is_wait { get { return is_wait_; } }
}
