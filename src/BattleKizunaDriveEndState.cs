public partial class BattleStateManager
{
    /// <summary>絆ドライブの終了を知らせる状態</summary>
    public class BattleKizunaDriveEndState : StateBase<BattleStateManager>
    {
        /// <summary>
        /// Ends a kizuna drive for the actor's side: clears that side's fever flag, chain points,
        /// aura and both chain counters, gives camera control back and shows condition effects
        /// again, then picks the next state from who is left.
        /// </summary>
        public override void OnEnter(BattleStateManager context)
        {
            context.PushState(this);
            int kizuna_gauge_target_num;
            // Players map to gauge target 0 and enemies to 1, the values cast to KizunaGaugeTarget
            // below.
            if (context.action_chara_.CheckPlayer()) { kizuna_gauge_target_num = 0; }
            else { kizuna_gauge_target_num = 1; }

            KizunaGaugeTarget kizuna_gauge_target = (KizunaGaugeTarget)kizuna_gauge_target_num;
            System.Collections.Generic.List<CharacterControl> character_list = kizuna_gauge_target == KizunaGaugeTarget.kPLAYER ? context.player_list : context.enemy_list;
            context.battle_main.ui_control.kizuna_gauge_controller.SetFeverFlag(kizuna_gauge_target, false);
            if(kizuna_gauge_target == KizunaGaugeTarget.kPLAYER)
            {
                context.battle_main.ui_control.kizuna_gauge_controller.ResetChainPoint();
            }
            else
            {
                context.battle_main.ui_control.kizuna_gauge_controllerenemy.ResetChainPoint();
            }

            context.battle_main.ui_control.kizuna_gauge_controller.SetAllHeatUpEffect(character_list, false);
            context.maya_camera.view_ctrl.enabled = true;
            foreach (var chara in character_list)
            {
                chara.DisplayConditionLoopEffect(true);
            }
            // Both chain counters are zeroed whichever side drove.
            context.battle_main.battle_system_control.time_line_controller.chain_count_ = 0;
            context.battle_main.battle_system_control.time_line_controller.enemy_chain_count_ = 0;

            // Victory is checked before defeat: in boss battles any dead boss wins even while
            // other enemies live, otherwise an empty enemy list wins. Failing both, an empty
            // player list loses and anything else continues with BattleAdvanceCalculationState.
            if (GameSystem.instance.data_system.battle_data_system.type == BattleDataSystem.Type.Boss)
            {
                foreach (var v in Owner.boss_enemy_list)
                {
                    if (v.CharaParam.is_dead)
                    {
                        Owner.SetState<BattleResultState>();
                        return;
                    }
                }
            }
            else if (context.enemy_list.Count == 0)
            {
                context.SetState<BattleStateManager.BattleResultState>();
                return;
            }

            if (context.player_list.Count == 0)
            {
                context.SetState<BattleStateManager.BattleFailureState>();
            }
            else
            {
                context.SetState<BattleAdvanceCalculationState>();
            }
        }
    }
}
