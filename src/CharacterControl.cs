/*
 * Drives one battle character: it holds the character's parameters and its list of conditions
 * (buffs and debuffs), plays healing, buff and death effects, turns the model toward targets, and
 * handles death and revival. Nearly every method goes through the BattleStateManager stored by
 * Init and the HP gauge made by InstantHPGauge. Awake, then Init, then InstantHPGauge must
 * therefore run before buffs, healing or death are handled. Removals from the condition list also
 * delete the gauge's buff icon at the same index, so list and icons are treated as parallel.
 * Delayed steps such as buffs, healing, revival and the death sequences run as coroutines on this
 * component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ConditionParam = ConditionManager.ConditionParam;

public class CharacterControl : MonoBehaviour
{
	[Serializable]
	public class RequestAction
	{
		public int request_action_id;

		public int residual_turn;
	}

	/// <summary>
	/// Chooses which unison parameter KizunaAttackParam returns: main_kizuna_attack_param when
	/// true, kizuna_attack_param otherwise.
	/// </summary>
	public bool unison_attack_main_;

	[SerializeField]
	public Transform model_root_;

	[SerializeField]
	public Transform targetMarkerAxis;

	[SerializeField]
	public Transform targetMarkerAnchor;

	[SerializeField]
	public Transform arrowAnchor;

	public bool passive_now;

	public MotionParam SelectSkill;

	public MotionParam SelectChageSkill;

	[SerializeField]
	private BattleParam.CharacterParam chara_param;

	public int player_number = -1;

	public int pos_number = -1;

	[SerializeField]
	private GutsFlagsKind guts_flags;

	/// <summary>
	/// Base rotation of the control transform; AimAngle and AimTarget keep its x and z and only
	/// shift its y by the computed aim.
	/// </summary>
	[NonSerialized]
	public Vector3 ctrlInitAngle = Vector3.zero;

	/// <summary>
	/// Local rotation forced onto the model transform whenever AimTarget runs, so the model keeps
	/// this fixed offset of 180 degrees on y inside the rotated control transform.
	/// </summary>
	[NonSerialized]
	public Vector3 modeleAngle = new Vector3(0f, 180f, 0f);

	public List<RequestAction> request_action = new List<RequestAction>();

	/// <summary>
	/// Active conditions of this character. Code that removes entries also removes the HP gauge's
	/// buff icon at the same index, so the list and the icons must stay in step.
	/// </summary>
	private List<BattleParam.BuffParameter> condition_list_ = new List<BattleParam.BuffParameter>();

	private List<Renderer> renderer_list = new List<Renderer>();

	[SerializeField]
	private List<BoxCollider> body_box_collider = new List<BoxCollider>();

	[SerializeField]
	private GameObject live_body_game_object;

	[SerializeField]
	private GameObject dead_body_game_object;

	[SerializeField]
	private CameraAngleChaser camera_chaser_effect_;

	[SerializeField]
	private CameraAngleChaser camera_chaser_control_;

	[SerializeField]
	public CharacterControlCollider[] colliders;

	public CharacterResourcesManager resources_manager_;

	public DropModelControl drop_model_control;

	public BattleParam.ChangeConditionParameterBase change_condition_parameter;

	public TimeLineController.CharacterSpeedControl speed_ctrl_;

	public ConditionKind turn_skip_condition_;

	private AttackStateControl attack_state_;

	private BattleStateManager manager_;

	private BattleModelMotionControl modelMotion;

	/// <summary>
	/// At most one looping effect per condition kind, filled by SetLoopEffect and emptied by
	/// RemoveConditionLoopEffect and Dead.
	/// </summary>
	private Dictionary<ConditionKind, Transform> spwan_effect_transforms = new Dictionary<ConditionKind, Transform>();

	public bool shield_condition_;

	public OrderControl order_control;

	/// <summary>
	/// Set once GetRenderer has filled renderer_list, so the child search runs only once per
	/// instance.
	/// </summary>
	private bool renderer_list_get;

	private Action end_event_;

	/// <summary>
	/// Arena ring spawned by PvPLingInit and returned to the pool by PvPLingDelete.
	/// </summary>
	private GameObject ling_obj;

	public Transform tf_HpGauge_
	{
		get;
		set;
	}

	public Transform ctrlTransform
	{
		get;
		set;
	}

	public HPGaugeControl HPGauge
	{
		get;
		set;
	}

	public Transform aura_Root
	{
		get;
		set;
	}

	/// <summary>
	/// The setter swaps in a different list object, unlike SetConditionlist, which refills the
	/// existing one; neither touches the gauge icons.
	/// </summary>
	public List<BattleParam.BuffParameter> GetConditionList
	{
		get
		{
			return condition_list_;
		}
		set
		{
			condition_list_ = value;
		}
	}

	public BattleStateManager GetManager
	{
		get
		{
			return manager_;
		}
	}

	public AttackStateControl attack_state
	{
		get
		{
			return attack_state_;
		}
	}

	public CharacterControl targetCtrl
	{
		get;
		set;
	}

	public BattleParam.CharacterParam CharaParam
	{
		get
		{
			return chara_param;
		}
		set
		{
			// Assigning new parameters also resets SPEED to their base speed, which writes through
			// speed_ctrl_, so this setter must not run before Awake has created it.
			chara_param = value;
			SPEED = chara_param.speed_;
		}
	}

	public GutsFlagsKind GutsFlags
	{
		get
		{
			return guts_flags;
		}
		set
		{
			guts_flags = value;
		}
	}

	public BattleModelMotionControl BattleMotion
	{
		get
		{
			return modelMotion;
		}
		set
		{
			modelMotion = value;
		}
	}

	public MotionParam AttackParam
	{
		get
		{
			// Looked up from the battle data system on every access, keyed by the current
			// chara_param, not cached here.
			return GameSystem.instance.data_system.battle_data_system.GetBattleParameter(chara_param).attack_param;
		}
	}

	public MotionParam KizunaAttackParam
	{
		get
		{
			if (unison_attack_main_)
			{
				return GameSystem.instance.data_system.battle_data_system.GetBattleParameter(chara_param).main_kizuna_attack_param;
			}
			return GameSystem.instance.data_system.battle_data_system.GetBattleParameter(chara_param).kizuna_attack_param;
		}
	}

	public List<MotionParam> SkillParamList
	{
		get
		{
			return GameSystem.instance.data_system.battle_data_system.GetBattleParameter(chara_param).skill_list;
		}
	}

	public PassiveActionSkillMotionParam PassiveAction
	{
		get
		{
			return GameSystem.instance.data_system.battle_data_system.GetBattleParameter(chara_param).passive_param;
		}
	}

	public int CharacterModelID
	{
		get
		{
			return CharaParam.CharacterModelID;
		}
	}

	public CharacterKind KIND
	{
		get
		{
			return CharaParam.kind_;
		}
	}

	public bool CheckHumanModel
	{
		get
		{
			return CharaParam.CheckHumanModel;
		}
	}

	public int SPEED
	{
		get
		{
			return speed_ctrl_.SPEED;
		}
		set
		{
			speed_ctrl_.SPEED = value;
		}
	}

	/// <summary>
	/// Relies on the ordering of CharacterKind: every kind up to kFriend counts as the player side
	/// and every kind above it as the enemy side. The result is true when both kinds fall on the
	/// same side.
	/// </summary>
	public bool CheckSameForceCharacterKind(CharacterKind target_kind)
	{
		if (KIND <= CharacterKind.kFriend)
		{
			if (target_kind <= CharacterKind.kFriend)
			{
				return true;
			}
			return false;
		}
		if (target_kind > CharacterKind.kFriend)
		{
			return true;
		}
		return false;
	}

	public bool CheckPlayer()
	{
		if (KIND <= CharacterKind.kFriend)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Waits for the delay, shows the hit text only for non-automatic healing, then applies the
	/// heal through Healing.
	/// </summary>
	public IEnumerator HealingCoroutines(int healing_hp_, bool auto_healing_flag, bool invalid_flag, float delay = 0f)
	{
		yield return new WaitForSeconds(delay);
		if (manager_.battle_main.ui_control.buff_name_sprite_manager != null && !auto_healing_flag)
		{
			manager_.battle_main.ui_control.buff_name_sprite_manager.SetTextSprite(this, ConditionKind.kNONE, UsePurposeType.Non, BuffDebuffDetection.HIT, 0, delay);
		}
		Healing(healing_hp_, auto_healing_flag, invalid_flag);
	}

	public void Healing(int healing_hp_, bool auto_healing_flag, bool invalid_flag)
	{
		// Auto healing and normal healing use different effect objects, and both are shown at the
		// body centre for 2 seconds.
		GameSystem.instance.sound_ctrl.PlaySE("se_bt_0006", false);
		GameObject myObj = null;
		if (auto_healing_flag)
		{
			myObj = manager_.battle_effect.effects_.eff_auto_healing;
		}
		else
		{
			myObj = manager_.battle_effect.effects_.eff_healing;
		}
		DisplayEffect(myObj, false, effect_base_position.center, 2f);
		// The HP added is capped so it never exceeds max_hp_. With max 100, hp 90 and a heal of
		// 30, only 10 is added. The popup below is still given the full 30.
		int healing_hp2 = healing_hp_;
		if (CharaParam.max_hp_ < chara_param.hp_ + healing_hp2)
		{
			healing_hp2 = CharaParam.max_hp_ - CharaParam.hp_;
		}
		manager_.battle_main.ui_control.damage_sprite_manager.SetDamage(tf_HpGauge_, healing_hp_, AttributeAdvantage.Healing, invalid_flag, false);
		chara_param.hp_ += healing_hp2;
		HPGauge.SetHP(chara_param.hp_);
	}

	public IEnumerator StartDisplayEffectCoroutines(GameObject effect_object, string sound_name, effect_base_position effect_position, float residence_time = 1f, float delay = 0f)
	{
		yield return new WaitForSeconds(delay);
		// An empty sound name plays no sound effect, but the effect is still shown.
		if (sound_name != string.Empty)
		{
			GameSystem.instance.sound_ctrl.PlaySE(sound_name, false);
		}
		DisplayEffect(effect_object, false, effect_position, residence_time);
	}

	/// <summary>
	/// Spawns and places the effect through GetBuffEffectTransform, then hands it to the effect
	/// manager to despawn after residence_time seconds.
	/// </summary>
	private void DisplayEffect(GameObject effect_object, bool wear_effect_flag, effect_base_position effect_position, float residence_time = 1f)
	{
		Transform effect_parent = GetBuffEffectTransform(effect_object, effect_position, wear_effect_flag);
		manager_.battle_effect.DespawnEffect(effect_parent, residence_time);
	}

	/// <summary>
	/// A worn effect is placed at the camera chaser's position with the model's rotation. Otherwise
	/// the effect is parented to the chaser's effect_parent, which is first pointed at the battle
	/// camera. The height rules below then add a y offset that depends on effect_position.
	/// </summary>
	private Transform GetBuffEffectTransform(GameObject effect_object, effect_base_position effect_position, bool wear_effect_flag = false)
	{
		Transform effect_parent = manager_.battle_effect.SpawnEffect(effect_object, true);
		if (wear_effect_flag)
		{
			effect_parent.position = camera_chaser_effect_.transform.position;
			effect_parent.rotation = modelMotion.modelTransform.rotation;
		}
		else
		{
			camera_chaser_effect_.SetTargetTansform(manager_.maya_camera.mayacamera.transform);
			effect_parent.position = camera_chaser_effect_.effect_parent.position;
			effect_parent.parent = camera_chaser_effect_.effect_parent;
		}
		effect_parent.localEulerAngles = Vector3.zero;
		float effect_height = 0f;
		if (effect_position == effect_base_position.center)
		{
			// For a worn effect the Spine bone position itself is used. For an unworn one the
			// spine's world y is added as an offset on top of the chaser position. If the bone is
			// missing, a fixed 1.2 is used.
			Transform target_spine = Utility.GetChildTrans(modelMotion.modelTransform, "Spine");
			if (target_spine != null)
			{
				if (wear_effect_flag)
				{
					effect_parent.position = target_spine.position;
				}
				else
				{
					effect_height = target_spine.position.y;
				}
			}
			else
			{
				effect_height = 1.2f;
			}
		}
		else if (effect_position == effect_base_position.foot)
		{
			// Player-side characters and PvP enemies get a low offset of 0.3, and a worn effect is
			// first moved to the Chest bone. Other enemies get an offset of 2.
			if (KIND <= CharacterKind.kFriend || KIND == CharacterKind.kPvpEnemy)
			{
				if (wear_effect_flag)
				{
					effect_parent.position = Utility.GetChildTrans(modelMotion.modelTransform, "Chest").position;
				}
				effect_height = 0.3f;
			}
			else
			{
				effect_height = 2f;
			}
		}
		Vector3 position = effect_parent.position;
		position.y += effect_height;
		effect_parent.position = position;
		return effect_parent;
	}

	public void AddBuff(BattleParam.BuffParameter buff_param, bool effect_wear_flag = false, float delay = 0f)
	{
		StartCoroutine(AddBuffCoroutines(buff_param, effect_wear_flag, delay));
	}

	/// <summary>
	/// Nothing is scheduled when the condition is absent, so no removal text or effect appears for
	/// it.
	/// </summary>
	public void RemoveBuff(ConditionKind condition_kind, float delay = 0f)
	{
		if (CheckCondition(condition_kind))
		{
			StartCoroutine(StartRemoveTargetbuffCoroutine(condition_kind, delay));
		}
	}

	private void DisplayBufEffect(ConditionKind add_buff, bool effect_wear_flag = false)
	{
		// A condition kind without an entry in the effect dictionary shows no effect and plays no
		// sound.
		if (!manager_.battle_effect.effects_.GetBattleeffectParamDictionary().ContainsKey(add_buff))
		{
			return;
		}
		BattleEffectParam effect_param = manager_.battle_effect.effects_.GetBattleeffectParamDictionary()[add_buff];
		GameSystem.instance.sound_ctrl.PlaySE(effect_param.se_name_, false);
		if (effect_param.effect_gameobject_ != null)
		{
			DisplayEffect(effect_param.effect_gameobject_, effect_wear_flag, effect_param.effect_position);
		}
		// The looping effect is set up whenever the entry is marked looping, even if it has no
		// one-shot effect object.
		if (effect_param.effect_loop_)
		{
			SetLoopEffect(effect_param.effect_gameobject_loop, add_buff, effect_param.effect_position);
		}
	}

	private void SetLoopEffect(GameObject effect_gameobject_loop, ConditionKind add_buff, effect_base_position effect_position)
	{
		// Skips the effect when there is no loop object, or when this condition kind already has a
		// loop running, so repeated buffs do not stack loops.
		if (!(effect_gameobject_loop != null) || spwan_effect_transforms.ContainsKey(add_buff))
		{
			return;
		}
		bool effect_wear_flag = true;
		// Enemies and bosses whose enemy_size is not zero get the unworn placement, which follows
		// the camera chaser instead of the model's bones.
		if (chara_param.kind_ == CharacterKind.kBoss || chara_param.kind_ == CharacterKind.kEnemy)
		{
			if (chara_param.enemy_size != 0)
			{
				effect_wear_flag = false;
			}
		}
		Transform effect_parent = GetBuffEffectTransform(effect_gameobject_loop, effect_position, effect_wear_flag);
		// The loop is reparented under the body root, so it stays on the character until
		// RemoveConditionLoopEffect or Dead despawns it.
		effect_parent.parent = resources_manager_.body_root_transform;
		spwan_effect_transforms.Add(add_buff, effect_parent);
	}

	private IEnumerator AddBuffCoroutines(BattleParam.BuffParameter buff_param, bool effect_wear_flag = false, float delay = 0f)
	{
		yield return new WaitForSeconds(delay);
		// If the character has died during the delay, the buff is dropped with no voice, effect or
		// list change.
		if (!chara_param.dead)
		{
			if (CheckHumanModel && !GetManager.passive_now)
			{
				// The model ID is padded to four digits for the voice lookup, so an ID of 12
				// becomes "0012".
				string talk_character_id = CharaParam.CharacterModelID.ToString("D4");
				BuffDeBuffType type = GetManager.battle_main.battle_system_control.condition_manager_.CheckTypeBuffDebuff(buff_param.Condition_Mark);
				switch (type)
				{
				case BuffDeBuffType.BUFF:
					GameSystem.instance.data_system.battle_data_system.voice_manager.Play(BattleVoiceManager.SOUNDTYPE.BUFF, talk_character_id, false);
					break;
				case BuffDeBuffType.DEBUFF:
					GameSystem.instance.data_system.battle_data_system.voice_manager.Play(BattleVoiceManager.SOUNDTYPE.DEBUFF, talk_character_id, false);
					break;
				}
			}
			DisplayBufEffect(buff_param.Condition_Mark, effect_wear_flag);
			if (buff_param.Condition_Mark == ConditionKind.kWAIT_TIME_UP || buff_param.Condition_Mark == ConditionKind.kWAIT_TIME_DOWN)
			{
				// The wait-time shift is applied only when the same kind is not already active, so
				// a repeat does not shift the timeline twice. This must run before AddCondition,
				// because afterwards CheckCondition would find the new entry and skip it.
				if (!CheckCondition(buff_param.Condition_Mark))
				{
					int wait_time_coefficient = buff_param.Condition_Power;
					if (buff_param.Condition_Mark == ConditionKind.kWAIT_TIME_DOWN)
					{
						// A slowdown uses the negated power, so a power of 20 becomes a shift of
						// -20.
						wait_time_coefficient *= -1;
					}
					manager_.battle_main.battle_system_control.time_line_controller.SetWaitTimeShift(this, wait_time_coefficient);
					manager_.battle_main.ui_control.order_icon_maanager.UpdateIcon(this);
				}
			}
			AddCondition(buff_param);
		}
	}

	public void AddCondition(BattleParam.BuffParameter buffParam)
	{
		BuffConditionUpdate(buffParam);
		ConditionRankSet();
	}

	/// <summary>
	/// Rebuilds every buff icon from the list. Icons drawn as POWER show Condition_Power, and the
	/// rest show the remaining BuffTurn.
	/// </summary>
	public void UpdateBuffCondition()
	{
		foreach (BattleParam.BuffParameter buffParam in condition_list_)
		{
			int turn_power_ = 0;
			if (manager_.battle_main.battle_system_control.condition_manager_.CheckIconTypeBuffDebuff(buffParam.Condition_Mark) == IconRenderType.POWER)
			{
				turn_power_ = buffParam.Condition_Power;
			}
			else
			{
				turn_power_ = buffParam.BuffTurn;
			}
			HPGauge.SetBuffIcon(buffParam.Condition_Mark, turn_power_);
		}
		SetStunMarkForOrderIcon();
		ConditionRankSet();
	}

	public void SetConditionlist(List<BattleParam.BuffParameter> new_conditionlist)
	{
		condition_list_.Clear();
		condition_list_.AddRange(new_conditionlist);
	}

	/// <summary>
	/// A kDEAD condition is not stored; it kills the character right away. Other kinds are handled
	/// by the rule the condition manager gives for this character and kind.
	/// </summary>
	private void BuffConditionUpdate(BattleParam.BuffParameter buff_parameter)
	{
		if (buff_parameter.Condition_Mark == ConditionKind.kDEAD)
		{
			Dead();
			return;
		}
		ConditionManager condition_manager = manager_.battle_main.battle_system_control.condition_manager_;
		ConditionAddType type = condition_manager.CheckRejectAddCondition(this, buff_parameter.Condition_Mark);
		int turn_power = 0;
		// The icon value is Condition_Power for POWER-type icons and the turn count otherwise. It
		// is worked out before any turn increment below, so the icon shows the value from before
		// that increment.
		if (manager_.battle_main.battle_system_control.condition_manager_.CheckIconTypeBuffDebuff(buff_parameter.Condition_Mark) == IconRenderType.POWER)
		{
			turn_power = buff_parameter.Condition_Power;
		}
		else
		{
			turn_power = buff_parameter.BuffTurn;
		}
		switch (type)
		{
		// TURN_ADD appends the new entry next to any existing ones of the same kind. When the
		// receiver is the character now acting, one extra turn is added, so a 3-turn buff is
		// stored as 4.
		case ConditionAddType.TURN_ADD:
			HPGauge.SetBuffIcon(buff_parameter.Condition_Mark, turn_power);
			if (this == manager_.action_chara_)
			{
				buff_parameter.BuffTurn++;
			}
			condition_list_.Add(buff_parameter);
			break;
		case ConditionAddType.PARAM_ADD:
		{
			// PARAM_ADD first removes all entries of this kind, with no removal effect, so the new
			// entry replaces them.
			RemoveTargetbuff(buff_parameter.Condition_Mark, false);
			HPGauge.SetBuffIcon(buff_parameter.Condition_Mark, turn_power);
			if (this == manager_.action_chara_)
			{
				buff_parameter.BuffTurn++;
			}
			condition_list_.Add(buff_parameter);
			break;
		}
		case ConditionAddType.NONE_ADD:
		{
			// NONE_ADD keeps an existing entry of this kind and drops the new one; it only adds
			// when none exists. Any add type not matched here adds nothing.
			bool def_effect = condition_list_.Exists((BattleParam.BuffParameter x) => x.Condition_Mark == buff_parameter.Condition_Mark);
			if (!def_effect)
			{
				RemoveTargetbuff(buff_parameter.Condition_Mark, false);
				HPGauge.SetBuffIcon(buff_parameter.Condition_Mark, turn_power);
				if (this == manager_.action_chara_)
				{
					buff_parameter.BuffTurn++;
				}
				condition_list_.Add(buff_parameter);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Does nothing when no aura root has been assigned. Otherwise the aura is also reparented
	/// under the body root.
	/// </summary>
	public void SetFerverAura(bool active)
	{
		if (aura_Root != null)
		{
			aura_Root.gameObject.SetActive(active);
			aura_Root.parent = resources_manager_.body_root_transform;
		}
	}

	public void DebuffAllRemove(bool DeadCondition)
	{
		// Walks backwards so RemoveAt does not shift entries still to be visited. Revival reserve
		// and revival invalid conditions are kept, so they survive the wipe that Dead performs.
		for (int i = condition_list_.Count - 1; i >= 0; i--)
		{
			BattleParam.BuffParameter buff_parameter = condition_list_[i];
			if (buff_parameter.Condition_Mark != ConditionKind.kREVIVAL_RESERVE && condition_list_[i].Condition_Mark != ConditionKind.kREVIVAL_INVALID)
			{
				HPGauge.RemoveBuffIcon(i);
				condition_list_.RemoveAt(i);
			}
		}
	}

	public IEnumerator StartRemoveTargetbuffCoroutine(ConditionKind target_buff, float delay = 0f)
	{
		yield return new WaitForSeconds(delay);
		if (manager_.battle_main.ui_control.buff_name_sprite_manager != null)
		{
			manager_.battle_main.ui_control.buff_name_sprite_manager.SetTextSprite(this, target_buff, UsePurposeType.Remove, BuffDebuffDetection.HIT, 0, delay);
		}
		RemoveTargetbuff(target_buff);
	}

	public void RemoveTargetbuff(ConditionKind target_buff, bool add_effect = true)
	{
		// Removes every entry of this kind, not just the first, walking from the end so the list
		// and icon indices stay valid.
		for (int count = condition_list_.Count - 1; count >= 0; count--)
		{
			if (condition_list_[count].Condition_Mark == target_buff)
			{
				condition_list_.RemoveAt(count);
				HPGauge.RemoveBuffIcon(count);
			}
		}
		if (add_effect)
		{
			DisplayEffect(manager_.battle_effect.effects_.eff_buff_remove, false, effect_base_position.center);
		}
		// SetStunMarkForOrderIcon and ConditionRankSet have empty bodies in this class.
		SetStunMarkForOrderIcon();
		ConditionRankSet();
	}

	public void SetStunMarkForOrderIcon()
	{
	}

	public void ConditionRankSet()
	{
	}

	/// <summary>
	/// Sets _MainColor on every material of every renderer under model_root_, using the renderer
	/// list collected once by GetRenderer.
	/// </summary>
	public void SetBodyColor(Color col)
	{
		GetRenderer();
		foreach (Renderer renderer in renderer_list)
		{
			foreach (Material material in renderer.materials)
			{
				material.SetColor("_MainColor", col);
			}
		}
	}

	public void TurnStart()
	{
	}

	/// <summary>
	/// SPEED goes back to the base speed from the parameters, which undoes any speed change made
	/// during the turn. The cast counters of the normal attack and of every skill drop by one, with
	/// no lower bound.
	/// </summary>
	public void TurnEnd()
	{
		HPGauge.SetTargetCircleMarker(false);
		SPEED = chara_param.speed_;
		SetStunMarkForOrderIcon();
		ConditionRankSet();
		AttackParam.current_skill_cast--;
		foreach (MotionParam param in SkillParamList)
		{
			param.current_skill_cast--;
		}
	}

	/// <summary>
	/// Only entries whose condition kind has a ConditionParam with this decrement type, and a turn
	/// count above zero, lose a turn. After that, any entry at zero or below is removed, whatever
	/// its type. For example, a matching buff with 1 turn goes to 0 and is removed in the same
	/// pass.
	/// </summary>
	public void UpdateBuffTurn(DecrementType buff_type)
	{
		for (int i = condition_list_.Count - 1; i >= 0; i--)
		{
			BattleParam.BuffParameter buff_param = condition_list_[i];
			ConditionManager condition_manager = manager_.battle_main.battle_system_control.condition_manager_;
			if (condition_manager.ConditionParamList.Exists((ConditionParam x) => x.m_conditionKind == buff_param.Condition_Mark))
			{
				ConditionParam param = condition_manager.ConditionParamList.Find((ConditionParam x) => x.m_conditionKind == buff_param.Condition_Mark);
				if (param.m_decrement_type == buff_type && buff_param.BuffTurn > 0)
				{
					buff_param.BuffTurn--;
					string buff_text = string.Empty;
					IconRenderType icon_type = condition_manager.CheckIconTypeBuffDebuff(buff_param.Condition_Mark);
					if (icon_type == IconRenderType.POWER)
					{
						buff_text = buff_param.Condition_Power.ToString();
						buff_text += "%";
					}
					else
					{
						buff_text = buff_param.BuffTurn.ToString();
					}
					HPGauge.SetBuffIconTurnText(i, buff_text);
					// The updated entry is written back at its index so the list holds the new
					// turn count.
					condition_list_[i] = buff_param;
				}
			}
			if (buff_param.BuffTurn <= 0)
			{
				condition_list_.RemoveAt(i);
				HPGauge.RemoveBuffIcon(i);
			}
		}
		// Despawns the loop effect of every known condition kind that no longer has an entry,
		// which covers the kinds removed above.
		List<ConditionParam> condition_param_list = manager_.battle_main.battle_system_control.condition_manager_.ConditionParamList;
		foreach (ConditionParam param2 in condition_param_list)
		{
			if (!CheckCondition(param2.m_conditionKind))
			{
				RemoveConditionLoopEffect(param2.m_conditionKind);
			}
		}
	}

	/// <summary>
	/// A damage of zero or less changes nothing. Shield entries are visited from the end. A shield
	/// whose power drops to zero or below is removed along with its icon, and the loop stops. For
	/// example, power 20 hit by 30 becomes -10 and is removed.
	/// </summary>
	public void UpdateShieldPower(int shield_damage_)
	{
		int shield_damage = shield_damage_;
		if (shield_damage <= 0)
		{
			return;
		}
		for (int condition_count = condition_list_.Count - 1; condition_count >= 0; condition_count--)
		{
			BattleParam.BuffParameter buff_param = condition_list_[condition_count];
			if (condition_list_[condition_count].Condition_Mark != ConditionKind.kSHIELD)
			{
				continue;
			}
			buff_param.Condition_Power = condition_list_[condition_count].Condition_Power - shield_damage;
			if (buff_param.Condition_Power <= 0)
			{
				buff_param.BuffTurn = 0;
				condition_list_[condition_count] = buff_param;
				condition_list_.RemoveAt(condition_count);
				HPGauge.RemoveBuffIcon(condition_count);
				break;
			}
			// A surviving shield keeps its lowered power. The damage left for earlier shields is
			// then reduced by that remaining power, and the icon text is shown as a percentage.
			condition_list_[condition_count] = buff_param;
			shield_damage -= condition_list_[condition_count].Condition_Power;
			string buff_text = buff_param.Condition_Power.ToString();
			buff_text += "%";
			HPGauge.SetBuffIconTurnText(condition_count, buff_text);
		}
	}

	/// <summary>
	/// Removes all entries with no turns left, walking backwards so the indices of the list and the
	/// icons stay aligned.
	/// </summary>
	public void RemoveBuff()
	{
		for (int i = condition_list_.Count - 1; i >= 0; i--)
		{
			if (condition_list_[i].BuffTurn <= 0)
			{
				condition_list_.RemoveAt(i);
				HPGauge.RemoveBuffIcon(i);
			}
		}
	}

	public void RemoveConditionLoopEffect(ConditionKind condition_kind)
	{
		if (spwan_effect_transforms.ContainsKey(condition_kind))
		{
			manager_.battle_effect.DespawnEffect(spwan_effect_transforms[condition_kind], 0f);
			spwan_effect_transforms.Remove(condition_kind);
		}
	}

	public void DisplayConditionLoopEffect(bool enable_flag)
	{
		foreach (Transform item in spwan_effect_transforms.Values)
		{
			item.gameObject.SetActive(enable_flag);
		}
	}

	public void PassiveStart(Action end_event)
	{
		attack_state_.PassiveAttack(end_event);
	}

	/// <summary>
	/// A counter attack always uses the normal attack parameters. It sets the targets and records
	/// each of the attack's conditions on each target before AttackStateControl plays it.
	/// </summary>
	public void CounterAttackStart(Action end_event)
	{
		SelectSkill = AttackParam;
		manager_.battle_main.battle_system_control.SetTarget(this);
		manager_.battle_main.battle_system_control.condition_manager_.ResetInfluencedCondition();
		// The loop runs over a copy, so it is unaffected if the skill's own list changes while
		// conditions are recorded.
		List<BattleParam.ConditionParam> clone = new List<BattleParam.ConditionParam>(SelectSkill.UseCnditionParam);
		foreach (BattleParam.ConditionParam condition_param in clone)
		{
			foreach (CharacterControl target_condition_chara in manager_.battle_main.battle_system_control.target_list)
			{
				manager_.battle_main.battle_system_control.condition_manager_.SetInfluencedCondition(target_condition_chara, condition_param, CharaParam.ability_basic_param.condition_);
			}
		}
		attack_state_.CounterAttack(end_event);
	}

	public void AttackStart(Action end_event)
	{
		// Starts the skill's cast counter one above its cast turn. TurnEnd lowers it by one, so a
		// cast turn of 2 starts at 3 and reads 2 after the next TurnEnd.
		SelectSkill.current_skill_cast = SelectSkill.attack_data.skill_ai_use_cast_turn + 1;
		attack_state_.Attack(SelectSkill, end_event);
	}

	/// <summary>
	/// The camera targets this character and plays the named animation with this character's camera
	/// controller.
	/// </summary>
	public void PlayCamera(string play_name)
	{
		manager_.maya_camera.SetTargetControl(this);
		manager_.maya_camera.PlayAnim(play_name, resources_manager_.animators_ctrl.camera_controller_);
	}

	public void AimTarget(Transform trget)
	{
		BattleMotion.modelTransform.localEulerAngles = modeleAngle;
		ctrlTransform.eulerAngles = AimAngle(trget);
	}

	public void AimTarget(Vector3 position)
	{
		BattleMotion.modelTransform.localEulerAngles = modeleAngle;
		// Same rule as AimAngle, but for a fixed world position instead of a transform.
		ctrlTransform.eulerAngles = new Vector3(ctrlInitAngle.x, ctrlInitAngle.y - GetAim(ctrlTransform.position, position), ctrlInitAngle.z);
	}

	public void SetAngleReset()
	{
		StartCoroutine(SetAngleResetCoroutines());
	}

	/// <summary>
	/// Hooks the model's AngleReset onto the camera's OnChanege event, then clears PlayigAnimation
	/// after 0.2 seconds.
	/// </summary>
	private IEnumerator SetAngleResetCoroutines()
	{
		manager_.maya_camera.OnChanege += BattleMotion.AngleReset;
		yield return new WaitForSeconds(0.2f);
		BattleMotion.PlayigAnimation = false;
	}

	/// <summary>
	/// Without a target, a player-side character aims at the enemy centre and an enemy aims at the
	/// player centre. A player-side character with no manager gets a zero rotation.
	/// </summary>
	public Vector3 AimAngle(Transform trget)
	{
		if (trget != null)
		{
			return new Vector3(ctrlInitAngle.x, ctrlInitAngle.y - GetAim(ctrlTransform.position, trget.position), ctrlInitAngle.z);
		}
		if (chara_param.kind_ <= CharacterKind.kFriend)
		{
			if (manager_ != null)
			{
				return new Vector3(ctrlInitAngle.x, ctrlInitAngle.y - GetAim(ctrlTransform.position, manager_.enemy_center_position), ctrlInitAngle.z);
			}
			return Vector3.zero;
		}
		return new Vector3(ctrlInitAngle.x, ctrlInitAngle.y - GetAim(ctrlTransform.position, manager_.player_center_position), ctrlInitAngle.z);
	}

	/// <summary>
	/// The character leaves the order icons and the timeline first, then its HP is set to 0 and its
	/// loop effects are despawned. Conditions are wiped except the revival ones, and only then is
	/// it flagged dead. The side-specific death sequence follows.
	/// </summary>
	public void Dead()
	{
		manager_.battle_main.ui_control.order_icon_maanager.DeadOrderIcon(this);
		GetManager.battle_main.battle_system_control.time_line_controller.order_control_list.Remove(order_control);
		chara_param.hp_ = 0;
		HPGauge.SetHP(0f);
		foreach (Transform item in spwan_effect_transforms.Values)
		{
			manager_.battle_effect.DespawnEffect(item, 0f);
		}
		spwan_effect_transforms.Clear();
		DebuffAllRemove(true);
		CharaParam.dead = true;
		if (chara_param.kind_ <= CharacterKind.kFriend)
		{
			SetPlayerDead();
		}
		else
		{
			SetEnemyDead();
		}
	}

	/// <summary>
	/// Normal enemies and PvP enemies each have their own sound; every other kind passed in, such
	/// as bosses, gets the third sound.
	/// </summary>
	private string GetEnemyDeadSound(CharacterKind KIND)
	{
		string ret_sound_name = string.Empty;
		if (KIND == CharacterKind.kEnemy)
		{
			ret_sound_name = "se_bt_0004";
		}
		else if (KIND == CharacterKind.kPvpEnemy)
		{
			ret_sound_name = "se_bt_0003";
		}
		else
		{
			ret_sound_name = "se_bt_0005";
		}
		return ret_sound_name;
	}

	/// <summary>
	/// Moves the character into the dead player list and turns off its colliders. The camera is
	/// held for 2.5 seconds, the delay plus 1, while the death animation plays and the effect
	/// appears after 1.5 seconds.
	/// </summary>
	public void SetPlayerDead()
	{
		manager_.player_list.Remove(this);
		manager_.dead_player_list.Add(this);
		GameSystem.instance.sound_ctrl.PlaySE("se_bt_0003", false);
		ColliderEnable(false);
		float delayTime = 1.5f;
		manager_.maya_camera.WaitStart(delayTime + 1f);
		modelMotion.AnimatorPlay("Dead", true);
		StartCoroutine(DeadEffectPlay(delayTime));
	}

	/// <summary>
	/// A dead character is revived, and it is put back on the timeline unless it is the one acting
	/// now. A living character instead gets a zero heal, which shows the heal effect. The revive
	/// effect at the feet plays in both cases.
	/// </summary>
	public IEnumerator StartRebirthCoroutine(int rebirth_hp, float delay = 0f)
	{
		yield return new WaitForSeconds(delay);
		if (chara_param.is_dead)
		{
			if (manager_.battle_main.ui_control.buff_name_sprite_manager != null)
			{
				manager_.battle_main.ui_control.buff_name_sprite_manager.SetTextSprite(this, ConditionKind.kDEAD, UsePurposeType.Remove, BuffDebuffDetection.HIT, 0, delay);
			}
			if (manager_.action_chara_ != this)
			{
				manager_.battle_main.battle_system_control.time_line_controller.RevivalCharacter(order_control);
			}
			SetRebirth(rebirth_hp);
		}
		else
		{
			StartCoroutine(HealingCoroutines(0, false, false));
		}
		DisplayEffect(manager_.battle_effect.effects_.eff_revive, false, effect_base_position.foot, 2f);
	}

	/// <summary>
	/// Moves the character back into the living list for its side and re-enables its colliders or
	/// live body. The model object is reactivated after a delay. A rebirth_hp of zero or less means
	/// full HP, so 0 with max 500 revives at 500.
	/// </summary>
	public void SetRebirth(int rebirth_hp = 0)
	{
		CharaParam.dead = false;
		if (chara_param.kind_ <= CharacterKind.kFriend)
		{
			manager_.dead_player_list.Remove(this);
			manager_.player_list.Add(this);
			ColliderEnable(true);
		}
		else
		{
			manager_.dead_enemy_list.Remove(this);
			manager_.enemy_list.Add(this);
			SetDeadBodyActive(false);
		}
		StartCoroutine(SetEnableRebirthCharacter());
		HPGauge.SetHpGaugeCharacterNameAlpha(0f);
		if (rebirth_hp <= 0)
		{
			rebirth_hp = chara_param.max_hp_;
		}
		chara_param.hp_ = rebirth_hp;
		HPGauge.SetHP(chara_param.hp_);
		HPGauge.DisplayHPgauge(true);
	}

	public void ColliderEnable(bool active)
	{
		foreach (BoxCollider col in body_box_collider)
		{
			col.enabled = active;
		}
	}

	private IEnumerator SetEnableRebirthCharacter()
	{
		// Brings back the model object that the player death sequence hid, after a fixed delay.
		yield return new WaitForSeconds(1.81f);
		resources_manager_.gameObject.SetActive(true);
	}

	/// <summary>
	/// With calculation_flag set, nothing happens unless the damage controller has flagged this
	/// character as dead. Otherwise HP at or below zero kills it, and any other HP just resets its
	/// facing.
	/// </summary>
	public void CheckDead(bool calculation_flag)
	{
		if (calculation_flag && !manager_.battle_main.battle_system_control.damage_controller_.GetDeadFlag(this))
		{
			return;
		}
		if (CharaParam.hp_ <= 0)
		{
			Dead();
		}
		else
		{
			SetAngleReset();
		}
	}

	public void SetEnemyDead()
	{
		manager_.DeadEnemy(this);
		GameSystem.instance.sound_ctrl.PlaySE(GetEnemyDeadSound(chara_param.kind_), false);
		string dead_motion = "Dead";
		// A normal enemy may drop a strength stone, with its sound, before the standard death
		// sequence in DeadWait.
		if (chara_param.kind_ == CharacterKind.kEnemy)
		{
			if (chara_param.drop_strength_stone >= 1)
			{
				drop_model_control.SetDropStone(dead_body_game_object.gameObject.transform);
			}
			if (chara_param.drop_strength_stone >= 1)
			{
				GameSystem.instance.sound_ctrl.PlaySE("se_bt_0022", false);
			}
			StartCoroutine(DeadWait());
		}
		else if (chara_param.kind_ == CharacterKind.kPvpEnemy)
		{
			float delay_time = 0.5f;
			manager_.maya_camera.WaitStart(delay_time + 2f);
			StartCoroutine(DeadEffectPvPPlay(delay_time));
		}
		else
		{
			// Bosses whose kind group is not 3 use the Dead_Boss motion and camera. The full boss
			// sequence with drops runs only when at most one boss is left in boss_enemy_list.
			if (CharaParam.GetKindGroup() != 3)
			{
				dead_motion = "Dead_Boss";
			}
			if (manager_.boss_enemy_list.Count <= 1)
			{
				if (CharaParam.GetKindGroup() != 3)
				{
					PlayCamera(dead_motion);
					manager_.maya_camera.WaitStart(0.1f);
				}
				if (chara_param.drop_strength_stone >= 1)
				{
					drop_model_control.SetDropStone(dead_body_game_object.gameObject.transform);
				}
				StartCoroutine(BossDead());
			}
		}
		modelMotion.AnimatorPlay(dead_motion, true);
	}

	/// <summary>
	/// Counts down in scaled frame time, spawns the player death effect at the character, then
	/// hides the model object 0.2 seconds later. Each loop runs while the time is still zero or
	/// more, so it waits at least one extra frame.
	/// </summary>
	private IEnumerator DeadEffectPlay(float wait_time)
	{
		float waitTime = wait_time;
		while (waitTime >= 0f)
		{
			waitTime -= Time.deltaTime;
			yield return null;
		}
		Transform eff_obj = manager_.battle_effect.SpawnEffect(manager_.battle_effect.effects_.playerDead, true);
		eff_obj.position = ctrlTransform.position;
		manager_.battle_effect.DespawnEffect(eff_obj, 1.2f);
		waitTime = 0.2f;
		while (waitTime >= 0f)
		{
			waitTime -= Time.deltaTime;
			yield return null;
		}
		resources_manager_.gameObject.SetActive(false);
	}

	private IEnumerator DeadEffectPvPPlay(float wait_time)
	{
		float waitTime = wait_time;
		while (waitTime >= 0f)
		{
			waitTime -= Time.deltaTime;
			yield return null;
		}
		// After the frame countdown, this waits the configured start delay, plays the enemy death
		// effect, and swaps in the dead body once the object destroy delay has passed.
		yield return new WaitForSeconds(manager_.battle_effect.effects_.enemyEffectStartDelayTime);
		Transform eff_obj = manager_.battle_effect.SpawnEffect(manager_.battle_effect.effects_.enemyDead, true);
		eff_obj.position = ctrlTransform.position;
		manager_.battle_effect.DespawnEffect(eff_obj, manager_.battle_effect.effects_.enemyEffectDestroyDelayTime);
		yield return new WaitForSeconds(manager_.battle_effect.effects_.enemyObjectDestroyDelayTime);
		SetDeadBodyActive(true);
	}

	private IEnumerator BossDead()
	{
		MayaCamera maya_camera_ = manager_.maya_camera;
		// The camera hold covers the effect start delay plus 0.05 seconds, and is then extended by
		// the camera animation time.
		maya_camera_.WaitStart(manager_.battle_effect.effects_.bossEffectStartDelayTime + 0.05f);
		yield return new WaitForSeconds(manager_.battle_effect.effects_.bossEffectStartDelayTime);
		maya_camera_.WaitStart(maya_camera_.GetCameraAnimTime(true));
		Transform eff_obj = manager_.battle_effect.SpawnEffect(manager_.battle_effect.effects_.bossDead, true);
		eff_obj.parent = ctrlTransform;
		eff_obj.localPosition = Vector3.back * 0.5f;
		manager_.battle_effect.SetEffectParent(eff_obj);
		manager_.battle_effect.DespawnEffect(eff_obj, manager_.battle_effect.effects_.bossEffectDestroyDelayTime);
		yield return new WaitForSeconds(manager_.battle_effect.effects_.bossObjectDestroyDelayTime * 0.8f);
		// Time.timeScale is set back to 1 before the dead body is swapped in.
		Time.timeScale = 1f;
		yield return new WaitForSeconds(manager_.battle_effect.effects_.enemyObjectDestroyDelayTime * 0.2f);
		SetDeadBodyActive(true);
		// A drop box appears only when the first drop entry's first item ID is not zero. A reality
		// of 1 or more picks the other sound and is passed on to the box effects.
		if (chara_param.drop_item.Count >= 1 && chara_param.drop_item[0].item_id[0] != 0)
		{
			string play_sound = "se_bt_0023";
			if (chara_param.drop_item[0].reality[0] >= 1)
			{
				play_sound = "se_bt_0025";
			}
			GameSystem.instance.sound_ctrl.PlaySE(play_sound, false);
			drop_model_control.SetDropItemBox(dead_body_game_object.gameObject.transform, chara_param.drop_item[0].reality[0]);
			drop_model_control.SetBoxGroundEffect(dead_body_game_object.gameObject.transform, chara_param.drop_item[0].reality[0]);
			drop_model_control.SetRareBoxEffect(dead_body_game_object.gameObject.transform, chara_param.drop_item[0].reality[0], camera_chaser_control_.effect_parent);
		}
	}

	private IEnumerator DeadWait()
	{
		// The camera is held longer when the enemy has drops, using the separate drop delay.
		if (chara_param.drop_item.Count >= 1)
		{
			manager_.maya_camera.WaitStart(manager_.battle_effect.effects_.enemyDestroyCameraDropDelayTime);
		}
		else
		{
			manager_.maya_camera.WaitStart(manager_.battle_effect.effects_.enemyDestroyCameraDelayTime);
		}
		yield return new WaitForSeconds(manager_.battle_effect.effects_.enemyEffectStartDelayTime);
		Transform eff_obj = manager_.battle_effect.SpawnEffect(manager_.battle_effect.effects_.enemyDead, true);
		eff_obj.parent = ctrlTransform;
		eff_obj.localPosition = Vector3.back * 0.5f;
		// Enemies with an enemy_size of 2 or more get a death effect scaled by 1.5.
		if ((int)CharaParam.enemy_size >= 2)
		{
			eff_obj.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		}
		else
		{
			eff_obj.localScale = new Vector3(1f, 1f, 1f);
		}
		manager_.battle_effect.SetEffectParent(eff_obj);
		manager_.battle_effect.DespawnEffect(eff_obj, manager_.battle_effect.effects_.enemyEffectDestroyDelayTime);
		yield return new WaitForSeconds(manager_.battle_effect.effects_.enemyObjectDestroyDelayTime);
		SetDeadBodyActive(true);
		yield return new WaitForSeconds(0.5f);
		if (chara_param.drop_item.Count >= 1 && chara_param.drop_item[0].item_id[0] != 0)
		{
			string play_sound = "se_bt_0023";
			if (chara_param.drop_item[0].reality[0] >= 1)
			{
				play_sound = "se_bt_0025";
			}
			GameSystem.instance.sound_ctrl.PlaySE(play_sound, false);
			drop_model_control.SetDropItemBox(dead_body_game_object.gameObject.transform, chara_param.drop_item[0].reality[0]);
			drop_model_control.SetBoxGroundEffect(dead_body_game_object.gameObject.transform, chara_param.drop_item[0].reality[0]);
			drop_model_control.SetRareBoxEffect(dead_body_game_object.gameObject.transform, chara_param.drop_item[0].reality[0], camera_chaser_control_.effect_parent);
		}
	}

	/// <summary>
	/// Creates speed_ctrl_ here, which SPEED and the CharaParam setter depend on, so neither may be
	/// used before Awake.
	/// </summary>
	private void Awake()
	{
		ctrlTransform = base.transform;
		speed_ctrl_ = new TimeLineController.CharacterSpeedControl();
		speed_ctrl_.instance_ = this;
	}

	/// <summary>
	/// Stores the manager that most other methods use. Player-side colliders go on the Character
	/// layer and the rest on the Enemy layer. Each call adds another AttackStateControl component.
	/// </summary>
	public void Init(BattleStateManager manager)
	{
		manager_ = manager;
		if (KIND <= CharacterKind.kFriend)
		{
			foreach (CharacterControlCollider col2 in colliders)
			{
				col2.gameObject.layer = LayerMask.NameToLayer("Character");
			}
		}
		else
		{
			foreach (CharacterControlCollider col in colliders)
			{
				col.gameObject.layer = LayerMask.NameToLayer("Enemy");
			}
		}
		camera_chaser_control_.SetTargetTansform(manager_.battle_main.maya_camera.mayacamera.transform);
		attack_state_ = base.gameObject.AddComponent<AttackStateControl>();
		attack_state_.Initialize(this);
	}

	/// <summary>
	/// Needs Init and BattleMotion to be done. It instantiates the gauge, which follows the model,
	/// creates the HP anchor under the shadow object, and moves the effect camera chaser there too.
	/// A character that is already dead starts with its gauge hidden.
	/// </summary>
	public void InstantHPGauge(BattleUIBase PrefHPGauge)
	{
		BattleUIControl bui = manager_.battle_main.ui_control;
		BattleUIBase b = bui.BattleUIInstantiate(PrefHPGauge.transform, bui.GetAnchor(Anchor.Centor));
		HPGauge = (HPGaugeControl)(object)b;
		HPGauge.Target = BattleMotion.modelTransform;
		b.name = "HP - " + base.name;
		tf_HpGauge_ = new GameObject().transform;
		tf_HpGauge_.name = "HPanchor";
		tf_HpGauge_.parent = resources_manager_.ShadowCtrl.transform;
		camera_chaser_effect_.transform.parent = resources_manager_.ShadowCtrl.transform;
		// The height parameter is divided by 100, so a height_ of 150 puts the anchor 1.5 units
		// up.
		CharacterHeight = CharaParam.height_ / 100f;
		HPGauge.Init(this);
		if (chara_param.dead)
		{
			HPGauge.DisplayHPgauge(false);
		}
	}

	/// <summary>
	/// Stored as the local y of the HP anchor, so it can only be used after InstantHPGauge has
	/// created tf_HpGauge_.
	/// </summary>
	public float CharacterHeight
	{
		get
		{
			return tf_HpGauge_.localPosition.y;
		}
		set
		{
			tf_HpGauge_.localPosition = new Vector3(0f, value, 0f);
		}
	}

	/// <summary>
	/// Enemy-side kinds, from kEnemy up, subtract 180 degrees so they aim from the opposite facing.
	/// </summary>
	public float GetAim(Vector3 p1, Vector3 p2)
	{
		float ret = GetAimAngle(p1, p2);
		if (chara_param.kind_ >= CharacterKind.kEnemy)
		{
			ret -= 180f;
		}
		return ret;
	}

	/// <summary>
	/// Returns the ground-plane heading from p1 to p2 in degrees, measured from the +x axis toward
	/// +z. A point straight along +z gives 90, and one along -x gives 180.
	/// </summary>
	public float GetAimAngle(Vector3 p1, Vector3 p2)
	{
		float x_diff = p2.x - p1.x;
		float z_diff = p2.z - p1.z;
		float rad = Mathf.Atan2(z_diff, x_diff);
		return rad * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Collects the renderers once; renderers added under the model later are not picked up.
	/// </summary>
	private void GetRenderer()
	{
		if (renderer_list_get)
		{
			return;
		}
		renderer_list_get = true;
		foreach (Renderer renderer in model_root_.gameObject.GetComponentsInChildren<Renderer>())
		{
			renderer_list.Add(renderer);
		}
	}

	/// <summary>
	/// Shows either the live or the dead body, and enables the colliders only while the live body
	/// is shown.
	/// </summary>
	public void SetDeadBodyActive(bool flag)
	{
		live_body_game_object.SetActive(!flag);
		dead_body_game_object.SetActive(flag);
		ColliderEnable(!flag);
	}

	public bool CheckCondition(ConditionKind condition_number)
	{
		for (int buffCount = 0; buffCount < condition_list_.Count; buffCount++)
		{
			if (condition_list_[buffCount].Condition_Mark == condition_number)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the Employer of the first provocation entry, or null when the character is not
	/// provoked.
	/// </summary>
	public CharacterControl CheckProvocationCharacter()
	{
		for (int buffCount = 0; buffCount < condition_list_.Count; buffCount++)
		{
			BattleParam.BuffParameter item = condition_list_[buffCount];
			if (item.Condition_Mark == ConditionKind.kPROVOCATION)
			{
				return condition_list_[buffCount].Employer;
			}
		}
		return null;
	}

	/// <summary>
	/// A command of -1 gives null, 0 gives the normal attack, and any higher number n gives the
	/// skill at index n-1, so 2 gives the second skill.
	/// </summary>
	public MotionParam GetMotionParam(int command_kind)
	{
		MotionParam data = null;
		switch (command_kind)
		{
		case -1:
			break;
		case 0:
			data = AttackParam;
			break;
		default:
			data = SkillParamList[command_kind - 1];
			break;
		}
		return data;
	}

	/// <summary>
	/// Loads the ring prefab from Resources, spawns it from the Character pool and attaches it to
	/// the model's Hip bone. PvPLingDelete returns it to the same pool.
	/// </summary>
	public void PvPLingInit()
	{
		string resource_path = "Prefabs/Battle/ef_arena_ring_00";
		GameObject LingObj = Resources.Load(resource_path) as GameObject;
		ling_obj = GameSystem.instance.pool_system.Spawn("Character", LingObj.transform, Vector3.zero, Quaternion.identity, null).gameObject;
		ling_obj.transform.SetParent(Utility.GetChildTrans(modelMotion.modelTransform, "Hip"), false);
		ling_obj.transform.localPosition = Vector3.zero;
	}

	public void PvPLingDelete()
	{
		if (ling_obj != null)
		{
			GameSystem.instance.pool_system.Despawn("Character", ling_obj.transform, 0f);
			ling_obj = null;
		}
	}

	/// <summary>
	/// The characters a passive (cheer) skill's effects are shown on: the chain members that the
	/// skill's start range collected, then this character, as the cheer applies its conditions.
	/// </summary>
	public List<CharacterControl> PassiveActionSkillControl(TARGET_SIDE start_range)
	{
		// With a start range of NONE the chain members are skipped and only this character is
		// returned.
		List<CharacterControl> list = new List<CharacterControl>();
		if (start_range != TARGET_SIDE.NONE)
		{
			list.AddRange(manager_.chain_action_list_);
		}
		list.Add(this);
		return list;
	}

	/// <summary>
	/// Kind thresholds for the target markers: from KIND_ENEMY up a character is an enemy; up to
	/// KIND_DUMMY it is on the player's side and gets no attribute arrow.
	/// </summary>
	public static class NameTag
	{
		public const CharacterKind KIND_DUMMY = CharacterKind.kFriend;
		public const CharacterKind KIND_ENEMY = CharacterKind.kEnemy;
	}

	/// <summary>
	/// Kinds not listed here map to kNone.
	/// </summary>
	public CharacterSimpleKind SimpleKind()
	{
		switch (KIND)
		{
		case CharacterKind.kPlayer:
		case CharacterKind.kFriend:
			return CharacterSimpleKind.kPlayer;
		case CharacterKind.kEnemy:
		case CharacterKind.kBoss:
		case CharacterKind.kPvpEnemy:
			return CharacterSimpleKind.kEnemy;
		default:
			return CharacterSimpleKind.kNone;
		}
	}
}
