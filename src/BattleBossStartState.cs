/*
 * Plays the boss entrance: the middle boss runs its start animation and camera, enemy HP gauges
 * are created, and players are hidden. OnEnter prepares models and gauges and stretches the boss's
 * CharacterHeight by 1.2. OnUpdate waits until the camera animation has no time left, then shows
 * player gauges and UI, attaches OnChange to the camera's change event and moves to
 * BattleAutoRecoveryState. OnChange later restores enemy scales, shows the players, puts back the
 * saved height and returns the boss to its Wait motion.
 */
using System.Collections.Generic;

using UnityEngine;

public partial class BattleStateManager
{
    /// <summary>ボス登場演出のステート</summary>
    public class BattleBossStartState : StateBase<BattleStateManager>
    {

        CharacterControl boss_;
        /// <summary>
        /// Boss height before the entrance scale-up, put back in OnChange.
        /// </summary>
        float boss_height;

        /// <summary>
        /// First child transforms of regular enemies, reset to unit scale in OnChange.
        /// </summary>
        List<Transform> enemy_tf_list = new List<Transform>();

        public override void OnEnter(BattleStateManager context)
        {
            context.PushState(this);

            // Picks the middle boss: with 3 bosses CeilToInt(1.5) - 1 = 1, with 2 CeilToInt(1.0) -
            // 1 = 0, with 1 index 0.
            boss_ = context.boss_enemy_list[Mathf.CeilToInt(context.boss_enemy_list.Count / 2f) - 1];
            {
                string play_animation_name = "Start_Boss";
                boss_.BattleMotion.AnimatorPlay(play_animation_name, true);
                boss_.PlayCamera(play_animation_name);
            }

            var game_system = GameSystem.instance;

            {
                EnemyKindParam enemy_kind_param = null;
                string se_name = null;

                // The entrance sound comes from the first boss's enemy kind data; nothing plays
                // when that lookup returns null.
                if (context.boss_enemy_list.Count >= 1)
                {
                    enemy_kind_param = game_system.data_system.resources_data_system.GetEnemyKindParam(context.boss_enemy_list[0].CharacterModelID);
                    if (enemy_kind_param != null)
                    {
                        se_name = enemy_kind_param.enemy_startboss_se_name_;
                        game_system.sound_ctrl.PlaySE(se_name);
                    }
                }
            }

            foreach(var chara in context.enemy_list)
            {
                if (chara.KIND == CharacterKind.kBoss)
                {
                    chara.InstantHPGauge(context.PrefHPGaugeBoss);
                }
                else
                {
                    chara.InstantHPGauge(context.PrefHPGauge);
                }
                chara.UpdateBuffCondition();

                if (chara.KIND == CharacterKind.kEnemy)
                {
                    enemy_tf_list.Add(chara.BattleMotion.modelTransform.GetChild(0));
                }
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
                // Defeated enemies still get a gauge object, but their model and gauge are hidden.
                chara.model_root_.gameObject.SetActive(false);

                if (chara.KIND == CharacterKind.kEnemy)
                {
                    enemy_tf_list.Add(chara.BattleMotion.modelTransform.GetChild(0));
                }

                chara.HPGauge.DisplayHPgauge(false);
            }

            foreach (var chara in context.player_list)
            {
                chara.model_root_.gameObject.SetActive(false);
            }

            boss_height = boss_.CharacterHeight;
            // Scaled by 1.2 for the entrance, e.g. 2.0 becomes 2.4, until OnChange restores
            // boss_height.
            boss_.CharacterHeight = boss_.CharacterHeight * 1.2f;
        }

        public override void OnUpdate(BattleStateManager context)
        {

            // GetCameraAnimTime(true) at or below zero marks the end of the entrance camera
            // animation.
            if (context.maya_camera.GetCameraAnimTime(true) <= 0)
            {
                foreach (var chara in context.player_list)
                {
                    chara.InstantHPGauge(context.PrefHPGauge);
                    chara.UpdateBuffCondition();
                }

                context.ui_object.Add(context.battle_main.ui_control.hp_gauge_anchor.gameObject);
                context.UiSetActive(true);
                // OnChange is attached here, after the entrance, so the restore waits for the
                // camera's next change event.
                context.maya_camera.OnChanege += OnChange;
                context.SetState<BattleAutoRecoveryState>();
            }
        }

        void OnChange()
        {
            foreach (var tf in enemy_tf_list)
            {
                tf.localScale = Vector3.one;
            }

            foreach (var chara in Owner.player_list)
            {
                chara.model_root_.gameObject.SetActive(true);
            }
            boss_.CharacterHeight = boss_height;
            boss_.BattleMotion.AnimatorPlay("Wait", true);
        }
    }
}
