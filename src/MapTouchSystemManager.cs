/*
 * Turns ViewController touch and tap events into raycast hits through myCamera against obj_mask
 * layers. A touch records the object under the finger. A later tap raises OnTap, and, when
 * OnTapGameObject has listeners, raises it only if the tapped object is the one recorded at touch
 * time. control must be set before the component is enabled, since OnEnable subscribes to it.
 */
using UnityEngine;
using System;

/// <summary>
/// マップパーツをタップしました.
/// </summary>
public class MapTouchSystemManager : MonoBehaviour
{
  [SerializeField]
  Camera myCamera;

  public LayerMask obj_mask;// タップ反応する.

  Vector3 hit_point = Vector3.zero;
  Ray ray;// レイキャストで必要.
  RaycastHit hit;// レイキャストで必要.
  GameObject tap_gameObject;// タップで取ったgameObject
  GameObject touch_gameObject;// タッチで取ったgameObject
  [SerializeField]
  ViewController control;

  public void SetMapCamera(Camera target) { myCamera = target; }

  public void SetViewControl(ViewController control_) { control = control_; }

  void OnEnable()
  {
    this.control.OnTouch += OnTouch;
    this.control.OnTap += OnTapPosition;
  }

  void OnDisable()
  {
    this.control.OnTouch -= OnTouch;
    this.control.OnTap -= OnTapPosition;
  }

  void OnTouch(Vector2 pos)
  {
    // Cleared first so that a touch over UI or on empty space cannot match a later tap.
    this.touch_gameObject = null;
    if (UICamera.isOverUI == true)
      return;
    touch_gameObject = CheckRayCast(pos, ref hit_point, obj_mask);// 反応があったらtouch_gameObjectに代入.
  }

  void OnTapPosition(Vector2 pos)
  {
    if (OnTap != null)
      OnTap();

    if( OnTapGameObject != null )
    {
      tap_gameObject = CheckRayCast(pos, ref hit_point, obj_mask);// 反応があったらtap_gameObjectに代入.
      if (tap_gameObject != null)
      {
        if (touch_gameObject == tap_gameObject)
        {
          OnTapGameObject(tap_gameObject);
          tap_gameObject = null;
        }
      }
      // Cleared after every tap, so the next tap needs a fresh touch.
      touch_gameObject = null;
    }    
  }

  void OnLongTapPosition(Vector3 pos)
  {
    tap_gameObject = CheckRayCast(pos, ref hit_point, obj_mask);// 反応があったらtap_gameObjectに代入.
    if (tap_gameObject != null)
    {
      OnLongTap(tap_gameObject);
      tap_gameObject = null;
    }
  }

  /// <summary>
  /// レイキャストで何か検知したら返す.
  /// </summary>
  /// <param name="pos">タップ位置.</param>
  /// <param name="hit_pos">当たった位置.</param>
  /// <param name="mask"></param>
  /// <returns></returns>
  GameObject CheckRayCast(Vector2 pos, ref Vector3 hit_pos, LayerMask mask)
  {
    // With no camera, or no collider on a masked layer along the ray, the result is null.
    if (myCamera != null)
    {
      ray = myCamera.ScreenPointToRay(pos);
      if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
      {
        return hit.collider.gameObject;// GameObject.
      }
    }
    return null;
  }

  public event Action OnTap;
  public event Action<GameObject> OnTapGameObject;
  public event Action<GameObject> OnLongTap;
}
