/*
 * Plays the awakening result presentation and returns to awakening selection when it ends. OnEnter
 * resets the camera offset, shows the result window, switches the camera layer, plays the sound,
 * loads the effect and registers a fade callback. A coroutine then moves the camera after three
 * seconds and adds a spring to one spawned effect. The fade callback sets a flag that OnUpdate
 * polls to fade in and switch to SelectAwakeEquipState. OnExit destroys the added components,
 * releases the effect and model and restores the model layer.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Modules;

/// <summary>
/// 記憶画面 - 覚醒演出
/// </summary>
namespace MenuMemoria
{
    public class MemoriaArosalEffectState : MemoriaStateBase
    {
        private List<MenuMoveAnimation> anim_list_ = new List<MenuMoveAnimation>();
        private SpringPosition spring_anim_;
        private bool is_end_ = false;
        /// <summary>
        /// Handle to the pending delayed-move coroutine; it is set to null once the coroutine has
        /// run, so OnExit stops it only while it is still waiting.
        /// </summary>
        private Coroutine delayed_movement;

        // コンストラクタ
        public MemoriaArosalEffectState()
        {
        }

        // 開始時処理
        public override void OnEnter(MemoriaStateCtrl context)
        {
            //zオフセットを戻しておく
            context.SetCameraPositionOriginal();

            EnterProcess(context);
            delayed_movement = context.StartCoroutine(SetMoveAnimation(context));
        }

        IEnumerator SetMoveAnimation(MemoriaStateCtrl context)
        {
            //タッチアニメーション終了後に始まる予定なので待つ
            yield return new WaitForSeconds(3f);

            //モデルの位置を左に移動
            float pos_x = Screen.width / (float)Screen.height * -0.691f;//原点(カメラからの相対位置){0, 0, 100}


            //カメラ移動のアニメーション
            MenuMoveAnimation camera_anim_ = context.model_camera_.gameObject.AddComponent<MenuMoveAnimation>();
            camera_anim_.SetParam(0f, pos_x, 0);
            camera_anim_.SetSpeed(1.5f);
            camera_anim_.play();
            anim_list_.Add(camera_anim_);

            // Needs the effect list to hold at least four entries; the spring eases the fourth one
            // toward (0.35, 0.35).
            spring_anim_ = context.effect_controller.spawn_effect_list[3].gameObject.AddComponent<SpringPosition>();
            spring_anim_.target = new Vector3(0.35f, 0.35f);
            spring_anim_.strength = 5f;

            delayed_movement = null;
        }

        // 終了時処理
        public override void OnExit(MemoriaStateCtrl context)
        {
            //カメラの位置を戻す
            context.SetCameraPositionNatural();

            //アニメーションの削除
            foreach(var anim in anim_list_)
            {
                UnityEngine.Object.Destroy(anim);
            }
            anim_list_.Clear();

            UnityEngine.Object.Destroy(spring_anim_);

            //記憶画面の処理
            context.memoria_main.SetResultWindow(TabType.kNone);

            //レイヤーの変更
            context.SettingEffectPlayCameraLayer(false);

            //エフェクトのリリース
            context.effect_controller.Release();

            // Stopping the waiting coroutine keeps it from adding components to objects after the
            // effect has been released.
            if(delayed_movement != null)
            {
                context.StopCoroutine(delayed_movement);
            }

            context.model_initializer.Release();

            //モデルを元の階層に戻す
            context.ChangeModelDepthForEffectState(false);
        }

        // 更新
        public override void OnUpdate(MemoriaStateCtrl context)
        {
            if (is_end_)
            {
                context.memoria_main.menu_fade.fade_in(0);
                // Clearing the callback keeps later fades from setting the end flag again.
                context.memoria_main.menu_fade.SetCallBack(null);
                owner.model_initializer.Release();
                SetState(new SelectAwakeEquipState());
            }
        }

        private void EnterProcess(MemoriaStateCtrl context)
        {
            // 画面側のウィンドウ表示を切り替え
            context.memoria_main.SetResultWindow(TabType.kArousal);

            context.SettingEffectPlayCameraLayer(true);

            //タッチ時のエフェクト表示
            MemoriaSoundManager.PlaySeArosal();
            context.effect_controller.Load(TabType.kArousal);

            context.memoria_main.menu_fade.SetCallBack(OnExeBack);
        }

        private void OnExeBack()
        {
            is_end_ = true;
        }
    }
}
