/*
 * Chooses camera animation names for skill, condition and secondary-effect shots from the acting
 * character's kind, the skill's target type and the enemy size. It then hands position, rotation
 * and name to MayaCamera. Enemy-side names come in pairs: index 1 is used for LARGE and bigger
 * enemies, index 0 otherwise. Kinds ordered after kFriend take the player-view names, and kFriend
 * and kinds before it take the enemy-view names. CurrentSide and the self targets flip that
 * choice.
 */
using UnityEngine;

public class SkillCameraChanger : MonoBehaviour
{
	[SerializeField]
	private BattleStateManager manager_;

	public string all_player_view_camera_name = "AllPlayerView";

	public string[] all_enemy_view_camera_name = new string[2]
	{
		"AllEnemyView_s",
		"AllEnemyView_l"
	};

	public string single_player_view_camera_name = "SinglePlayerView";

	public string[] single_enemy_view_camera_name = new string[2]
	{
		"SingleEnemyView_s",
		"SingleEnemyView_l"
	};

	public string secondary_effect_player_camera_name = "SecondaryEffectPlayer";

	public string[] secondary_effect_enemy_camera_name = new string[2]
	{
		"SecondaryEffectEnemy_s",
		"SecondaryEffectEnemy_l"
	};

	public string GetChangeCameraName(CharacterKind character_kind_, MotionTarget skill_target_, EnemySize enemy_size)
	{
		string camera_name = string.Empty;
		int size_index = 0;
		// For example, LARGE picks AllEnemyView_l while a smaller size picks AllEnemyView_s.
		if (enemy_size >= EnemySize.LARGE)
		{
			size_index = 1;
		}
		// Target kinds not listed here leave the name empty.
		switch (skill_target_)
		{
		case MotionTarget.Target:
			camera_name = ((character_kind_ > CharacterKind.kFriend) ? single_player_view_camera_name : single_enemy_view_camera_name[size_index]);
			break;
		case MotionTarget.DifferentRandom:
		case MotionTarget.SecondaryEffect:
		case MotionTarget.DifferentSide:
			camera_name = ((character_kind_ > CharacterKind.kFriend) ? all_player_view_camera_name : all_enemy_view_camera_name[size_index]);
			break;
		case MotionTarget.CurrentSide:
			camera_name = ((character_kind_ > CharacterKind.kFriend) ? all_enemy_view_camera_name[size_index] : all_player_view_camera_name);
			break;
		case MotionTarget.Myself:
		case MotionTarget.CurrentTarget:
			camera_name = ((character_kind_ > CharacterKind.kFriend) ? single_enemy_view_camera_name[size_index] : single_player_view_camera_name);
			break;
		}
		return camera_name;
	}

	public void SecondaryEffectSetCamera()
	{
		// With no enemies, the camera is left as it is.
		if (manager_.enemy_list.Count < 1)
		{
			return;
		}
		bool is_enemy_acting = false;
		if (manager_.battle_main.battle_state.action_chara_.KIND == CharacterKind.kEnemy || manager_.battle_main.battle_state.action_chara_.KIND == CharacterKind.kBoss || manager_.battle_main.battle_state.action_chara_.KIND == CharacterKind.kPvpEnemy)
		{
			is_enemy_acting = true;
		}
		// GetModelAnchors is passed the opposite of is_enemy_acting, and the shot is centred on
		// the side opposite the actor.
		Vector3 eulerAngles = manager_.model_root.GetModelAnchors(!is_enemy_acting).eulerAngles;
		Vector3 center_position = manager_.enemy_center_position;
		if (is_enemy_acting)
		{
			center_position = manager_.player_center_position;
		}
		string secondaryEffectCameraName = GetSecondaryEffectCameraName(manager_.model_root.enemy_size, manager_.action_chara_.KIND);
		manager_.maya_camera.SetPositionRotate(center_position, eulerAngles);
		manager_.maya_camera.PlayAnim(secondaryEffectCameraName, null);
	}

	public string GetCameraAnimationName()
	{
		// LARGE and LL each get their own shot; every other size uses the M shot.
		string result = "cam_btselect_M";
		if (manager_.model_root.enemy_size == EnemySize.LARGE)
		{
			result = "cam_btselect_L";
		}
		else if (manager_.model_root.enemy_size == EnemySize.LL)
		{
			result = "cam_btselect_LL";
		}
		return result;
	}

	public void SetConditionCamera(CharacterControl target_character, bool all_view_camera_flag)
	{
		// With battle motions skipped, no camera is set and no wait is started.
		if (!GameSystem.instance.data_system.user_param.skip_battle_motion)
		{
			string camera_name = string.Empty;
			Vector3 position = manager_.player_center_position;
			Vector3 rotation = manager_.model_root.GetModelAnchors(false).eulerAngles;
			switch (target_character.KIND)
			{
			case CharacterKind.kPlayer:
			case CharacterKind.kFriend:
				if (all_view_camera_flag)
				{
					camera_name = all_player_view_camera_name;
					position = manager_.player_center_position;
					rotation = manager_.model_root.GetModelAnchors(false).eulerAngles;
				}
				else
				{
					camera_name = single_player_view_camera_name;
					position = target_character.ctrlTransform.position;
					rotation = manager_.model_root.GetModelAnchors(true).eulerAngles;
					// SetPositionRotate subtracts 180 again, so the yaw ends as the anchor's: 30
					// becomes 210 and then 30.
					rotation.y += 180f;
				}
				break;
			case CharacterKind.kEnemy:
			case CharacterKind.kBoss:
			case CharacterKind.kPvpEnemy:
				if (all_view_camera_flag)
				{
					camera_name = GetChangeCameraName(target_character.KIND, MotionTarget.CurrentSide, manager_.model_root.enemy_size);
					position = manager_.enemy_center_position;
					rotation = manager_.model_root.GetModelAnchors(false).eulerAngles;
				}
				else
				{
					camera_name = GetChangeCameraName(target_character.KIND, MotionTarget.Myself, manager_.model_root.enemy_size);
					position = target_character.ctrlTransform.position;
					rotation = manager_.model_root.GetModelAnchors(true).eulerAngles;
				}
				position = target_character.ctrlTransform.position;
				rotation = manager_.model_root.GetModelAnchors(true).eulerAngles;
				break;
			default:
				camera_name = GetCameraAnimationName();
				position = manager_.player_center_position;
				// Uses the negated angles of the first model root; SetPositionRotate then
				// subtracts a further 180 from the yaw.
				rotation = -manager_.model_root.model_roots[0].eulerAngles;
				break;
			}
			manager_.maya_camera.SetPositionRotate(position, rotation);
			manager_.maya_camera.PlayAnim(camera_name, null);
			// Marks the camera as busy for at least 1.5 seconds of frame time.
			manager_.maya_camera.WaitStart(1.5f);
		}
	}

	private string GetSecondaryEffectCameraName(EnemySize enemy_size, CharacterKind character_kind)
	{
		string camera_name = string.Empty;
		// Players and friends use the enemy camera; index 1 for LARGE and above, 0 for smaller.
		if (character_kind <= CharacterKind.kFriend)
		{
			if (enemy_size >= EnemySize.LARGE)
			{
				camera_name = secondary_effect_enemy_camera_name[1];
			}
			else
			{
				camera_name = secondary_effect_enemy_camera_name[0];
			}
		}
		else
		{
			// Kinds after kFriend always use the single player-side name, whatever the enemy size.
			camera_name = secondary_effect_player_camera_name;
		}
		return camera_name;
	}
}
