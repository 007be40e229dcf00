/*
 * Confirmation popup for sending an item as a present. The pressed button sets isOK, and Close
 * chains either ok_call_back or no_call_back after the one-shot close callback.
 */
using UnityEngine;

public class PresentSendPopup : PopupBase
{
    public int ItemID;
    public WindowCallBack ok_call_back;
    public WindowCallBack no_call_back;
    [SerializeField]
    LocalizeUILabel ItemNameText;
    bool isOK;

    public override void Open()
    {
        // The label key is built from ItemID, so ItemID must be set before Open is called.
        ItemNameText.Key = "item_name_" + ItemID;
        _animation.init();
        this.gameObject.transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
        base.Open();
    }

    public override void Close(WindowCallBack one_shot_on_close)
    {
        if (isOK)
        {
            // Delegate addition runs one_shot_on_close first and then the chosen callback; if
            // either side is null, only the other runs.
            base.Close(one_shot_on_close + ok_call_back);
        }
        else
        {
            base.Close(one_shot_on_close + no_call_back);
        }
    }

    public void PushOkButton()
    {
        isOK = true;
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
        Close(delegate()
        {
            // OK also disables the back key once the popup has closed.
            GameSystem.instance.button_system.back_key.enabled = false;
        });
    }

    public void PushCancelButton()
    {
        isOK = false;
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
        Close();
    }

    protected override void OnBackKey()
    {
        PushCancelButton();
    }
}
