/*
 * Runs the awakening request for a target item and its materials, then moves to the effect or back
 * to the confirmation screen. OnEnter raises the model to the effect layer, shows loading, fades
 * the menu out and starts a coroutine that waits for the request. On success the local user lists
 * are patched to match the server's answer. On error the layer and fade are undone before
 * returning to MemoriaAwakeState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Modules;

/// <summary>
/// 記憶画面 - 記憶錬成接続開始
/// </summary>
namespace MenuMemoria
{
    public class MemoriaArosalConnectState : MemoriaStateBase
    {
        /// <summary>
        /// Item being awakened; its instance id locates the entry replaced on success.
        /// </summary>
        private UserEquipParam param_;
        /// <summary>
        /// Items consumed by the awakening; on success each is removed from the user's lists.
        /// </summary>
        private List<UserEquipParam> materials_;

        // コンストラクタ
        public MemoriaArosalConnectState(UserEquipParam target, List<UserEquipParam> materials)
        {
            param_ = target;
            materials_ = materials;
        }

        // 開始時の処理
        public override void OnEnter(MemoriaStateCtrl context)
        {
            //モデルをエフェクト階層にして最前面に持ってくる
            context.ChangeModelDepthForEffectState(true);

            loading.play();
            context.memoria_main.menu_fade.fade_out(0);

            //connect
            context.StartCoroutine(EnterCoroutine(context));
        }

        private IEnumerator EnterCoroutine(MemoriaStateCtrl context)
        {
            MemoriaAPI.AwakeAPI api_ = new MemoriaAPI.AwakeAPI();
            api_.Request(param_, materials_);
            
            // Suspends until the request ends; loading stays shown until then.
            yield return api_.WaitForEnd();

            game_system.loading.end();

            if (api_.is_error)
            {
                //モデルを元の階層に戻す
                context.ChangeModelDepthForEffectState(false);
                context.memoria_main.menu_fade.fade_in(0);

                ConnectFailure();
            }
            else
            {
                ConnectSuccess(api_.response);
            }
        }

        private void ConnectSuccess(WebClient.API.memoria.awakeResponse response)
        {
            UserParam user = game_system.data_system.user_param;
            // Costumes live in costume_list and every other kind in weapon_list, so the kind picks
            // the list that holds the target.
            var evolved_equip_list = param_.kind_ == MemoriaKind.Costume ? user.costume_list : user.weapon_list;
            int evolved_equip_index = evolved_equip_list.FindIndex(eq => eq.instance_id == param_.instance_id);
            UserEquipParam new_equip = new UserEquipParam(response.equip_data);
            // The new item replaces the old entry in place, keeping its list position.
            evolved_equip_list[evolved_equip_index] = new_equip;

            foreach (var consumed in materials_)
            {
                // Each material is looked up in the list matching its own kind, so a mix of
                // costumes and weapons is handled.
                var consume_equip_list = consumed.kind_ == MemoriaKind.Costume ? user.costume_list : user.weapon_list;
                var consume_equip_index = consume_equip_list.FindIndex(eq => eq.instance_id == consumed.instance_id);
                consume_equip_list.RemoveAt(consume_equip_index);
            }

            SetState(new MemoriaArosalEffectState());
        }

        private void ConnectFailure()
        {
            // The same target and material list are passed back, so the player's choices survive a
            // failed request.
            SetState(new MemoriaAwakeState(param_, materials_));
        }
    }
}
