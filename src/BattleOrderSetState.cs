/*
 * Starts a new round: moves dead players out of the living list, calls TurnStart on every
 * character taking part, builds the timeline order and order icons, and saves a backup. After more
 * than one second of OnUpdate calls it advances the timeline, refreshes the icons, pops the first
 * actor and goes to BattleAdvanceCalculationState.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class BattleStateManager
{
  /// <summary>今から始まるターンを設定する</summary>
  public class BattleOrderSetState : StateBase<BattleStateManager>
  {
    float time;
    /// <summary>
    /// Delay in seconds before the first actor is taken.
    /// </summary>
    float timeer = 1.0f;
    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      time = 0;
      GameSystem game_system = GameSystem.instance;
      game_system.sound_ctrl.PlaySE("se_bt_0001");
      SetActionOrder(context);
      context.maya_camera.SetSelectCameraAll();
      game_system.backup_system.battle_backup_system_.SetBattleBackup(context);
    }

    public override void OnUpdate(BattleStateManager context)
    {
      time += Time.deltaTime;
      if (time > timeer)
      {
        context.battle_main.battle_system_control.time_line_controller.WaitTimeProgress();
        context.battle_main.ui_control.order_icon_maanager.UpdateOrder(context.battle_main.battle_system_control.time_line_controller.order_control_list);
        context.PushActionOrder();

        context.SetState<BattleAdvanceCalculationState>();
      }

    }


    //死亡したプレイヤーを死亡者リストに移す
    void SetDeadPlayerList(BattleStateManager context)
    {
      //変換中にリストが変化しないように変換用リストを作る
      List<CharacterControl> control_list = new List<CharacterControl>(context.player_list);
      foreach (var data in control_list)
      {
        if (data.CharaParam.dead)
        {
          // DeadPlayer also raises the ability control's dead-player count for each character
          // moved.
          context.DeadPlayer(data);
        }
      }
    }


    /// <summary>行動順を初期化する</summary>
    void SetActionOrder(BattleStateManager context)
    {
      //死亡者リストをに入れる
      SetDeadPlayerList(context);
      //攻撃者の参照情報
      context.action_chara_ = null;
      //行動するキャラを判定
      //死亡している場合は行わない
      var control_list = GetAllLivingCharacterList(context);

      // During player fever only players are in this list, so enemies get no TurnStart.
      foreach (var data in control_list)
      {
        data.TurnStart();
      }

      context.battle_main.battle_system_control.time_line_controller.InitStartOrder();
      context.battle_main.ui_control.order_icon_maanager.Initialize(context.battle_main.battle_system_control.time_line_controller.order_control_list);
    }

    List<CharacterControl> GetAllLivingCharacterList(BattleStateManager context)
    {
      List<CharacterControl> control_list = new List<CharacterControl>();

      foreach (var chara in context.player_list)
      {
        control_list.Add(chara);
      }

      if (context.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER) == false)
      {
        foreach (var chara in context.enemy_list)
        {
          control_list.Add(chara);
        }
      }

      return control_list;
    }
  }
}
