/*
 * Runs the victory sequence: records a clear, plays the actor's victory voice, win camera and
 * motion, lets a tap or the motion's end start the fade, then either plays the win animation or
 * fades to white before changing scene. One coroutine drives the steps in order, waiting on
 * animation flags, voice playback and motion time between them. action_chara_ and mCamera are
 * captured in init and used by every later step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class BattleStateManager
{
  /// <summary>戦闘後のリザルト画面の状態。</summary>
  public class BattleResultState : StateBase<BattleStateManager>
  {
    DataSystem data_system_;
    /// <summary>
    /// Taken from the manager in init; the victory camera and motion play on this character.
    /// </summary>
    CharacterControl action_chara_;
    ViewController tap_;
    float time_;
    MayaCamera mCamera;

    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      foreach (var chara in context.player_list)
      {
        chara.DisplayConditionLoopEffect(false);
      }
      context.StartCoroutine(stateCoroutine(context));
    }

    public override void OnUpdate(BattleStateManager context)
    {

    }

    IEnumerator stateCoroutine(BattleStateManager context)
    {
      init(context);

      while (true)
      {
        // Waits for the actor's current animation and the camera to finish before the victory
        // begins.
        if (action_chara_.BattleMotion.PlayigAnimation == false
          && mCamera.Wait == false)
        {
          break;
        }
        yield return null;
      }
      StartResult(context);
      while (true)
      {
        bool voice_play_now = data_system_.battle_data_system.voice_manager.PlayVoiceNow();
        // Adding 0.1 makes the loop wait slightly past the motion's end; it also keeps waiting
        // while the victory voice plays.
        float motion_time = action_chara_.BattleMotion.GetMotionTime(true) + 0.1f;
        if (voice_play_now == false && motion_time <= 0)
        {
          break;
        }

        yield return null;
      }

      // A tap calls FadeStart early, but the loop below still waits for a motion time under 1.3
      // and then calls FadeStart again.
      tap_.OnTap += OnTap;
      while (true)
      {
        if (action_chara_.BattleMotion.GetMotionTime(true) < 1.3f)
        {
          break;
        }
        yield return null;
      }
      FadeStart();
      // Counts a half-second pause after the fade starts.
      time_ = 0;
      while (true)
      {
        time_ += Time.deltaTime;
        if (time_ > 0.5f)
        {
          break;
        }
        yield return null;
      }
      {
        // Arena battles of either enemy type, and boss battles in quest or speed run, get the win
        // animation and loading screen; others fade to white instead.
        bool is_result = false;

        if (data_system_.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
        {
          if (data_system_.arena_system.Enemy_Type == ArenaSystem.ENEMY_TYPE.NORMAL)
          {
            is_result = true;
          }
          else if (data_system_.arena_system.Enemy_Type == ArenaSystem.ENEMY_TYPE.kBOSS)
          {
            is_result = true;
          }
        }
        else if (data_system_.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.QUEST)
        {
          if (data_system_.battle_data_system.type == BattleDataSystem.Type.Boss)
          {
            is_result = true;
          }
        }
        else if (data_system_.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
        {
          if (data_system_.battle_data_system.type == BattleDataSystem.Type.Boss)
          {
            is_result = true;
          }
        }


        if (is_result)
        {
          context.anime_contorol.PlayResultWin();
          while (true)
          {
            if (context.anime_contorol.is_result_win_end)
            {
              break;
            }
            yield return null;
          }

          GameSystem.instance.now_loading.play();

        }
        else
        {
          Fade fade = Fade.instance;
          fade.fade_out(Color.white, 0);
          while (true)
          {
            if (fade.is_end)
            {
              break;
            }
            yield return null;
          }
        }
        onComplete();
      }
    }

    void init(BattleStateManager context)
    {
      // Restores normal time scale before the result sequence runs.
      Time.timeScale = 1;
      data_system_ = GameSystem.instance.data_system;
      data_system_.battle_data_system.battle_result.result = BattleDataSystem.BATTLE_RESULT.kCLEAR;
      mCamera = context.maya_camera;
      mCamera.gameObject.SetActive(true);
      action_chara_ = context.action_chara_;

      tap_ = context.maya_camera.view_ctrl;

      if (data_system_.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.QUEST)//wave
      {
        // Quest battles save player wait times through SetWaitTimeBackup.
        SetWaitTimeBackup(context);
      }

      // The voice ID is the model ID padded to four digits.
      string character_num = action_chara_.CharaParam.CharacterModelID.ToString("D4");
      data_system_.battle_data_system.voice_manager.Play(BattleVoiceManager.SOUNDTYPE.VICTORY, character_num);
    }

    void StartResult(BattleStateManager context)
    {
      BattleDataSystem battle_data_system = data_system_.battle_data_system;
      //戦闘終了の情報を決定する
      context.battle_main.battle_system_control.battle_result_controller.BattleEndResultSet(context);

      mCamera.Reset();
      // The camera is placed on the actor and turned 90 degrees about Y for the win shot.
      mCamera.SetPositionRotate(
        action_chara_.transform.position,
        new Vector3(0, 90, 0)
      );

      mCamera.PlayAnim("Win", action_chara_.resources_manager_.animators_ctrl.camera_controller_);

      action_chara_.BattleMotion.AnimatorPlay(BattleModelMotionControl.MotionName.Win.ToString(), true);

      foreach (var chara in Owner.player_list)
      {
        chara.HPGauge.enabled = false;
      }
      if (Owner.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER))
      {
        Owner.battle_main.ui_control.kizuna_gauge_controller.SetAllHeatUpEffect(Owner.player_list, false);
      }
      if (Owner.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER))
      {
        Owner.battle_main.ui_control.kizuna_gauge_controller.ResetChainPoint();
      }

      if (battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
      {
        var sr = data_system_.speedrun_system;
        var party_num = sr.party_number;
        // Speed runs store the player gauge's kizuna count for the current party.
        sr.is_party_kizuna_point[party_num] = battle_data_system.kizuna_gauge[0].kizuna_gauge_num;
      }

      Owner.battle_main.ui_control.kizuna_gauge_controller.SetFeverFlag(KizunaGaugeTarget.kPLAYER, false);

      Owner.ui_object.Remove(Owner.battle_main.ui_control.kizuna_gauge_controller.gameObject);
      Owner.UiSetActive(false);
      Owner.battle_main.ui_control.kizuna_gauge_controller.body.SetActive(false);
    }

    void OnTap(Vector2 dummy)
    {
      FadeStart();
    }

    /// <summary>
    /// Removing OnTap here means later taps do nothing. Boss battles outside speed runs reset chain
    /// points on each call.
    /// </summary>
    void FadeStart()
    {
      time_ = 0;
      tap_.OnTap -= OnTap;

      if (data_system_.battle_data_system.type == BattleDataSystem.Type.Boss)
      {
        if (data_system_.battle_data_system.battle_type != BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
        {
          Owner.battle_main.ui_control.kizuna_gauge_controller.ResetChainPoint();
        }
      }
    }

    /// <summary>
    /// Clears arena and party voice sounds, then picks the arena result scene; for other battle
    /// types seane_name stays empty when SceneChange is called.
    /// </summary>
    void onComplete()
    {
      {
        string seane_name = string.Empty;

        if (data_system_.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
        {
          GameSystem.instance.sound_ctrl.SoundDataClear("sound_quest");
        }

        for (int i = 0; i < data_system_.battle_data_system.battle_party.param_list.Count; ++i)
        {
          string voice_name = "vo_battle_" + data_system_.battle_data_system.battle_party.param_list[i].CharacterModelID.ToString("D4");
          GameSystem.instance.sound_ctrl.SoundDataClear(voice_name);
        }

        GameSystem.instance.sound_ctrl.SoundDataClear("vo_battle_1005");

        if (data_system_.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
        {
          if (data_system_.arena_system.Enemy_Type == ArenaSystem.ENEMY_TYPE.NORMAL)
          {
            seane_name = "ArenaResult";
          }
          else if (data_system_.arena_system.Enemy_Type == ArenaSystem.ENEMY_TYPE.kBOSS)
          {
            seane_name = "BossArenaResult";
          }
        }

        Owner.SceneChange(seane_name);
      }
    }

    /// <summary>
    /// Replaces backup_wait_time_parameter with one entry per player, living or dead, keyed by
    /// player_number.
    /// </summary>
    public void SetWaitTimeBackup(BattleStateManager context)
    {
      List<CharacterControl> control_list = new List<CharacterControl>();
      control_list = context.GetAllPlayerList;

      BattleDataSystem battle_data_system = GameSystem.instance.data_system.battle_data_system;
      battle_data_system.backup_wait_time_parameter.Clear();

      foreach (var control in control_list)
      {
        BattleParam.BackupWaitTimeParam param = new BattleParam.BackupWaitTimeParam();
        param.character_number = control.player_number;
        param.wait_time = control.order_control.wait_time;
        battle_data_system.backup_wait_time_parameter.Add(param);
      }
    }
  }
}
