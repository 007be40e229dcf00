/*
 * One tappable unit in a selection. It keeps an on/off state mirrored by an optional highlight
 * sprite, forwards taps to the callback set by its manager or window, and reads its equip data
 * from the linked icon.
 */
using UnityEngine;

public delegate void SelectUnitCallBack(MenuSelectUnit tap_unit);

public class MenuSelectUnit : MonoBehaviour
{
    public bool active { get { return active_; } }

    [SerializeField]
    private MenuIconBase icon_base_;

    [SerializeField]
    private bool active_;

    [SerializeField]
    protected UISprite sprite_;

    protected SelectUnitCallBack call_back_; //Manager.Unitを選んだという情報を伝える
    protected SelectUnitCallBack long_tap_call_back_;

    public virtual void PushIcon()
    {
        // There is no null check here, so SetCallBack must run before any tap.
        call_back_(this);
    }

    public virtual void LongPushIcon()
    {
        if( long_tap_call_back_ != null )
        {
            long_tap_call_back_( this );
        }
    }

    public virtual void SetActive(bool in_active)
    {
        active_ = in_active;

        // With no sprite assigned, only the stored state changes.
        if (sprite_ != null)
        {
            sprite_.gameObject.SetActive(in_active);
        }
    }

    public void SetCallBack(SelectUnitCallBack call_back)
    {
        call_back_ = call_back;
    }

    public UserEquipParam GetEquipData()
    {
        return icon_base_.GetEquipData();
    }
}
