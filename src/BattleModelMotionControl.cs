/*
 * Plays a battle character's motions and restores its pose. PlayMotionParam picks the attack
 * camera, resets the body and starts the animation with its effects and sound. PlayDamaged,
 * PlayBackStep and AngleReset cover hits, retreats and the return to idle. Init must run first,
 * because most methods read the cached character and effect controller.
 */
using UnityEngine;
using System.Collections;

public class BattleModelMotionControl : MotionControlBase
{
    public enum MotionName
    {
        Wait,
        Run,
        Attack,
        Guard,
        Avoid,
        Damage,
        BuckStep,
        Dead,
        Win
    }

    private BattleEffectControl effectControl;
    public CharacterControl control { get; set; }
    public void Init( CharacterControl ctrl )
    {
        Initialization(true);
        effectControl = ctrl.GetManager.battle_main.effect_control;
        control = ctrl;
    }
    public void PlayMotionParam( MotionParam param )
    {
        // Kinds up to kEnemy using a Normal or Damage skill against a Middle or larger enemy get
        // the state name plus _L, so X becomes X_L. Every other case uses the plain name.
        if ( control.KIND <= CharacterKind.kEnemy )
        {
            if ( param.skillKind == SkillKind.Normal || param.skillKind == SkillKind.Damage )
            {
                if ( control.targetCtrl.CharaParam.enemy_size >= EnemySize.Middle )
                {
                    control.PlayCamera( param.StateName + "_L" );
                }
                else
                {
                    control.PlayCamera( param.StateName );
                }
            }
            else
            {
                control.PlayCamera( param.StateName );
            }
        }
        else
        {
            control.PlayCamera( param.StateName );
        }


        BodyTransformReset();

        AnimatorPlay( param.StateName );
        effectControl.PlayEffect( control, param.attackEffect );
        effectControl.PlaySoundEffect( param.SoundEffectDatas );
    }

    public void PlayDamageEffect( MotionParam param )
    {
        effectControl.PlayDamageEffect( control, param );
    }

    public void PlayDamaged( AttackResult hit_result, bool shaking )
    {
        // Any result other than Hit plays Guard. When shaking is set, a camera shake follows 0.1
        // seconds later.
        if(hit_result == AttackResult.Hit)
        {
            AnimatorPlay(MotionName.Damage.ToString());
        }
        else
        {
            AnimatorPlay(MotionName.Guard.ToString());
        }

        if(shaking)StartCoroutine(DelayShake());
    }

    public void PlayBackStep()
    {
        AnimatorPlay( MotionName.BuckStep.ToString() );
    }

    public void AngleReset()
    {
        // Returns the character to idle after an attack: closes the event camera, clears the
        // animating flag and aims at the opposing side's centre.
        if ( control != null )
        {
            control.GetManager.EventCamera( false, null );
            AnimatorPlayRandom( "Wait" );
            PlayigAnimation = false;
            if ( control.KIND == CharacterKind.kBoss || control.KIND == CharacterKind.kEnemy || control.KIND == CharacterKind.kPvpEnemy )
            {
                control.AimTarget( control.GetManager.player_center_position );
            }
            else
            {
                control.AimTarget( control.GetManager.enemy_center_position );
            }
            modelTransform.localPosition = Vector3.zero;
            modelTransform.localEulerAngles = control.modeleAngle;



            BodyTransformReset();
            // Undoes the forward offset AttackAimState put on the model root by setting it back to
            // body_off_set along z.
            control.model_root_.localPosition = Vector3.forward * control.resources_manager_.body_off_set;
        }
    }


    public void AuraInitialization( Transform aura_trs )
    {
        // Parents the aura under a new root on the model and hangs an anchor 0.5 above it. A
        // SpringBone on the root, pointing along y toward the anchor, lets the aura sway with
        // light drag and stiffness.
        Transform root = new GameObject( "aura_root" ).transform;
        root.parent = modelTransform;
        root.localPosition = Vector3.zero;
        root.localEulerAngles = Vector3.zero;
        aura_trs.parent = root;
        aura_trs.localPosition = Vector3.zero;
        Transform anchor = new GameObject( "aura_anchor" ).transform;
        anchor.parent = root;
        anchor.localEulerAngles = Vector3.zero;
        anchor.localPosition = new Vector3( 0, 0.5f, 0 );

        var spring_bone = root.gameObject.AddComponent<UnityChan.SpringBone>();
        spring_bone.child = anchor;
        spring_bone.boneAxis = new Vector3( 0, 1f, 0 );
        spring_bone.dragForce = 0.8f;
        spring_bone.stiffnessForce = 0.05f;
    }

    public override void AnimatorPlay( string play_name , bool rebind = true)
    {
        // Each animation change also resets the face to state 100 and resets the spring bones
        // before the body plays.
        if ( face_animator_ != null && face_animator_.runtimeAnimatorController != null )
        {
            face_animator_.Play( "100" );
        }

        if ( control != null )
        {
            control.resources_manager_.SpringBonePositionReset();
        }
        base.AnimatorPlay( play_name, rebind);
    }

    void BodyTransformReset()
    {
        control.resources_manager_.body_tf.localPosition = Vector3.zero;
        // The body is turned 180 degrees about y relative to its parent.
        control.resources_manager_.body_tf.localEulerAngles = new Vector3( 0, 180, 0 );
    }

    IEnumerator DelayShake()
    {
        yield return new WaitForSeconds( 0.1f );
        // The shake is skipped if the manager no longer evaluates true at that point.
        if ( control.GetManager )
        {
            control.GetManager.ShakeCamera();
        }
    }
}
