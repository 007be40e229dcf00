/*
 * Tracks which child of a scroll list lies nearest this object and calls onHovered whenever that
 * changes. Two sources feed it: the center-on-child callback and a per-frame distance check in
 * LateUpdate. While dragging, LateUpdate releases the drag once the pointer goes left of or above
 * a marker, sets out_range_, and skips the check for that frame.
 */
using UnityEngine;

public class GetHoveredObject : MonoBehaviour
{
    //スクロールビューの現在中央にあるオブジェクト
    public delegate void OnHovered ();
    public OnHovered onHovered;
    public Transform target_trs;

    [SerializeField]
    Transform drag_max_pos_trs_;

    public GameObject current_hovered_object_;

    [SerializeField]
    private UIScrollView scroll_view;

    [SerializeField]
    private UICenterOnChild centor_on_child_;

    public bool out_range_{ get; set;}

    void Awake ()
    {
        centor_on_child_.onCenter += onCenter;
    }

    void Hovered ()
    {
        if (this.onHovered != null) {
            this.onHovered ();
        }
    }

    void onCenter(GameObject target)
    {
        if (target != null && target != current_hovered_object_) {
            current_hovered_object_ = target;
            Hovered ();
        }
    }
    void LateUpdate()
    {
        if (scroll_view.isDragging) {
            Vector3 pos = UICamera.currentCamera.WorldToScreenPoint(drag_max_pos_trs_.position);
            Vector2 mouse_pos = UICamera.lastEventPosition;
            // Compares screen pixels: the marker's projected position against the last pointer
            // position.
            if (mouse_pos.x < pos.x || mouse_pos.y > pos.y) {
                out_range_ = true;
                scroll_view.Press(false);
                return;
            }else{
                out_range_ = false;
            }
        }
        CheckHovered ();
    }

    public void CheckHovered()
    {
        // 子オブジェクトを回して一番原点に近いオブジェクトを計算する。
        float min_len = float.MaxValue;
        Transform nearesttransform = null;
        int length = target_trs.childCount;
        int i=0,index =0;
        for( ; i<length; i++) {
            Transform trs = target_trs.GetChild(i);
            if(!trs.gameObject.activeInHierarchy){
                continue;
            }
            // Squared distance is enough to pick the minimum; inactive children are skipped.
            float len = Vector3.SqrMagnitude( trs.position - transform.position);
            if( len < min_len ) {
                min_len = len;
                nearesttransform = trs;
            }
            index ++;
        }

        // With no active child, the current object is kept and nothing is fired.
        if (nearesttransform == null) {
            return;
        }

        GameObject nearestObject = nearesttransform.gameObject;
        if (nearestObject != null && nearestObject != current_hovered_object_) {
            current_hovered_object_ = nearestObject;
            Hovered ();
        }
    }
}
