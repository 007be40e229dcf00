/*
 * Shows a selection window over a point in the 3D battle scene. SetSelectTarget projects two
 * transforms through the battle camera into UI space, sizes the window and its edge markers, and
 * sets the button system to Popup. While the window is active, Update keeps it pinned to the
 * target point. WindowClose sets the button state back to All.
 */
using UnityEngine;
using System;

public class CommandBattlePlayerSelect : BattleUIBase {

  private const float SPRITE_OFFSET = 30.0f;
  private const float SPRITE_WIDTH_HALF = 125.0f;
  private const float SPRITE_WIDTH = SPRITE_WIDTH_HALF * 2.0f;

  [SerializeField]
  private Transform body_;
  [SerializeField]
  private Transform window_body;
  [SerializeField]
  private UISprite mask_sprite;
  [SerializeField]
  private Transform right_outside_;
  [SerializeField]
  private Transform left_outside_;

  private Vector3 target_pos = Vector3.zero;
  public event Action call_back_;

  void OnCancel() {
    if(call_back_ != null) {
      call_back_();
      call_back_ = null;
    }
  }

  public void SetSelectTarget(Transform left, Transform right, Vector3 pos) {
    GameSystem.instance.button_system.state = ButtonState.Popup;

    Vector3 left_pos = ui_control.battle_main.maya_camera.mayacamera.WorldToScreenPoint(left.position);
    left_pos = ui_control.ui_camera.ScreenToWorldPoint(left_pos);
    Vector3 right_pos = ui_control.battle_main.maya_camera.mayacamera.WorldToScreenPoint(right.position);
    right_pos = ui_control.ui_camera.ScreenToWorldPoint(right_pos);

    // The UI-space distance is scaled by 2.5 and then rounded up, so a distance of 1.1 gives 2.75,
    // which becomes 3.
    float dist = Vector3.Distance(left_pos, right_pos) * 2.5f;

    WindowSize(Mathf.CeilToInt(dist));

    target_pos = pos;

    body_.gameObject.SetActive(true);
  }

  /// <summary>
  /// Zero is raised to 1. For a distance of 2 the mask is 60+250*2=560 wide, and each edge sits
  /// 30+125*2=280 from the centre.
  /// </summary>
  void WindowSize(int distance) {
    if(distance == 0) {
      distance = 1;
    }
    mask_sprite.width = (int)(60.0f + SPRITE_WIDTH * distance);
    right_outside_.localPosition = Vector3.right * (int)(SPRITE_OFFSET + (SPRITE_WIDTH_HALF * distance));
    left_outside_.localPosition = Vector3.left * (int)(SPRITE_OFFSET + (SPRITE_WIDTH_HALF * distance));
  }

  public void WindowClose() {
    GameSystem.instance.button_system.state = ButtonState.All;
    body_.gameObject.SetActive(false);
  }

  void Update() {
    if(body_.gameObject.activeSelf) {
      Vector3 pos = ui_control.battle_main.maya_camera.mayacamera.WorldToScreenPoint(target_pos);
      pos.x = Mathf.Floor(pos.x);
      pos.y = Mathf.Floor(pos.y);
      pos.z = Mathf.Floor(pos.z);

      window_body.position = ui_control.ui_camera.ScreenToWorldPoint(pos);
    }
  }
}
