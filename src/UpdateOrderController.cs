/*
 * Calls the head-look handler and then the spring handler in LateUpdate, skipping any handler that
 * is unset, so within a frame the spring step follows head look.
 */
using UnityEngine;

public class UpdateOrderController : MonoBehaviour {

    public delegate void onUpdateDelegate();

    public onUpdateDelegate SpringManagerUpdate;
    public onUpdateDelegate HeadLookUpdate;

    void LateUpdate() {
        if (HeadLookUpdate != null) {
            HeadLookUpdate();
        }
        if (SpringManagerUpdate != null)
        {
            SpringManagerUpdate();
        }
    }

}
