/*
 * Shows a generic API error popup and returns to MemoriaTopState once its closing animation has
 * finished. Pressing OK closes the popup and the end-animation callback sets popup_close_. The
 * coroutine turns that into is_end_, and OnUpdate acts on it on a later frame.
 */
using UnityEngine;
using System.Collections;

namespace MenuMemoria
{
    public class MemoriaConnectErrorState : MemoriaStateBase
    {
        private bool is_end_;

        private PopupSystem popup_system_;
        private PopupParam popup_param_;
        private bool popup_close_;

        public MemoriaConnectErrorState()
        {
        }

        public override void OnEnter(MemoriaStateCtrl context)
        {
            popup_system_ = GameSystem.instance.popup_system;

            //エラーポップアップの終了判定を確認
            popup_param_ = new PopupParam();
            popup_param_.popup_mode_ = PopupMode.Normal;
            popup_param_.header_text_key_ = "error";
            popup_param_.popup_text_key_ = "common_error_API";
            popup_param_.ok_call_back_ = () => { popup_system_.Close(); };
            popup_param_.end_animation_call_back_ = () => { popup_close_ = true; };
            // The parameters must be assigned before the coroutine calls OpenWindow.
            popup_system_.param_ = popup_param_;
            context.StartCoroutine(EnterCoroutine(context));
        }

        public override void OnExit(MemoriaStateCtrl context)
        {
            // Fades the menu back in whatever state comes next.
            context.memoria_main.menu_fade.fade_in(0);
        }

        public override void OnUpdate(MemoriaStateCtrl context)
        {
            if(is_end_)
            {
                SetState<MemoriaTopState>();
            }
        }

        private IEnumerator EnterCoroutine(MemoriaStateCtrl context)
        {
            popup_system_.OpenWindow();

            while (!popup_close_)
            {
                yield return null;
            }
            is_end_ = true;

            yield break;
        }
    }
}
