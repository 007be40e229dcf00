/*
 * Drives one character's attack presentation as a state machine whose nested states run coroutines
 * on the shared context. Attack waits for the character's previous motion, then aims and frames
 * the event camera, plays the motion, voice, skill name and damage effect, and waits out the
 * motion or skill camera before calling the stored end callback. CounterAttack starts at the
 * aiming step. PassiveAttack plays a passive-skill scene for this character and the chain list,
 * then hands off to an extra attack or applies cheer conditions. Initialize must run first, since
 * every state reads the cached manager, camera and character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Every nested state reads and writes these fields through the context argument. motionParam_ and
/// endAction_ hold one attack at a time, so a new Attack or CounterAttack call overwrites the
/// pending ones.
/// </summary>
public class AttackStateControl : StateContextBase<AttackStateControl, AttackStateControl.CharacterIdleState>
{ 
    private BattleStateManager manager_;
    private MayaCamera maya_camera;
    private CharacterControl charaCtrl;
    /// <summary>
    /// Filled from the character's PassiveAction when a passive scene starts, then read by the
    /// scene setup, the add-attack state and the cheer state.
    /// </summary>
    private PassiveActionSkillMotionParam passive_motion_param_;
    private List<string> idnex_list_ = new List<string>()
    {
        "_L", "_R", "_L2", "_R2"
    };
    /// <summary>
    /// Builds the passive animator state name from this character's weapon kind and a slot index.
    /// For a TwoHandGun user in slot 1 the result is Passive_Skill_twohandgun_R. index must be 0 to
    /// 3, because the suffix list has four entries and a larger value throws from the list indexer.
    /// </summary>
    public string GetStateName( int index )
    {
        return "Passive_Skill_" + charaCtrl.CharaParam.weapon_kind.ToString().ToLower() + idnex_list_[index];
    }
    /// <summary>
    /// Caches the manager and its camera from the given character. Every state dereferences these,
    /// so this has to run before Attack, CounterAttack or PassiveAttack.
    /// </summary>
    public void Initialize( CharacterControl ctrl )
    {
        charaCtrl = ctrl;
        manager_ = ctrl.GetManager;
        maya_camera = manager_.maya_camera;
    }

    /// <summary>
    /// Starts true so an unused controller reads as finished. Each entry point clears it, and only
    /// the end of WaitAttackEndState sets it back.
    /// </summary>
    private bool is_end = true;
    public bool is_End { get { return is_end; } }

    private MotionParam motionParam_;
    private Action endAction_;

    /// <summary>
    /// The motion and callback are stored before the state change because the states read them from
    /// the context. WaitPreviousActionState then holds until this character's current motion has
    /// finished.
    /// </summary>
    public void Attack(MotionParam motionParam, Action endAction)
    {
        is_end = false;
        motionParam_ = motionParam;
        endAction_ = endAction;
        SetState<WaitPreviousActionState>();
    }
    /// <summary>
    /// Uses the character's own AttackParam and skips the wait for a previous motion, entering
    /// straight at the aiming step.
    /// </summary>
    public void CounterAttack(Action endAction)
    {
        is_end = false;
        motionParam_ = charaCtrl.AttackParam;
        endAction_ = endAction;
        SetState<AttackAimState>();
    }

    private Action passive_endAction_;
    /// <summary>
    /// Chooses the passive scene by action type: Add_attack hands a follow-up attack to the first
    /// chain member, and any other type plays the cheer scene.
    /// </summary>
    public void PassiveAttack( Action endAction )
    {
        is_end = false;
        passive_endAction_ = endAction;
        if(charaCtrl.PassiveAction.ActionType == PassiveActionType.Add_attack) {
            SetState<PassiveActionStateAddAttack>();
        }
        else {
            SetState<PassiveActionStateCheer>();
        }
    }

    /// <summary>
    /// Subscribed to the camera's change event at the end of WaitAttackEndState, so the character's
    /// pose and aim are restored when the camera next changes.
    /// </summary>
    private void AngleReset()
    {
        charaCtrl.BattleMotion.AngleReset();
    }

    public class AttackAimState : StateBase<AttackStateControl>
    {
        /// <summary>
        /// Turns attacker and targets toward each other, moves the attacker's model toward the
        /// target and switches on the event camera for everyone involved. This is skipped when
        /// battle motions are skipped or the skill is Efficacy, and the state then moves on to
        /// AttackPlayState in every case.
        /// </summary>
        public override void OnEnter(AttackStateControl context)
        {
            context.maya_camera.Reset();


            if ( GameSystem.instance.data_system.user_param.skip_battle_motion == false )
            {
                if ( context.motionParam_.skillKind != SkillKind.Efficacy )
                {
                    //会話モード
                    List<CharacterControl> charCtrls = new List<CharacterControl>();
                    // The attacker is always the first entry in the list handed to EventCamera.
                    charCtrls.Add( context.charaCtrl );

                    switch ( context.motionParam_.attackTarget )
                    {
                        // Single-target skills: attacker and target face each other, and both are
                        // framed.
                        case MotionTarget.Myself:
                        case MotionTarget.Target:
                        {
                            context.charaCtrl.AimTarget( context.charaCtrl.targetCtrl.ctrlTransform );
                            context.charaCtrl.targetCtrl.AimTarget( context.charaCtrl.ctrlTransform );
                            charCtrls.Add( context.charaCtrl.targetCtrl );
                            break;
                        }
                        case MotionTarget.SecondaryEffect:
                        {
                            context.charaCtrl.AimTarget( context.charaCtrl.targetCtrl.ctrlTransform );
                            context.charaCtrl.targetCtrl.AimTarget( context.charaCtrl.ctrlTransform );
                            // Kinds up to and including kEnemy frame only the target; any higher
                            // kind frames the whole player_list instead.
                            if ( context.charaCtrl.KIND <= CharacterKind.kEnemy )
                            {
                                charCtrls.Add( context.charaCtrl.targetCtrl );
                            }
                            else
                            {
                                charCtrls.AddRange( context.charaCtrl.GetManager.player_list );
                            }
                            break;
                        }
                        default:
                        {
                            // Area skills: the attacker keeps no aim target, while every member of
                            // the selected force turns to face it. GetForceList is queried twice,
                            // once for framing and once for turning.
                            context.charaCtrl.AimTarget( null );
                            charCtrls.AddRange( context.charaCtrl.GetManager.GetForceList( context.charaCtrl, context.motionParam_.attackTarget ) );
                            foreach ( CharacterControl charaCtrl in context.charaCtrl.GetManager.GetForceList( context.charaCtrl, context.motionParam_.attackTarget ) )
                            {
                                charaCtrl.AimTarget( context.charaCtrl.ctrlTransform );
                            }
                            break;
                        }
                    }

                    //カメラ設定
                    float distance = Vector3.Distance( context.charaCtrl.ctrlTransform.position, context.charaCtrl.targetCtrl.ctrlTransform.position ) /
                                     context.charaCtrl.ctrlTransform.localScale.x;
                    // distance is the world gap divided by the attacker's x scale, giving
                    // model-local units. The model root is pushed forward so it stops
                    // motionParam_.Distance short of the target. Example: a 10-unit gap at scale 2
                    // gives 5, and Distance 1.5 puts the root at z 3.5. targetCtrl is read here
                    // even for area skills, so a target must be set.
                    context.charaCtrl.model_root_.localPosition = new Vector3( 0, 0, distance - context.motionParam_.Distance );
                    context.charaCtrl.GetManager.EventCamera( true, charCtrls );
                }
            }

            // Reached with or without skipped motions, so the skill name and damage effect in the
            // next state still run.
            context.SetState<AttackPlayState>();
        }
    }
    public class AttackPlayState : StateBase<AttackStateControl>
    {
        public override void OnEnter( AttackStateControl context )
        {
            context.StartCoroutine( stateCoroutine( context ) );
        }

        private IEnumerator stateCoroutine( AttackStateControl context )
        {
            // Marks the character as animating before anything else. WaitPreviousActionState and
            // the passive states poll this flag, and WaitAttackEndState clears it.
            context.charaCtrl.BattleMotion.PlayigAnimation = true;

            if ( GameSystem.instance.data_system.user_param.skip_battle_motion == false )
            {
                context.charaCtrl.BattleMotion.PlayMotionParam( context.motionParam_ );
                // The voice check uses the manager's current actor, not this character. That
                // actor's model ID is passed twice, zero-padded to four digits, so ID 12 becomes
                // 0012.
                if ( context.manager_.action_chara_.CheckHumanModel )
                {
                    List<string> character_id_list = new List<string>();
                    character_id_list.Add( context.manager_.action_chara_.CharacterModelID.ToString( "D4" ) );
                    character_id_list.Add( context.manager_.action_chara_.CharacterModelID.ToString( "D4" ) );  //人の場合だけここの処理を通る可能性があるから敵用の処理は無視
                    GameSystem.instance.data_system.battle_data_system.voice_manager.Play( context.motionParam_.VoiceDatas, character_id_list );

                }
            }

            {
                if ( context.charaCtrl.CheckHumanModel )
                {
                    // Human attackers hide the skill name while the player's kizuna gauge is in
                    // fever; other models always show it.
                    if ( context.charaCtrl.GetManager.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag( KizunaGaugeTarget.kPLAYER ) == false )
                    {
                        context.manager_.skillNameManager.Open( context.motionParam_.SkillName );
                    }
                }
                else
                {
                    context.manager_.skillNameManager.Open( context.motionParam_.SkillName );
                }
            }


            // The damage effect plays even when motions are skipped. One frame then passes before
            // the wait state takes over.
            context.charaCtrl.BattleMotion.PlayDamageEffect( context.motionParam_ );
            yield return null;
            context.SetState<WaitAttackEndState>();
        }
    }


    /// <summary>
    /// 待機
    /// </summary>
    public class CharacterIdleState : StateBase<AttackStateControl>
    {

    }


    public class WaitAttackEndState : StateBase<AttackStateControl>
    {
        public override void OnEnter( AttackStateControl context )
        {
            context.StartCoroutine( stateCoroutine( context ) );
        }
        private IEnumerator stateCoroutine( AttackStateControl context )
        {
            // KizunaAttack waits a fixed 1.8 seconds; every other skill waits the length reported
            // for the current motion.
            if ( context.motionParam_.skillKind == SkillKind.KizunaAttack )
            {
                yield return new WaitForSeconds( 1.8f );
            }
            else
            {
                yield return new WaitForSeconds( context.charaCtrl.BattleMotion.GetMotionTime() );
            }

            // Normal attacks by human models back-step out, except for two-hand-gun users or when
            // motions are skipped. In every case 0.5 seconds pass before the character is freed.
            if ( context.motionParam_.skillKind == SkillKind.Normal && context.charaCtrl.CheckHumanModel )
            {
                if ( context.charaCtrl.CharaParam.weapon_kind != Weapon.TwoHandGun && GameSystem.instance.data_system.user_param.skip_battle_motion == false )
                {
                    context.charaCtrl.BattleMotion.PlayBackStep();
                }

                yield return new WaitForSeconds( 0.5f );

                context.charaCtrl.BattleMotion.PlayigAnimation = false;
            }
            else if ( context.motionParam_.skillKind == SkillKind.Efficacy )
            {
                // Efficacy skills replay a skill camera placed by attacker side and target type.
                // The name from GetChangeCameraName is replaced only for MotionTarget.All.
                bool attacker_enemy = false;

                string target_camera_name = context.charaCtrl.GetManager.battle_main.battle_system_control.skill_camera_controller.GetChangeCameraName( context.charaCtrl.KIND, context.motionParam_.attack_data.attackTarget, context.manager_.model_root.enemy_size );

                // Kinds ordered below kEnemy count as the player's side; kEnemy and anything above
                // is treated as an enemy attacker for camera placement.
                if ( context.charaCtrl.KIND < CharacterKind.kEnemy )
                {
                    attacker_enemy = false;
                }
                else
                {
                    attacker_enemy = true;
                }

                if ( attacker_enemy )
                {
                    // 特殊処理
                    if ( context.charaCtrl.KIND == CharacterKind.kPvpEnemy )
                    {
                        // 敵側から対戦相手へ対しての処理
                        Vector3 position = Vector3.zero;
                        // PvP enemy branch. attacker_enemy is true here, so every ternary takes
                        // its first operand: outgoing target types centre on enemy_center_position
                        // and CurrentSide on player_center_position. Target types not listed keep
                        // position and angle at zero.
                        Vector3 angle = Vector3.zero;

                        switch ( context.motionParam_.attack_data.attackTarget )
                        {
                            case MotionTarget.DifferentRandom:
                            case MotionTarget.SecondaryEffect:
                            case MotionTarget.DifferentSide:
                            {
                                position = attacker_enemy ? context.manager_.enemy_center_position : context.manager_.player_center_position;
                                angle = context.manager_.model_root.GetModelAnchors( !attacker_enemy ).eulerAngles;
                                break;
                            }
                            case MotionTarget.CurrentSide:
                            {
                                position = attacker_enemy ? context.manager_.player_center_position : context.manager_.enemy_center_position;
                                angle = context.manager_.model_root.GetModelAnchors( attacker_enemy ).eulerAngles;
                                break;
                            }
                            case MotionTarget.Target:
                            {
                                Vector3 targetPos = context.manager_.action_chara_.targetCtrl.ctrlTransform.position;
                                // The position is rebuilt component by component from the acting
                                // character's target, so it equals that target's world position.
                                position = new Vector3( targetPos.x, context.manager_.action_chara_.targetCtrl.ctrlTransform.position.y, context.manager_.action_chara_.targetCtrl.ctrlTransform.position.z );
                                angle = context.manager_.model_root.GetModelAnchors( !attacker_enemy ).eulerAngles;
                                break;
                            }
                            case MotionTarget.Myself:
                            case MotionTarget.CurrentTarget:
                            {
                                Vector3 targetPos = context.manager_.action_chara_.targetCtrl.ctrlTransform.position;
                                position = new Vector3( targetPos.x, context.manager_.action_chara_.targetCtrl.ctrlTransform.position.y, context.manager_.action_chara_.targetCtrl.ctrlTransform.position.z );
                                angle = context.manager_.model_root.GetModelAnchors( !attacker_enemy ).eulerAngles;
                                // Myself and CurrentTarget use the same spot as Target but turn
                                // the camera 180 degrees about y, so an anchor yaw of 30 becomes
                                // 210.
                                angle.y = angle.y + 180f;
                                break;
                            }
                            case MotionTarget.All:
                            {
                                // Whole-field skills switch to the controller's own animation
                                // name, centre on the player side and use the negated angles of
                                // the first model root.
                                target_camera_name = context.manager_.battle_main.battle_system_control.skill_camera_controller.GetCameraAnimationName();
                                position = context.manager_.player_center_position;
                                angle = -context.manager_.model_root.model_roots[ 0 ].eulerAngles;
                                break;
                            }
                        }

                        if ( GameSystem.instance.data_system.user_param.skip_battle_motion == false )
                        {
                            context.maya_camera.SetPositionRotate( position, angle );
                            context.maya_camera.PlayAnim( target_camera_name );

                            // One frame passes after the animation starts, and then its reported
                            // length is waited out.
                            yield return null;
                            yield return new WaitForSeconds( context.maya_camera.GetCameraAnimTime() );
                        }
                        else
                        {
                            // Skipped motions still pause for about 2.5 seconds. The loop runs
                            // until the counter drops below zero, so the wait can overshoot by up
                            // to one frame, about 151 frames at 60 fps.
                            float waitTime = 2.5f;
                            while ( waitTime >= 0 )
                            {
                                waitTime -= Time.deltaTime;
                                yield return null;
                            }
                        }
                    }
                    else if ( context.charaCtrl.KIND == CharacterKind.kEnemy ||
                              context.charaCtrl.KIND == CharacterKind.kBoss )
                    {
                        // 敵側から対戦相手へ対しての処理
                        Vector3 position = Vector3.zero;
                        // Ordinary enemies and bosses use fixed centres: outgoing targets frame
                        // the player side and CurrentSide frames the enemy side. There are no
                        // cases for Target, Myself or CurrentTarget, and a Myself skill plays no
                        // camera and no wait at all.
                        Vector3 angle = Vector3.zero;

                        switch ( context.motionParam_.attack_data.attackTarget )
                        {
                            case MotionTarget.DifferentRandom:
                            case MotionTarget.SecondaryEffect:
                            case MotionTarget.DifferentSide:
                            {
                                position = context.manager_.player_center_position;
                                angle = context.manager_.model_root.GetModelAnchors( !attacker_enemy ).eulerAngles;
                                break;
                            }
                            case MotionTarget.CurrentSide:
                            {
                                position = context.manager_.enemy_center_position;
                                angle = context.manager_.model_root.GetModelAnchors( attacker_enemy ).eulerAngles;
                                break;
                            }
                            case MotionTarget.All:
                            {
                                target_camera_name = context.manager_.battle_main.battle_system_control.skill_camera_controller.GetCameraAnimationName();
                                position = context.manager_.player_center_position;
                                angle = -context.manager_.model_root.model_roots[ 0 ].eulerAngles;
                                break;
                            }
                        }
                        if ( context.motionParam_.attack_data.attackTarget != MotionTarget.Myself )
                        {
                            if ( GameSystem.instance.data_system.user_param.skip_battle_motion == false && context.motionParam_.attack_data.attackTarget != MotionTarget.Myself  )
                            {
                                context.maya_camera.SetPositionRotate( position, angle );
                                context.maya_camera.PlayAnim( target_camera_name );

                                yield return null;
                                yield return new WaitForSeconds( context.maya_camera.GetCameraAnimTime() );
                            }
                            else
                            {
                                float waitTime = 2.5f;
                                while ( waitTime >= 0 )
                                {
                                    waitTime -= Time.deltaTime;
                                    yield return null;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any other kind at or above kEnemy gets no camera; motionParam_ is only
                        // cleared.
                        context.motionParam_ = null;
                    }
                }
                else
                {
                    // Player-side attacker: attacker_enemy is false, so outgoing targets frame
                    // enemy_center_position with GetModelAnchors(true), and CurrentSide frames
                    // player_center_position with GetModelAnchors(false).
                    Vector3 position = Vector3.zero;
                    Vector3 angle = Vector3.zero;

                    switch ( context.motionParam_.attack_data.attackTarget )
                    {
                        case MotionTarget.DifferentRandom:
                        case MotionTarget.SecondaryEffect:
                        case MotionTarget.DifferentSide:
                        {
                            position = attacker_enemy ? context.manager_.player_center_position : context.manager_.enemy_center_position;
                            angle = context.manager_.model_root.GetModelAnchors( !attacker_enemy ).eulerAngles;
                            break;
                        }
                        case MotionTarget.CurrentSide:
                        {
                            position = attacker_enemy ? context.manager_.enemy_center_position : context.manager_.player_center_position;
                            angle = context.manager_.model_root.GetModelAnchors( attacker_enemy ).eulerAngles;
                            break;
                        }
                        case MotionTarget.Target:
                        {
                            Vector3 targetPos = context.manager_.action_chara_.targetCtrl.ctrlTransform.position;
                            position = new Vector3( targetPos.x, context.manager_.action_chara_.targetCtrl.ctrlTransform.position.y, context.manager_.action_chara_.targetCtrl.ctrlTransform.position.z );
                            angle = context.manager_.model_root.GetModelAnchors( !attacker_enemy ).eulerAngles;
                            break;
                        }
                        case MotionTarget.Myself:
                        case MotionTarget.CurrentTarget:
                        {
                            Vector3 targetPos = context.manager_.action_chara_.targetCtrl.ctrlTransform.position;
                            position = new Vector3( targetPos.x, context.manager_.action_chara_.targetCtrl.ctrlTransform.position.y, context.manager_.action_chara_.targetCtrl.ctrlTransform.position.z );
                            angle = context.manager_.model_root.GetModelAnchors( !attacker_enemy ).eulerAngles;
                            angle.y = angle.y + 180f;
                            break;
                        }
                        case MotionTarget.All:
                        {
                            target_camera_name = context.manager_.battle_main.battle_system_control.skill_camera_controller.GetCameraAnimationName();
                            position = context.manager_.player_center_position;
                            angle = -context.manager_.model_root.model_roots[ 0 ].eulerAngles;
                            break;
                        }
                    }

                    if ( GameSystem.instance.data_system.user_param.skip_battle_motion == false )
                    {
                        context.maya_camera.SetPositionRotate( position, angle );

                        context.maya_camera.PlayAnim( target_camera_name );

                        yield return null;
                        yield return new WaitForSeconds( context.maya_camera.GetCameraAnimTime() );
                    }
                    else
                    {
                        float waitTime = 2.5f;
                        while ( waitTime >= 0 )
                        {
                            waitTime -= Time.deltaTime;
                            yield return null;
                        }
                    }
                }

                // Frees the character for the next queued attack or passive scene once the skill
                // camera has finished.
                context.charaCtrl.BattleMotion.PlayigAnimation = false;
            }
            else
            {
                // Every other case, including Normal attacks by non-human models and KizunaAttack,
                // ends here with no extra wait.
                context.motionParam_ = null;
                context.charaCtrl.BattleMotion.PlayigAnimation = false;
            }

            // Up to one more second is added while a buff name is on screen.
            float extend_time = GetBuffNameDisplayTime( context );
            yield return new WaitForSeconds( extend_time );
            
            // The reset is hooked to the camera's next change instead of running now, so the
            // character keeps its pose until then. endAction_ runs before is_end is set, so the
            // callback still sees is_End as false.
            context.maya_camera.OnChanege += context.AngleReset;
            context.endAction_();
            context.is_end = true;
        }

        /// <summary>
        /// バフ名テキスト表示時間分待機する
        /// </summary>
        private float GetBuffNameDisplayTime( AttackStateControl context )
        {
            // Returns 1 only when the buff name sprite manager exists and its text flag is set;
            // otherwise it returns 0 and adds no delay.
            if ( context.manager_.battle_main.ui_control.buff_name_sprite_manager == null )
                return 0;

            if ( !context.manager_.battle_main.ui_control.buff_name_sprite_manager.buffname_text_flag )
                return 0;

            const float extend_time = 1.0f;
            return extend_time;
        }
    }


	public class WaitPreviousActionState : StateBase<AttackStateControl>
	{
		public override void OnEnter(AttackStateControl context)
		{
			context.StartCoroutine( stateCoroutine( context ) );
		}

		/// <summary>
		/// Polls once per frame until this character's motion is marked finished, which keeps
		/// back-to-back Attack calls on the same character from overlapping.
		/// </summary>
		private IEnumerator stateCoroutine( AttackStateControl context )
		{
			while ( context.charaCtrl.BattleMotion.PlayigAnimation )
			{
				yield return null;
			}
			context.SetState<AttackAimState>();
		}
	}

    /// <summary>
    /// 窺き込み
    /// </summary>
    public class PassiveActionStateBase : StateBase<AttackStateControl>
    {
        /// <summary>
        /// The actor whose action triggered the passive, captured on entry so the subclasses can
        /// restore it as the manager's actor.
        /// </summary>
        protected CharacterControl actioned_chara;
        /// <summary>
        /// Characters posed by the last SetPassiveSituation call on this state object;
        /// ChangeCameraReset restores exactly these.
        /// </summary>
        private List<CharacterControl> target_list = new List<CharacterControl>();
        public override void OnEnter( AttackStateControl context )
        {
            // passive_now stays true for the whole scene and is cleared as the coroutine's last
            // step.
            context.manager_.passive_now = true;
            actioned_chara = context.manager_.action_chara_;
            context.StartCoroutine( stateCoroutine( context ) );
        }

        public virtual IEnumerator stateCoroutine( AttackStateControl context )
        {
            // Waits for both the triggering actor and this character to stop animating before
            // taking over the camera.
            while ( context.manager_.action_chara_.BattleMotion.PlayigAnimation ||
                    context.charaCtrl.BattleMotion.PlayigAnimation )
            {
                yield return null;
            }

            if ( GameSystem.instance.data_system.user_param.skip_battle_motion == false )
            {
                context.maya_camera.Reset();
            }

            context.passive_motion_param_ = context.charaCtrl.PassiveAction;

            // Condition loop effects are hidden on every chain member and on the triggering actor
            // while the scene plays.
            foreach ( CharacterControl chara in context.manager_.chain_action_list_ )
            {
                chara.DisplayConditionLoopEffect( false );
            }

            actioned_chara.DisplayConditionLoopEffect( false );

            context.manager_.battle_main.ui_control.passive_start_effect_controller.PassiveStartEffectInit();

            // With skipped motions nothing is posed and no scene camera plays; a fixed wait is
            // used further down instead.
            if ( GameSystem.instance.data_system.user_param.skip_battle_motion == false )
            {
                SetPassiveSituation( context, context.charaCtrl );
            }

            yield return null;
            // The skill name is looked up through the text manager by the passive's text key. The
            // subclass hook runs one frame after the scene is posed.
            context.manager_.skillNameManager.Open( GameSystem.instance.text_manager.GetTextData( context.passive_motion_param_.PassiveSkillTextKey ).text );
            PassiveSituationOnEnter( context );
            if ( GameSystem.instance.data_system.user_param.skip_battle_motion == false )
            {
                // Polls each frame until GetCameraAnimTime for the passive state name with _End
                // appended returns zero or less.
                string is_end_name = context.passive_motion_param_.PassiveSkillStateName + "_End";
                while ( context.maya_camera.GetCameraAnimTime( is_end_name, true ) > 0 )
                {
                    yield return null;
                }
            }
            else
            {
                // Skipped motions run two back-to-back timers of 1.5 and 1.0 seconds, about 2.5
                // seconds in all, and each can overshoot by up to a frame.
                float waitTime = 1.5f;
                while ( waitTime >= 0 )
                {
                    waitTime -= Time.deltaTime;
                    yield return null;
                }

                waitTime = 1.0f;
                while ( waitTime >= 0 )
                {
                    waitTime -= Time.deltaTime;
                    yield return null;
                }
            }

            // A further half second passes before cleanup is hooked to the camera's next change
            // and the subclass end hook runs.
            yield return new WaitForSeconds( 0.5f );

            context.maya_camera.OnChanege += ChangeCameraReset;

            PassiveSituationOnEnd( context );

            context.manager_.passive_now = false;
        }


        /// <summary>
        /// Closes the event camera first. Then each posed character gets its condition effects
        /// back, is put back on its body animator with a zeroed model offset and plays a random
        /// Wait. Finally the passive start effect is deleted.
        /// </summary>
        void ChangeCameraReset()
        {
            Owner.charaCtrl.GetManager.EventCamera( false, null );

            foreach ( CharacterControl chara in target_list )
            {
                chara.DisplayConditionLoopEffect( true );
                chara.BattleMotion.animator.runtimeAnimatorController = chara.resources_manager_.body_ctrl_;

                chara.BattleMotion.modelTransform.localPosition = Vector3.zero;
                chara.BattleMotion.AnimatorPlayRandom( "Wait" );
            }
            Owner.manager_.battle_main.ui_control.passive_start_effect_controller.PassiveStartEffectDelete();
        }

        /// <summary>
        /// Invokes the callback stored by PassiveAttack. The overrides restore or advance the
        /// manager's actor first and then call this.
        /// </summary>
        protected virtual void PassiveAttackEnd()
        {
            Owner.passive_endAction_();
        }

        /// <summary>
        /// The lead character comes first, then the chain members in list order. The list position
        /// is the slot passed to GetStateName, so the lead plays the _L state and the first chain
        /// member _R. At most four characters fit the suffix list.
        /// </summary>
        protected void SetPassiveSituation( AttackStateControl context, CharacterControl target_chara )
        {
            target_list.Clear();
            target_list = new List<CharacterControl>() { target_chara };
            List<string> character_id_list = new List<string>();
            target_list.AddRange( context.manager_.chain_action_list_ );

            //サウンドエフェクト
            context.manager_.battle_main.effect_control.PlaySoundEffect( context.passive_motion_param_.SoundEffectData );


            BattleModelRoot model_root = context.manager_.model_root;
            bool is_my_side = target_chara.CheckPlayer();
            Transform anchor_base;

            // The anchor is picked by the lead's side: the player side uses GetModelAnchors(true),
            // any other side GetModelAnchors(false).
            if ( is_my_side == true )
            {
                anchor_base = model_root.GetModelAnchors( true );
            }
            else
            {
                anchor_base = model_root.GetModelAnchors( false );
            }

            for ( int i = 0; i < target_list.Count; i++ )
            {
                character_id_list.Add( target_list[ i ].CharacterModelID.ToString( "D4" ) );
                target_list[ i ].ctrlTransform.localEulerAngles = Vector3.zero;
                // Each model is placed on the anchor and turned by the anchor's negated angles,
                // while its controller transform is left unrotated.
                target_list[ i ].BattleMotion.modelTransform.position = anchor_base.position;
                target_list[ i ].BattleMotion.modelTransform.eulerAngles = -anchor_base.eulerAngles;
                // The animator is switched to the passive-skill controller for this skill's motion
                // ID. ChangeCameraReset switches body_ctrl_ back in.
                target_list[ i ].BattleMotion.animator.runtimeAnimatorController = GameSystem.instance.data_system.battle_data_system.resources_manager_.passive_skill_anim_dic[context.passive_motion_param_.skill_motion_id];
                // Size is set only on controllers that declare parameters, using the avatar height
                // type looked up by the character's original ID.
                if ( target_list[ i ].BattleMotion.animator.parameterCount > 0 )
                {
                    ResourcesAvatar.ModelType modelType = GameSystem.instance.data_system.resources_data_system.GetCharacterAvatarDictionary( target_list[ i ].CharaParam.OriginalCharacterID ).height_type;
                    target_list[ i ].BattleMotion.animator.SetInteger( "Size", (int) modelType );
                }
                // Each character plays through its own AttackStateControl, so the state name uses
                // that character's own weapon kind.
                target_list[ i ].BattleMotion.AnimatorPlay( target_list[ i ].attack_state.GetStateName( i ), true );
            }
            //ボイス

            GameSystem.instance.data_system.battle_data_system.voice_manager.Play( context.passive_motion_param_.voice_data, character_id_list );
            // The camera sits on the same anchor but keeps the anchor's angles unnegated. It plays
            // the animation whose _End counterpart the coroutine polls.
            context.maya_camera.SetPositionRotate( anchor_base.position, anchor_base.eulerAngles );
            context.maya_camera.PlayAnim( context.passive_motion_param_.PassiveSkillStateName );
            context.charaCtrl.GetManager.EventCamera( true, target_list );
        }
        protected virtual void PassiveSituationOnEnter( AttackStateControl context )
        {

        }
        protected virtual void PassiveSituationOnEnd( AttackStateControl context )
        {
        }
    }

    public class PassiveActionStateAddAttack : PassiveActionStateBase
    {
        private CharacterControl add_attack_control;

        /// <summary>
        /// Makes the first chain member the manager's actor and starts a normal attack by it at
        /// this character's target, so the chain list must not be empty. The member's AttackParam
        /// is cloned with Instantiate, and the passive's defence correction, guard, skill
        /// parameters, conditions and buffs are written over the copy instead of the original
        /// asset.
        /// </summary>
        protected override void PassiveSituationOnEnd( AttackStateControl context )
        {
            add_attack_control = context.manager_.chain_action_list_[ 0 ];
            add_attack_control.targetCtrl = context.charaCtrl.targetCtrl;
            context.manager_.action_chara_ = add_attack_control;
            MotionParam instant_motionparam = UnityEngine.Object.Instantiate<MotionParam>( add_attack_control.AttackParam );
            instant_motionparam.attack_data.enemy_defence_correction_ = context.passive_motion_param_.EnemyDefenceCorrection;
            instant_motionparam.attack_data.guard_ = context.passive_motion_param_.Guard;
            instant_motionparam.attack_data.skillparam = context.passive_motion_param_.SkillParam;
            instant_motionparam.attack_data.conditionParam = context.passive_motion_param_.UseCnditionParam;
            instant_motionparam.attackEffect.BuffDatas = context.passive_motion_param_.BuffDatas;
            add_attack_control.SelectSkill = instant_motionparam;
            context.manager_.battle_main.battle_system_control.SetTarget( add_attack_control );
            // The influenced set is cleared, then each condition of the copy is registered against
            // the target using the member's condition ability.
            context.manager_.battle_main.battle_system_control.condition_manager_.ResetInfluencedCondition();
            foreach ( var temp in instant_motionparam.UseCnditionParam )
            {
                context.manager_.battle_main.battle_system_control.condition_manager_.SetInfluencedCondition( add_attack_control.targetCtrl, temp, add_attack_control.CharaParam.ability_basic_param.condition_ );
            }
            // PassiveAttackEnd becomes the member's end callback, so the passive finishes only
            // when the extra attack's wait state ends.
            add_attack_control.attack_state.Attack( instant_motionparam, PassiveAttackEnd );
            context.manager_.battle_main.battle_system_control.SetDamage( add_attack_control , false);
            context.manager_.battle_main.battle_system_control.dialog_controller_.SetAttackDialogText( context.manager_.action_chara_, context.manager_.battle_main.battle_system_control.target_list );
        }

        protected override void PassiveAttackEnd()
        {
            // If the original actor died during the passive, the order icons are refreshed and the
            // next action is pushed. Otherwise control returns to that actor.
            if ( actioned_chara.CharaParam.is_dead )
            {
                Owner.manager_.battle_main.ui_control.order_icon_maanager.UpdateOrder( Owner.manager_.battle_main.battle_system_control.time_line_controller.order_control_list );
                Owner.manager_.PushActionOrder();
            }
            else
            {
                Owner.manager_.action_chara_ = actioned_chara;
            }

            base.PassiveAttackEnd();
        }
    }


    /// <summary>
    /// 応援
    /// </summary>
    public class PassiveActionStateCheer : PassiveActionStateBase
    {
        protected override void PassiveSituationOnEnter( AttackStateControl context )
        {
            Cheer( context );
        }

        protected override void PassiveSituationOnEnd( AttackStateControl context )
        {
            // Cheers end immediately after the scene; the callback runs once, after control
            // returns to the original actor.
			PassiveAttackEnd();
        }

		protected override void PassiveAttackEnd()
		{
			Owner.manager_.action_chara_ = actioned_chara;

			base.PassiveAttackEnd();
		}

        /// <summary>
        /// Clears the influenced set, then applies the conditions to each chain member and then to
        /// this character, all using this character's condition ability. The passive effect then
        /// plays on this character.
        /// </summary>
        private void Cheer( AttackStateControl context )
        {
            context.manager_.battle_main.battle_system_control.condition_manager_.ResetInfluencedCondition();
            foreach ( var temp_chara_control in context.manager_.chain_action_list_ )
            {
                foreach ( var temp in context.passive_motion_param_.UseCnditionParam )
                {
                    context.manager_.battle_main.battle_system_control.condition_manager_.SetInfluencedCondition( temp_chara_control, temp, context.charaCtrl.CharaParam.ability_basic_param.condition_ );
                }
            }
            foreach ( var temp in context.passive_motion_param_.UseCnditionParam )
            {
                context.manager_.battle_main.battle_system_control.condition_manager_.SetInfluencedCondition( context.charaCtrl, temp, context.charaCtrl.CharaParam.ability_basic_param.condition_ );
            }
            context.manager_.battle_effect.PlayPassiveSkillEffect( context.charaCtrl, context.passive_motion_param_ );
        }
    }
}
