/*
 * Runs the battle opening: resets the facing of all characters, plays the BattleStart camera, then
 * OnUpdate steps through three timed phases. After 0.5 s it plays the start animation and sound,
 * waits for that animation to run out, creates HP gauges, waits one more second, then goes to
 * BattleBossStartState for a non-human boss or shows UI and goes to BattleAutoRecoveryState.
 */
using UnityEngine;

public partial class BattleStateManager
{
  /// <summary>戦闘開始準備</summary>
  public class BattleStartState : StateBase<BattleStateManager>
  {
    /// <summary>
    /// Accumulates across phases and is zeroed once, when the gauges appear.
    /// </summary>
    float time_;

    enum State
    {
      StartWait,
      AnimationPlayingWait,
      HpGaugeActiveWait
    }

    State current_state;

    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);

      context.maya_camera.gameObject.SetActive(true);
      foreach (var chara in context.enemy_list)
      {
        chara.BattleMotion.AngleReset();
      }
      foreach (var chara in context.dead_enemy_list)
      {
        chara.BattleMotion.AngleReset();
      }

      foreach (var chara in context.player_list)
      {
        chara.BattleMotion.AngleReset();
      }

      context.maya_camera.SetPositionRotate(Vector3.zero, new Vector3(0, 180, 0));
      context.maya_camera.PlayAnim("BattleStart");
    }

    public override void OnUpdate(BattleStateManager context)
    {
      time_ += Time.deltaTime;
      switch (current_state) {
        case State.StartWait:
          if (time_ > 0.5f)
          {
            context.anime_contorol.BattleAnimePlay(BattleAnimeControl.AnimeKind.BattleStart);
            GameSystem game_system = GameSystem.instance;
            game_system.sound_ctrl.PlaySE("se_bt_0018");
            // current_state++ steps to the next enum member, so the enum order is the phase order.
            current_state++;
          }
          break;
        case State.AnimationPlayingWait:
          // PlayLeftTime below zero means the start animation is over.
          if (0.0f > context.anime_contorol.PlayLeftTime)
          {
            context.anime_contorol.BattleAnimeClose();
            InstanceAllHpGauge(context);
            time_ = 0;
            current_state++;
          }
          break;
        case State.HpGaugeActiveWait:
          if (time_ > 1.0f)
          {
            Exit(context);
          }

          break;
      }
    }

    void InstanceAllHpGauge(BattleStateManager context)
    {
      // Non-human boss battles skip gauge creation here; BattleBossStartState creates the gauges
      // instead.
      if (GameSystem.instance.data_system.battle_data_system.type == BattleDataSystem.Type.Boss)
      {
        if (context.boss_enemy_list[0].CheckHumanModel == false)
        {
          return;
        }
      }

      foreach (var chara in context.enemy_list)
      {
        // Living enemies get the normal gauge here, bosses included; only dead bosses use the boss
        // gauge.
        chara.InstantHPGauge(context.PrefHPGauge);
        chara.UpdateBuffCondition();
      }
      foreach (var chara in context.dead_enemy_list)
      {
        if (chara.KIND == CharacterKind.kBoss)
        {
          chara.InstantHPGauge(context.PrefHPGaugeBoss);
        }
        else
        {
          chara.InstantHPGauge(context.PrefHPGauge);
        }
        chara.model_root_.gameObject.SetActive(false);
      }

      foreach (var chara in context.player_list)
      {
        chara.InstantHPGauge(context.PrefHPGauge);
        chara.UpdateBuffCondition();
      }
      foreach (var chara in context.dead_player_list)
      {
        chara.InstantHPGauge(context.PrefHPGauge);
        chara.HPGauge.DisplayHPgauge(false);
        chara.model_root_.gameObject.SetActive(false);
      }
    }


    void Exit(BattleStateManager context)
    {
      DataSystem data_system = GameSystem.instance.data_system;

      // Decides by the first boss's model, the same test as InstanceAllHpGauge.
      if (data_system.battle_data_system.type == BattleDataSystem.Type.Boss && context.boss_enemy_list[0].CheckHumanModel == false)
      {
        Owner.SetState<BattleBossStartState>();
      }
      else
      {
        Owner.ui_object.Add(Owner.battle_main.ui_control.hp_gauge_anchor.gameObject);
        context.UiSetActive(true);
        context.SetState<BattleAutoRecoveryState>();
      }


    }
  }
}
