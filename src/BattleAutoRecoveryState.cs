/*
 * Applies each character's battle-start abilities once, then waits for the camera before moving to
 * turn ordering. OnEnter runs CalcAbilityBattle for every entry in player_list and then
 * enemy_list, passing both full lists so an ability can read either side. OnUpdate polls the
 * camera each frame and switches to BattleOrderSetState once it is idle.
 */
using UnityEngine;

public partial class BattleStateManager
{
    /// <summary>必ず最初に呼び出す自動回復(キャラ)</summary>
    public class BattleAutoRecoveryState : StateBase<BattleStateManager>
    {
        GameSystem game_system;

        public override void OnEnter(BattleStateManager context)
        {
            context.PushState(this);
            game_system = GameSystem.instance;
            var ability_control = game_system.data_system.battle_data_system.ability_control;
            foreach (var chara in context.player_list)
            {
                ability_control.CalcAbilityBattle(chara.CharaParam, context.player_list, context.enemy_list,chara);
            }

            foreach (var chara in context.enemy_list)
            {
                ability_control.CalcAbilityBattle(chara.CharaParam, context.player_list, context.enemy_list, chara);
            }
        }

        public override void OnUpdate(BattleStateManager context)
        {
            if (context.maya_camera.Wait == false)
            {
                // Only boss battles show the start dialog and write the battle-start log entry
                // before ordering begins.
                if (game_system.data_system.battle_data_system.type == BattleDataSystem.Type.Boss)
                {
                    context.battle_main.battle_system_control.dialog_controller_.SetDialogBattleStart(context.player_list);
                    context.battle_main.ui_control.battle_log_manager.SetBattleStartLog(context);
                }
                context.SetState<BattleOrderSetState>();
            }
        }
    }
}
