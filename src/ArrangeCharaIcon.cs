/*
 * A selectable character icon. SetChara stores the id and shows its icon, and PushIcon passes this
 * instance to the callback registered through SetCallBack. The other methods toggle a selection
 * marker and turn a separate object about the z axis.
 */
using UnityEngine;

public class ArrangeCharaIcon : MonoBehaviour {

    [SerializeField]
    public MenuCommonIcon sprite_;
    [SerializeField]
    private GameObject sprite_select_;
    [SerializeField]
    private GameObject dummy_;
    protected ArrangeCharaCallBack call_back_;
    [SerializeField]
    public int chara_id_;
    
    public void SetChara( int num ) {
        chara_id_ = num;
        sprite_.SetIcon(num, false);
    }
    
    public void SetCallBack(ArrangeCharaCallBack call_back)
    {
        call_back_ = call_back;
    }
    
    public void PushIcon()
    {
        // SetCallBack must have run first. The callback receives this icon, so the receiver can
        // tell which icon was pushed.
        call_back_(this);
    }

    public virtual void SetActive( bool in_active)
    {
        sprite_select_.gameObject.SetActive(in_active);
    }

    public void SetRotate( float rotate) {
        dummy_.transform.eulerAngles = new Vector3(0, 0, rotate);
    }

    public void RotateLeft() {
        // Adds 45 degrees to the current z angle, so 90 becomes 135. RotateRight subtracts the
        // same step.
        dummy_.transform.eulerAngles = new Vector3(0, 0, 45 + dummy_.transform.eulerAngles.z);
    }

    public void RotateRight() {
        dummy_.transform.eulerAngles = new Vector3(0, 0, -45+ dummy_.transform.eulerAngles.z);
    }
}
