/*
 * Decides what follows each action: saves a backup, fails the battle when limited turns run out,
 * keeps a kizuna drive going while members are queued, or puts the actor back on the timeline and
 * takes the next one. After picking the actor it starts passive skills and goes to
 * BattleChainBonusState if a passive was reserved, else BattleAdvanceCalculationState.
 */
using UnityEngine;

public partial class BattleStateManager
{
    /// <summary>次のターンの条件の状態。</summary>
    public class BattleTurnDecisionState : StateBase<BattleStateManager>
    {
        public override void OnEnter(BattleStateManager context)
        {
            context.PushState(this);

            context.target_damage_ = 0;//ダメージ表記の初期化
            context.battle_main.ui_control.battle_log_manager.test(false);
            GameSystem.instance.backup_system.battle_backup_system_.SetBattleBackup(context);

            // Running out of turns sets every living player's HP to 0 and flags time_up before the
            // failure state.
            if (context.battle_main.battle_system_control.limited_turn <= 0) 
            {
                foreach (var chara in context.player_list)
                {
                    chara.CharaParam.hp_ = 0;
                }
                GameSystem.instance.data_system.battle_data_system.battle_result.time_up = true;
                context.SetState<BattleStateManager.BattleFailureState>();
            }
            else if (context.battle_main_.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER))
            {
                if (context.actionKizunaOrder.Count >= 1)
                {
                    context.PushKizunaActionOrder();
                    context.SetState<BattleStateManager.PlayerAttackFeverState>();
                }
                else
                {
                    context.SetState<BattleStateManager.UnisonAttackStartState>();
                }
            }
            else if (context.battle_main_.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kENEMY))
            {
                if (context.actionKizunaOrder.Count >= 1)
                {
                    context.PushKizunaActionOrder();
                    context.SetState<BattleStateManager.PlayerAttackFeverState>();
                }
                else
                {
                    context.SetState<BattleStateManager.UnisonAttackStartState>();
                }
            }
            else
            {
                //行動キャラの状態
                CharacterControl action_chara = context.action_chara_;
                // A living actor is put back on the timeline and the order advances; a dead actor
                // is left off.
                if (!context.action_chara_.CharaParam.is_dead
                      && !context.action_chara_.CharaParam.kizuna_drive_dead
                      && !context.action_chara_.CharaParam.suicide_dead
                      && !context.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER))
                {
                    context.battle_main.battle_system_control.time_line_controller.AddCharacter(context.action_chara_.order_control);
                    context.battle_main.battle_system_control.time_line_controller.WaitTimeProgress();
                    context.battle_main.ui_control.order_icon_maanager.UpdateOrder(context.battle_main.battle_system_control.time_line_controller.order_control_list);
                }

                context.PushActionOrder();
                // Uses the actor saved before PushActionOrder, the character that just acted.
                context.battle_main.battle_system_control.time_line_controller.StartPassiveSkill(action_chara);

                // A reserved passive is consumed here and runs through BattleChainBonusState.
                if (context.is_passive_reserve_)
                {
                    context.is_passive_reserve_ = false;
                    context.SetState<BattleStateManager.BattleChainBonusState>();
                }
                else
                {
                    context.SetState<BattleAdvanceCalculationState>();
                }
            }
        }
    }
}
