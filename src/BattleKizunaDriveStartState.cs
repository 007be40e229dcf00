/*
 * Sets up a kizuna drive for the actor's side: collects the members who are not stunned, queues
 * them as the kizuna action order, sets not_dead_flag_unison on every character of both sides, and
 * after a half-second aura delay turns on fever and enters PlayerAttackFeverState. The first
 * queued member becomes action_chara_ right away through PushKizunaActionOrder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class BattleStateManager
{
  /// <summary>絆ドライブ準備</summary>
  public class BattleKizunaDriveStartState : StateBase<BattleStateManager>
  {
    List<CharacterControl> kizuna_drive_player_list;
      public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
          if (context.action_chara_.CheckPlayer())
          {
              // Only player drives count toward the result controller's kizuna drive total.
              context.battle_main.battle_system_control.battle_result_controller.kizunadrive_count++;
              kizuna_drive_player_list = GetKizunaDriveCharacter(context.player_list);
          }
          else
          {
              kizuna_drive_player_list = GetKizunaDriveCharacter(context.enemy_list);
          }

          StartProduction(context);
    }

    void StartProduction(BattleStateManager context)
      {
          foreach(var chara in kizuna_drive_player_list)
          {
              context.actionKizunaOrder.Add(chara);
          }
          // Pops the first queued member into action_chara_; the rest are popped by
          // BattleTurnDecisionState while fever lasts.
          context.PushKizunaActionOrder();
          for(int i = 0; i < context.enemy_list.Count; i++)
          {
              context.enemy_list[i].CharaParam.not_dead_flag_unison = true;
          }

          for(int i = 0; i < context.player_list.Count; i++)
          {
              context.player_list[i].CharaParam.not_dead_flag_unison = true;
          }

          context.StartCoroutine(UnisonFaceWait(context));
    }

      IEnumerator UnisonFaceWait(BattleStateManager context)
      {
          context.SetAllHeatUpEffect(kizuna_drive_player_list, true);

          // The 0.5 second wait gives SetAllHeatUpEffect's staggered aura a head start before
          // fever begins.
          yield return new WaitForSeconds(0.5f);

          BattleNewTurn(context);
      }


      void BattleNewTurn(BattleStateManager context)
      {
          context.UiSetActive(true);
          KizunaGaugeController kizuna_gauge_controller = context.battle_main.ui_control.kizuna_gauge_controller;
          int num;
          // Target 0 is the player gauge and 1 the enemy gauge, matching the actor's side.
          if (context.action_chara_.CheckPlayer()) { num = 0; }
          else { num = 1; }
          kizuna_gauge_controller.SetFeverFlag((KizunaGaugeTarget)num, true);
          context.battle_main.ui_control.hp_gauge_anchor.SetActive(true);
          context.SetState<BattleStateManager.PlayerAttackFeverState>();
      }

    /// <summary>
    /// Keeps the list's order and drops only stunned characters.
    /// </summary>
    List<CharacterControl> GetKizunaDriveCharacter(List<CharacterControl> character_list)
    {
      List<CharacterControl> kizuna_drive_player_list = new List<CharacterControl>();
      foreach (var v in character_list)
      {
        if (v.CheckCondition(ConditionKind.kSTUN))
        {
          continue;
        }
        kizuna_drive_player_list.Add(v);
      }
      return kizuna_drive_player_list;
    }
  }
}
