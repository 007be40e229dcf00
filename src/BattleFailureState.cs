/*
 * Runs the defeat sequence: records the result, plays the lose animation, tears down battle sounds
 * and background, then changes scene. OnEnter sets the end result and starts a coroutine that
 * calls init, waits for the lose animation to finish, shows the loading screen, runs setFailure to
 * choose the next scene and clear data, and finally has onComplete load seane_name_. In speed runs
 * the scene depends on how many of the three parties are dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class BattleStateManager
{
  /// <summary>敗北画面の状態</summary>
  public class BattleFailureState : StateBase<BattleStateManager>
  {
    /// <summary>
    /// Scene to load next; stays empty when neither setFailure nor CheckSpeedRun assigns one.
    /// </summary>
    string seane_name_ = string.Empty;

    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      context.battle_main.battle_system_control.battle_result_controller.BattleEndResultSet(context);
      context.StartCoroutine(stateCoroutine(context));
    }

    IEnumerator stateCoroutine(BattleStateManager context)
    {
      GameSystem game_system = GameSystem.instance;
      init(context);
      context.anime_contorol.PlayResultLose();
      while (true)
      {
        if (context.anime_contorol.is_result_lose_end)
        {
          break;
        }
        yield return null;
      }
      game_system.now_loading.play();
      // One frame yield gives the loading screen a frame before the teardown work in setFailure.
      yield return null;
      setFailure(context);
      onComplete();
    }

    void init(BattleStateManager context)
    {
      DataSystem data_system = GameSystem.instance.data_system;

      // Marks the battle as a party wipe before anything later reads the result.
      data_system.battle_data_system.battle_result.result = BattleDataSystem.BATTLE_RESULT.kDEADPARTY;
      context.maya_camera.Reset();

      foreach (var chara in Owner.player_list)
      {
        chara.HPGauge.enabled = false;
      }

      // Fever aura and chain points are reset only while the player gauge is in fever; the fever
      // flag itself is then cleared regardless.
      if (Owner.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER))
      {
        Owner.battle_main.ui_control.kizuna_gauge_controller.SetAllHeatUpEffect(Owner.player_list, false);
      }
      if (Owner.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER))
      {
        Owner.battle_main.ui_control.kizuna_gauge_controller.ResetChainPoint();
      }

      Owner.battle_main.ui_control.kizuna_gauge_controller.SetFeverFlag(KizunaGaugeTarget.kPLAYER, false);

      // Removing the gauge from ui_object keeps UiSetActive from toggling it; its body is hidden
      // separately right after.
      Owner.ui_object.Remove(Owner.battle_main.ui_control.kizuna_gauge_controller.gameObject);
      Owner.UiSetActive(false);
      Owner.battle_main.ui_control.kizuna_gauge_controller.body.SetActive(false);
    }

    void setFailure(BattleStateManager context)
    {
      DataSystem data_system = GameSystem.instance.data_system;

      if (GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
      {
        GameSystem.instance.sound_ctrl.SoundDataClear("sound_quest");
      }

      // Unloads per-character voice banks, whose names pad the model ID to four digits, e.g. ID 12
      // gives vo_battle_0012.
      for (int i = 0; i < data_system.battle_data_system.battle_party.param_list.Count; ++i)
      {
        string voice_name = "vo_battle_" + data_system.battle_data_system.battle_party.param_list[i].CharacterModelID.ToString("D4");
        GameSystem.instance.sound_ctrl.SoundDataClear(voice_name);
      }

      GameSystem.instance.sound_ctrl.SoundDataClear("vo_battle_1005");
      context.back_ground_ctrl.Destroy();
      GameSystem.instance.pool_system.DespawnAll("BackGround");

      // CheckSpeedRun has side effects in speed runs: it marks the current party dead and sets the
      // scene name before returning true.
      if (CheckSpeedRun(context))
      {
        data_system.speedrun_system.result_type_ = SpeedrunResultType.Retire;
        var sr = GameSystem.instance.data_system.speedrun_system;
        var battle = GameSystem.instance.data_system.battle_data_system;
        var party_num = sr.party_number;
        // Stores the player gauge's current kizuna count under this party's slot.
        sr.is_party_kizuna_point[party_num] = battle.kizuna_gauge[0].kizuna_gauge_num;
      }
      else
      {
        // Outside speed runs the quest is flagged as failed; seane_name_ stays empty for battle
        // types other than QUEST and ARENA.
        data_system.quest_data_system.is_success = false;

        if (data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.QUEST)
        {
          seane_name_ = "QuestResult";
        }

        if (data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
        {
          if (data_system.arena_system.Enemy_Type == ArenaSystem.ENEMY_TYPE.NORMAL)
          {
            seane_name_ = "ArenaResult";
          }
          else if (data_system.arena_system.Enemy_Type == ArenaSystem.ENEMY_TYPE.kBOSS)
          {
            seane_name_ = "BossArenaResult";
          }
        }
      }

      data_system.quest_data_system.End();
    }

    /// <summary>
    /// Returns true only for SPEED_RUN battles. It marks the selected party dead and counts dead
    /// flags over slots 0 to 2: with all three dead the result scene is chosen, otherwise the
    /// strategy menu, e.g. two dead parties return to Menu_Speedrun_Strategy.
    /// </summary>
    bool CheckSpeedRun(BattleStateManager context)
    {
      var sr = GameSystem.instance.data_system.speedrun_system;
      BattleDataSystem battle = GameSystem.instance.data_system.battle_data_system;

      if (battle.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
      {
        int index = GameSystem.instance.data_system.user_param.select_party_id;
        sr.is_dead_party_[index] = true;
        var dead_count = 0;
        for (int i = 0; i < 3; ++i)
        {
          if (sr.is_dead_party_[i])
          {
            dead_count++;
          }
        }

        if (dead_count >= 3)
        {
            seane_name_ = "SpeedrunResult";
        }
        else
        {
          seane_name_ = "Menu_Speedrun_Strategy";
        }

        return true;
      }

      return false;
    }

    void onComplete()
    {
      // SceneChange despawns battle objects and switches scene after one frame.
      Owner.SceneChange(seane_name_);
    }
  }
}
