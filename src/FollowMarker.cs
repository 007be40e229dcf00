/*
 * Keeps a UI marker over a battle character. SetTarget stores the character and places the marker
 * at once, and Update repeats the same projection each frame. SetTarget must therefore run before
 * the first Update.
 */
using UnityEngine;

public class FollowMarker : MonoBehaviour {

  [SerializeField]
  private BattleStateManager manager_;
  [SerializeField]
  private GameObject marker_obj_;
  [SerializeField]
  private Transform marker_tf_;

  private CharacterControl target_;

  void Update() {
    Vector3 pos = Vector3.zero;
    var target_pos = target_.ctrlTransform.position;
    // Raises the point by half the HP gauge's world height. The point is then projected through
    // the battle camera into the UI camera.
    target_pos.y += target_.tf_HpGauge_.position.y / 2;
    pos = manager_.maya_camera.mayacamera.WorldToScreenPoint(target_pos);
    pos = manager_.battle_main.ui_camera.ScreenToWorldPoint(pos);
    marker_tf_.position = pos;
  }

  public void SetTarget(CharacterControl target) {
    target_ = target;

    Vector3 pos = Vector3.zero;
    var target_pos = target_.ctrlTransform.position;
    target_pos.y += target_.tf_HpGauge_.position.y / 2;
    pos = manager_.maya_camera.mayacamera.WorldToScreenPoint(target_pos);
    pos = manager_.battle_main.ui_camera.ScreenToWorldPoint(pos);
    marker_tf_.position = pos;
  }

  public void SetActive(bool active) {
    marker_obj_.SetActive(active);
  }
}
