/*
 * Shows the yes/no confirmation popup for the current tab's action and returns to
 * MemoriaWindowState when the player answers no. The back key is mapped to the popup's no handler
 * on enter and popped on exit, so the two calls must stay paired.
 */
using UnityEngine;
using System.Collections;

namespace MenuMemoria
{
    public class MemoriaCheckState : MemoriaStateBase
    {
        public MemoriaCheckState()
        {
        }

        public override void OnEnter(MemoriaStateCtrl context)
        {
            context.memoria_main.SetCheckPopup(true);
            context.memoria_main.is_back = false;
            button_system.back_key.Push(context.memoria_main.check_popup.OnPushNo);
            
            context.StartCoroutine(EnterCoroutine(context));
        }

        public override void OnExit(MemoriaStateCtrl context)
        {
            context.memoria_main.SetCheckPopup(false);
            button_system.back_key.Pop();
        }

        public override void OnUpdate(MemoriaStateCtrl context)
        {
            // Polled every frame until the popup reports an answer.
            if (context.memoria_main.check_popup.is_no)
            {
                SetState<MemoriaWindowState>();
            }
            else if (context.memoria_main.check_popup.is_yes)
            {
            }
        }

        private IEnumerator EnterCoroutine(MemoriaStateCtrl context)
        {
            // Indexed by the tab type's integer value, so the entries must follow TabType's order
            // and the tab value must stay between 0 and 4.
            string[] text_table = {
                "強化しますか？",
                "進化しますか？",
                "精錬しますか？",
                "覚醒しますか？",
                "挑戦しますか？",
            };

            TabType type = context.memoria_main.tab_manager.tab_type;
            context.memoria_main.check_popup.SetText(text_table[(int)type]);
            context.memoria_main.check_popup.OpenPopup(null);

            yield return null;
        }
    }
}
