/*
 * First battle state: seeds Unity's random generator from saved data, then a coroutine waits for
 * the loading tips to stop and for the UI to report it has started before moving to
 * BattleResourcesLoadState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class BattleStateManager
{
  /// <summary>バトル開始処理(最初のコルーチン)</summary>
  public class BattleInitializationState : StateBase<BattleStateManager>
  {
    int frame_count;

    public override void OnEnter(BattleStateManager context)
    {
      int seed = GameSystem.instance.data_system.data_param.seed;
      // Seeding from data_param.seed makes every later Random result repeat for the same seed.
      Random.InitState(seed);//ここで値を固定化する
      context.PushState(this);
      context.StartCoroutine(InitCoroutine(context));
    }

    public override void OnUpdate(BattleStateManager context)
    {
    }

    IEnumerator InitCoroutine(BattleStateManager context)
    {
      GameSystem game_system = GameSystem.instance;

      frame_count = 0;
      if (game_system.loading_tips_ctrl.is_play)
      {
        game_system.loading_tips_ctrl.stop();
        while (true)
        {
          if (game_system.loading_tips_ctrl.is_play == false)
          {
            break;
          }

          yield return null;
        }
      }

      yield return null;
      Fade.instance.fade_in(Color.white, 0);
      Fade.instance.PlaySpeed = 0;
      game_system.battle_calculation_system.parameter_caluclation.Initialize(context.battle_main.battle_system_control.condition_manager_);
      // Needs is_Start on two polled frames: the first sets frame_count to 1 and the second
      // breaks, giving the UI one extra frame after it starts.
      while (true)
      {
        if (context.battle_main.ui_control.is_Start)
        {
          if (frame_count > 0)
          {
            break;
          }

          frame_count++;
        }
        yield return null;
      }

      context.SetState<BattleResourcesLoadState>();
    }
  }
}
