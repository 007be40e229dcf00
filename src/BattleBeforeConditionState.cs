/*
 * Checks the acting character's conditions one at a time before it acts, playing each triggered
 * condition's production and waiting for the camera before going on. The transiton field walks a
 * fixed order: auto healing, stun, sleep, curse, freeze, charm, confusion. Stun, sleep, curse and
 * freeze record turn_skip_condition_ and end the turn through AttackEndState. Charm, confusion and
 * a clean run go to BattlePushNextActionState. kPlayProduction is a shared wait step that resumes
 * at next_transiton once the camera's Wait flag clears. While the player gauge is in fever the
 * walk is skipped.
 */
using UnityEngine;

public partial class BattleStateManager
{
  /// <summary>行動開始前の状態異常状態</summary>
  public class BattleBeforeConditionState : StateBase<BattleStateManager>
  {
    enum BeforeTransition
    {
      kInit,
      kAUTO_HEALING,
      kSTUN,
      kSLEEP,
      kCURSE,
      kFREEZE,
      kCHARM,
      kCONFUSION,
      kPlayProduction,
      EndtoTurn,
      End
    }

    /// <summary>
    /// Current step; each OnUpdate call advances it by at most one step, so every check lands on
    /// its own frame.
    /// </summary>
    BeforeTransition transiton;

    /// <summary>
    /// Step to resume at once kPlayProduction sees the camera go idle.
    /// </summary>
    BeforeTransition next_transiton;

    ConditionManager condition_manager;

    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      condition_manager = context.action_chara_.GetManager.battle_main.battle_system_control.condition_manager_;
      // While the player-side kizuna gauge (index 0) is in fever, no condition is checked and the
      // character goes straight to choosing its action.
      if (GameSystem.instance.data_system.battle_data_system.kizuna_gauge[0].fever_flag)
      {
        context.SetState<BattlePushNextActionState>();
      }
      else
      {
        // Both fields restart at kInit so the walk begins from the first check on this entry.
        transiton = BeforeTransition.kInit;
        next_transiton = BeforeTransition.kInit;
      }
    }

    public override void OnUpdate(BattleStateManager context)
    {
      switch (transiton) {
        case BeforeTransition.kInit:
          // kInit spends a single frame before the first real check.
          transiton = BeforeTransition.kAUTO_HEALING;
          break;
        case BeforeTransition.kPlayProduction:
          // Holds here while the production's camera work runs; next_transiton decides what
          // follows.
          if (context.maya_camera.Wait == false)
          {
            transiton = next_transiton;
          }
          break;
        case BeforeTransition.kAUTO_HEALING:
          if (context.action_chara_.CheckCondition(ConditionKind.kAUTO_HEALING))
          {
            condition_manager.PlayProduction(context.action_chara_, ConditionKind.kAUTO_HEALING);
            transiton = BeforeTransition.kPlayProduction;
            // Auto healing does not cost the turn, so after its production the walk carries on
            // with stun.
            next_transiton = BeforeTransition.kSTUN;
          }
          else
          {
            transiton = BeforeTransition.kSTUN;
          }
          break;
        case BeforeTransition.kSTUN:
          if (context.action_chara_.CheckCondition(ConditionKind.kSTUN))
          {
            condition_manager.PlayProduction(context.action_chara_, ConditionKind.kSTUN);
            // Stored so AttackEndState's SetWaitTime applies the skip wait for this condition and
            // then clears it.
            context.action_chara_.turn_skip_condition_ = ConditionKind.kSTUN;
            transiton = BeforeTransition.kPlayProduction;
            next_transiton = BeforeTransition.EndtoTurn;
          }
          else
          {
            transiton = BeforeTransition.kSLEEP;
          }
          break;
        case BeforeTransition.kSLEEP:
          if (context.action_chara_.CheckCondition(ConditionKind.kSLEEP))
          {
            condition_manager.PlayProduction(context.action_chara_, ConditionKind.kSLEEP);
            context.action_chara_.turn_skip_condition_ = ConditionKind.kSLEEP;
            transiton = BeforeTransition.kPlayProduction;
            next_transiton = BeforeTransition.EndtoTurn;
          }
          else
          {
            transiton = BeforeTransition.kCURSE;
          }
          break;
        case BeforeTransition.kCURSE:
          // Curse only stops the turn when SetCurseCheck also returns true; otherwise a cursed
          // character falls through to the freeze check.
          if (context.action_chara_.CheckCondition(ConditionKind.kCURSE) && condition_manager.SetCurseCheck())
          {
            condition_manager.PlayProduction(context.action_chara_, ConditionKind.kCURSE);
            context.action_chara_.turn_skip_condition_ = ConditionKind.kCURSE;
            transiton = BeforeTransition.kPlayProduction;
            next_transiton = BeforeTransition.EndtoTurn;
          }
          else
          {
            transiton = BeforeTransition.kFREEZE;
          }
          break;
        case BeforeTransition.kFREEZE:
          if (context.action_chara_.CheckCondition(ConditionKind.kFREEZE))
          {
            condition_manager.PlayProduction(context.action_chara_, ConditionKind.kFREEZE);
            context.action_chara_.turn_skip_condition_ = ConditionKind.kFREEZE;
            transiton = BeforeTransition.kPlayProduction;
            next_transiton = BeforeTransition.EndtoTurn;
          }
          else
          {
            transiton = BeforeTransition.kCHARM;
          }
          break;
        case BeforeTransition.kCHARM:
          int chara_count = 0;
          if (context.action_chara_.SimpleKind() == CharacterSimpleKind.kPlayer)
          {
            chara_count = context.player_list.Count;
          }
          else
          {
            chara_count = context.enemy_list.Count;
          }

          // Charm needs at least two members on the actor's own side; e.g. a lone charmed player
          // skips charm and falls through to confusion.
          if (context.action_chara_.CheckCondition(ConditionKind.kCHARM) && chara_count >= 2)
          {
            condition_manager.PlayProduction(context.action_chara_, ConditionKind.kCHARM);
            transiton = BeforeTransition.kPlayProduction;
            // Charm and confusion do not end the turn; the character still acts, and
            // BattlePushNextActionState sends it to BadConditionAttackState.
            next_transiton = BeforeTransition.End;
          }
          else
          {
            transiton = BeforeTransition.kCONFUSION;
          }
          break;
        case BeforeTransition.kCONFUSION:
          if (context.action_chara_.CheckCondition(ConditionKind.kCONFUSION))
          {
            condition_manager.PlayProduction(context.action_chara_, ConditionKind.kCONFUSION);
            transiton = BeforeTransition.kPlayProduction;
            next_transiton = BeforeTransition.End;
          }
          else
          {
            transiton = BeforeTransition.End;
          }
          break;
        case BeforeTransition.EndtoTurn:
          // Ends the turn without an action; AttackEndState then applies the skip wait time.
          context.SetState<BattleStateManager.AttackEndState>();
          break;
        case BeforeTransition.End:
          context.SetState<BattleStateManager.BattlePushNextActionState>();
          break;
      }
    }
  }
}
