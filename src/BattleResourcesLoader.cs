/*
 * Coroutines that build a battle character's model under its controller. Each one creates a child
 * object with a new CharacterResourcesManager, waits for that manager to load, and initializes it.
 * It then binds the manager's motion control to the controller and calls the controller's Init and
 * then the motion's Init. CreateEnemy chooses its load path from the character kind and kind group
 * and sets the parameter's height. CreateCharacter builds the avatar and weapon for the player or
 * friend and attaches a fever aura.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleResourcesLoader : MonoBehaviour
{

	/// <summary>
	/// Passed to every controller's Init; CreateCharacter also takes its aura prefab from here.
	/// </summary>
	[SerializeField]
	BattleStateManager			state_manager_;

	/// <summary>
	/// 敵キャラクター生成
	/// </summary>
	public IEnumerator CreateEnemy(CharacterControl parent_ctrl, BattleParam.CharacterParam chara_param)
	{
		DataSystem data_system = GameSystem.instance.data_system;

		GameObject model_root = new GameObject("Character_" + parent_ctrl.CharacterModelID);
		model_root.transform.SetParent(parent_ctrl.model_root_, false);
		// Stored on the controller before loading, because the later steps read motion_control and
		// model_size through this reference.
		parent_ctrl.resources_manager_ = model_root.AddComponent<CharacterResourcesManager>();

		int kind_index = parent_ctrl.CharaParam.GetKindGroup();

		// The PvP test comes first, so a PvP enemy always takes this branch whatever its kind
		// group.
		if(chara_param.kind_ == CharacterKind.kPvpEnemy)
		{
			AvatarParam avatar_data = new AvatarParam(chara_param.OriginalCharacterID);
			avatar_data.body_id = chara_param.costume_user_equip_param_.id;
			DictionaryWeapon weapon_data = data_system.dictionary_data_system.GetWeaponDictionary(chara_param.weapon_user_equip_param_.id);

			yield return StartCoroutine(parent_ctrl.resources_manager_.loadCoroutine(avatar_data, CharacterResourcesManager.ControlType.Battle, weapon_data));
			parent_ctrl.resources_manager_.CharacterInitialize(
					CharacterResourcesManager.ControlType.Battle, false, false);
			// Avatar-based models get a fixed height of 140, while monster models read theirs from
			// the animator control.
			chara_param.height_ = 140;
		}
		else if (kind_index == 3)
		{//アバター
			AvatarParam avatar_data = data_system.dictionary_data_system.GetEnemyAvatar(parent_ctrl.CharaParam.OriginalCharacterID);
			// The dictionary ID is replaced with the avatar's character_id, so CharaParam holds
			// the avatar's ID from here on.
			parent_ctrl.CharaParam.OriginalCharacterID = avatar_data.character_id;

			DictionaryWeapon weapon_data = data_system.dictionary_data_system.GetWeaponDictionary(avatar_data.weapon_id);
			parent_ctrl.CharaParam.weapon_kind = weapon_data.weapon_kind;

			yield return StartCoroutine(parent_ctrl.resources_manager_.loadCoroutine(avatar_data, CharacterResourcesManager.ControlType.Battle, weapon_data));
			parent_ctrl.resources_manager_.CharacterInitialize(
				CharacterResourcesManager.ControlType.Battle, false, false);
			chara_param.height_ = 140;
		}
		else
		{
			yield return StartCoroutine(parent_ctrl.resources_manager_.loadEnemy(chara_param.OriginalCharacterID));
			parent_ctrl.resources_manager_.CharacterInitialize(CharacterResourcesManager.ControlType.Enemy, false, false);

			// Bosses take boss_height_ instead of height_.
			if(chara_param.kind_ == CharacterKind.kBoss)
				chara_param.height_ = parent_ctrl.resources_manager_.animators_ctrl.boss_height_;
			else
				chara_param.height_ = parent_ctrl.resources_manager_.animators_ctrl.height_;
		}

		parent_ctrl.transform.localEulerAngles = Vector3.zero;
		// The cast with as gives null unless the motion control is a BattleModelMotionControl, and
		// the next line needs it to be non-null.
		parent_ctrl.BattleMotion = parent_ctrl.resources_manager_.motion_control as BattleModelMotionControl;
		parent_ctrl.BattleMotion.AnimatorPlaySpeedChange(1.0f);

		// The controller is initialized first, then the motion control is initialized with that
		// controller.
		parent_ctrl.Init(state_manager_);
		parent_ctrl.BattleMotion.Init(parent_ctrl);
		// Uniform scale, so a model_size of 1.5 gives (1.5, 1.5, 1.5).
		parent_ctrl.ctrlTransform.localScale = Vector3.one * parent_ctrl.resources_manager_.model_size;
		if (parent_ctrl.CharaParam.kind_ == CharacterKind.kPvpEnemy)
		{
			parent_ctrl.PvPLingInit();
		}
	}

	public IEnumerator CreateCharacter(CharacterControl parent_ctrl)
	{
		DataSystem data_system = GameSystem.instance.data_system;
		GameObject model_root = new GameObject("Character_" + parent_ctrl.CharaParam.OriginalCharacterID);
		model_root.transform.SetParent(parent_ctrl.model_root_, false);
		CharacterResourcesManager resources_manager =
			model_root.AddComponent<CharacterResourcesManager>();
		parent_ctrl.resources_manager_ = resources_manager;

		AvatarParam avatar_data = null;
		DictionaryWeapon weapon_data = null;

		// Only kPlayer and kFriend are set up here. For any other kind, both avatar_data and
		// weapon_data stay null when passed to loadCoroutine.
		if (parent_ctrl.KIND == CharacterKind.kPlayer)
		{
			weapon_data = data_system.dictionary_data_system
				.GetWeaponDictionary(parent_ctrl.CharaParam.weapon_user_equip_param_.id);
			UserEquipParam cos_equip_param = parent_ctrl.CharaParam.costume_user_equip_param_;

			// With avatars disabled, the look comes from the equipped costume set; otherwise a
			// Clone of the user's avatar for this character is used.
			if (!data_system.user_param.avatar_enable)
			{
				avatar_data = data_system.dictionary_data_system
					.GetCostumesetDictionary(cos_equip_param.id).GetAvatarParam();
			}
			else
			{
				avatar_data = data_system.user_param.
					get_avatar_data(parent_ctrl.CharaParam.OriginalCharacterID).Clone();
			}
		}
		else if (parent_ctrl.KIND == CharacterKind.kFriend)
		{
			avatar_data = data_system.user_param.friend_data.reader_avatar_data.Clone();
			weapon_data = data_system.dictionary_data_system.
				GetWeaponDictionary(data_system.user_param.friend_data.reader_equip_weapon_data.id);
			// Written to the cloned avatar so its weapon_id matches the friend's equipped weapon
			// that is passed to the loader.
			avatar_data.weapon_id = weapon_data.weapon_id;
		}

		yield return StartCoroutine(resources_manager.loadCoroutine(
				avatar_data, CharacterResourcesManager.ControlType.Battle, weapon_data));
		// Unlike enemies, the second argument is true here.
		resources_manager.CharacterInitialize(
				CharacterResourcesManager.ControlType.Battle, true, false);

		parent_ctrl.transform.localEulerAngles = Vector3.zero;
		// The root rotation is zeroed, and only the body is turned by modeleAngle.
		resources_manager.body_tf.localEulerAngles = parent_ctrl.modeleAngle;
		parent_ctrl.BattleMotion =
			resources_manager.motion_control as BattleModelMotionControl;
		parent_ctrl.BattleMotion.AnimatorPlaySpeedChange(1.0f);

		// Each character gets its own aura instance; it is bound to the motion, kept on the
		// controller, and starts switched off.
		Transform aura = Instantiate(state_manager_.battle_effect.effects_.ferver_aura_player).transform;
		parent_ctrl.BattleMotion.AuraInitialization(aura);
		parent_ctrl.aura_Root = aura;
		parent_ctrl.SetFerverAura(false);

		parent_ctrl.Init(state_manager_);
		parent_ctrl.BattleMotion.Init(parent_ctrl);
	}
}
