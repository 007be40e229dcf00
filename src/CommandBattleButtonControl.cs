/*
 * Shows one skill slot in the battle command wheel. SetButton fills in the name, wait time, icon
 * and slot number from a MotionParam, and taps reach the owner through ontap_. Select, Cancel,
 * OnEntor and SetTargetColor only set target values. LateUpdate then eases the window scale and
 * the colour overlay toward those targets each frame, so every visible change is gradual. The
 * owner sets wrap_index, button_index, hoverd_anchor_ and ontap_ at run time.
 */
using UnityEngine;
using System;
using Master;

public class CommandBattleButtonControl : MonoBehaviour {
  [NonSerialized]
  public int wrap_index;
  [NonSerialized]
  public GetHoveredObject hoverd_anchor_;
  [NonSerialized]
  public Action<GameObject> ontap_;
  [NonSerialized]
  public int button_index;

  [SerializeField]
  private UISprite window_sprite_;
  [SerializeField]
  private UISprite color_sprite_;
  [SerializeField]
  private UISprite slot_num;
  [SerializeField]
  private UILabel skill_name;
  [SerializeField]
  private UILabel skill_use;
  private MotionParam skill_param_;
  [SerializeField]
  private UITexture skill_icon_texture_;
  [SerializeField]
  private BoxCollider collider_;
  [SerializeField]
  private ScaleAnimation select_color_scale_;

  public Transform cached_transform_ { get; private set; }

  [SerializeField]
  private Color select_color_ = new Color();
  private Color target_color_ = Color.clear;

  /// <summary>
  /// LateUpdate moves the window scale toward this value by 0.05 per frame. Select sets it to 1.0
  /// or 0.75.
  /// </summary>
  private float target_scale_ = 0.8f;
  /// <summary>
  /// The per-frame step for each colour channel in LateUpdate. At 0.25 a channel goes from 0 to 1
  /// in four frames, while OnEntor's 0.01 takes a hundred frames.
  /// </summary>
  private float alpha_speed_ = 0.25f;

  public MotionParam param {
    get {
      return skill_param_;
    }
  }

  /// <summary>
  /// Snaps the overlay to white, then fades it out slowly by giving it a transparent target and a
  /// small step. It also restarts the select scale animation.
  /// </summary>
  public void OnEntor() {
    color_sprite_.color = Color.white;
    target_color_ = Color.white;
    alpha_speed_ = 0.01f;
    target_color_.a = 0.0f;
    select_color_scale_.reset();
    select_color_scale_.play();
  }

  void OnTap() {
    ontap_(gameObject);
  }

  public void ButtonDisable() {
    collider_.enabled = false;
  }

  public void ButtonEnable() {
    collider_.enabled = true;
  }

  public bool SetButton(MotionParam param, CharacterControl character_control, Texture texture) {
    alpha_speed_ = 0.25f;
    SetTargetColor(false);
    skill_param_ = param;
    color_sprite_.transform.localScale = Vector3.one;
    window_sprite_.color = Color.white;

    if(skill_param_ == null) {
      collider_.enabled = false;
      skill_name.text = string.Empty;
    } else {
      collider_.enabled = true;
      int time = character_control.GetManager.battle_main.battle_system_control.time_line_controller.GetSkillWaitTime(character_control, skill_param_.SkillWaitTime);
      // A wait time of zero or less is shown as 100.
      if(time <= 0) {
        time = 100;
      }

      skill_use.text = time.ToString();

      skill_name.text = skill_param_.SkillName;
    }

    if(texture != null) {
      skill_icon_texture_.mainTexture = texture;
      skill_icon_texture_.color = Color.white;
      skill_icon_texture_.enabled = true;
    } else {
      skill_icon_texture_.enabled = false;
    }

    // Slot sprites are numbered from 01, so button_index 0 gives battle_skill_text_01 and
    // button_index 9 gives battle_skill_text_10.
    slot_num.spriteName = "battle_skill_text_" + (button_index + 1).ToString("D2");
    skill_name.color = Color.black;

    return true;
  }

  public void Cancel() {
    select_color_scale_.reset();
    select_color_scale_.play();
    target_color_.a = 0.0f;
  }

  public void Select(bool active) {
    if(active) {
      target_scale_ = 1.0f;
    } else {
      target_scale_ = 0.75f;
    }

    SetTargetColor(active);
  }

  public void SetTargetColor(Color target_color) {
    target_color_ = target_color;
  }

  /// <summary>
  /// An active slot takes the serialized select colour. An inactive slot takes gray at half alpha.
  /// </summary>
  void SetTargetColor(bool active) {
    select_color_scale_.reset();
    if(active) {
      target_color_ = select_color_;
    } else {
      target_color_ = Color.gray;
      target_color_.a = 0.5f;
    }
  }

  void LateUpdate() {
    float scale = window_sprite_.transform.localScale.x;
    scale = Mathf.MoveTowards(scale, target_scale_, 0.05f);
    window_sprite_.transform.localScale = Vector3.one * scale;

    Color color = color_sprite_.color;
    color.r = Mathf.MoveTowards(color.r, target_color_.r, alpha_speed_);
    color.g = Mathf.MoveTowards(color.g, target_color_.g, alpha_speed_);
    color.b = Mathf.MoveTowards(color.b, target_color_.b, alpha_speed_);
    color.a = Mathf.MoveTowards(color.a, target_color_.a, alpha_speed_);
    color_sprite_.color = color;
  }

  public void WaitTimeRender(bool render) {
    skill_use.gameObject.SetActive(render);
  }

  void Awake() {
    cached_transform_ = transform;
  }

  void OnDestroy() {
    if(skill_icon_texture_ != null) {
      skill_icon_texture_.mainTexture = null;
    }
  }
}
