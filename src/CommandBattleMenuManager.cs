/*
 * Runs the command wheel where the player picks an attack or skill for one character. IconLoad
 * fills wp_icon_dic_ for each MotionParam. WindowActive then builds an endless scroll of buttons
 * that cycle through the attack and every skill, and OpenCoroutine plays the opening. Centering on
 * a button, by drag or by tap, runs OnCentor to set select_kind and the highlights. callBack_
 * receives the index while the player browses and -1 when a choice is confirmed.
 */
using UnityEngine;
using System.Collections;
using Master;
using System;
using System.Collections.Generic;

public class CommandBattleMenuManager : BattleUIBase {

  public GameObject body_;
  public UIPanel panel_;

  [SerializeField]
  Common.UI.EndlessScrollElementController scroll_element_ctrl_;
  [SerializeField]
  Common.UI.EndlessScroll endless_scroll_;
  [SerializeField]
  private EndlessScrollView scrol_view_;
  [SerializeField]
  private UIPanel body_panel_;
  [SerializeField]
  private UICenterOnChild centor_on_child_;
  [SerializeField]
  private GetHoveredObject hovered_obj_;

  private int select_kind = -1;
  private bool is_open = false;
  [SerializeField]
  private VolumAnimation vol_anime_;
  /// <summary>
  /// SetButton indexes this dictionary directly, so IconLoad must have added every param of the
  /// target before the window opens. A value is null when no texture matched.
  /// </summary>
  public Dictionary<MotionParam, Texture> wp_icon_dic_ = new Dictionary<MotionParam, Texture>();

  private List<CommandBattleButtonControl> button_list_ = new List<CommandBattleButtonControl>();

  /// <summary>
  /// Holds the same buttons as button_list_. This one finds a button by its GameObject, while the
  /// list can be sorted by wrap_index.
  /// </summary>
  private Dictionary<GameObject, CommandBattleButtonControl> button_dic_ = new Dictionary<GameObject,CommandBattleButtonControl>();
  public event Action<int> callBack_;
  private bool asset_load = false;
  private bool is_icon_load_ = false;
  private AssetsDataLoad.AssetsData icon_asset_;
  private CharacterControl target_;

  public bool is_icon_load {
    get {
      return is_icon_load_;
    }
  }

  public bool open {
    get {
      return is_open;
    }
  }

  public void IconLoad(MotionParam param) {
    StartCoroutine(icon_load_(param));
  }

  public void WindowActive(CharacterControl target) {
    is_open = true;
    target_ = target;

    body_.SetActive(true);

    vol_anime_.reset();

    hovered_obj_.current_hovered_object_ = null;
    scroll_element_ctrl_.Clear();
    button_dic_.Clear();
    button_list_.Clear();
    scroll_element_ctrl_.Initialize(OnInitializeItem, InitializeButton, "Button");
    // The item count is twice the number of attack-plus-skill slots, kept within 6 to 9. Two
    // skills give 6, three give 8, and four or more give 9.
    scroll_element_ctrl_.SetRange(1, Mathf.Clamp((target_.SkillParamList.Count + 1) * 2, 6, 9));
    endless_scroll_.ForceUpdateItem();

    select_kind = 0;

    if(GameSystem.instance.data_system.user_param.show_battle_wait_time) {
      WaitTimeRender(true);
    } else {
      WaitTimeRender(false);
    }

    ui_control.menu_control.callBack_retire += ui_control.battle_main.battle_state.OnRetire;
    ui_control.menu_control.Open(QuestMenu.ScenType.BATTLE);
    ui_control.order_icon_maanager.SetGhostIcon(target_, target_.GetMotionParam(select_kind));
    StartCoroutine(OpenCoroutine());
  }

  /// <summary>
  /// Each spawned item is registered only the first time it is seen, so reused items are never
  /// added twice.
  /// </summary>
  void InitializeButton(GameObject spawned_go) {
    if(!button_dic_.ContainsKey(spawned_go)) {
      CommandBattleButtonControl button = spawned_go.GetComponent<CommandBattleButtonControl>();
      button.hoverd_anchor_ = hovered_obj_;
      button.Select(false);
      button.ontap_ = OnTapButton;
      button_dic_.Add(spawned_go, button);
      button_list_.Add(button);
    }
  }

  /// <summary>
  /// Fills every button and keeps them all disabled for 0.6 seconds. During that time, each frame
  /// it re-applies Cancel and OnCentor to the hovered button, so the highlight follows the settling
  /// scroll. Afterwards the buttons are enabled and battle input is switched on.
  /// </summary>
  IEnumerator OpenCoroutine() {
    vol_anime_.play();

    foreach(var icon in button_dic_) {
      // A wrap_index equal to the skill count gives button_index 0 in OnInitializeItem, so the
      // wheel opens centered on the attack slot.
      if(icon.Value.wrap_index == (target_.SkillParamList.Count)) {
        centor_on_child_.CenterOn(icon.Value.cached_transform_);
        break;
      }
    }

    foreach(var icon in button_dic_) {
      SetButton(icon.Value);
      icon.Value.ButtonDisable();
    }

    GameSystem.instance.sound_ctrl.PlaySE("se_bt_0019");

    float time = 0.0f;
    while(time < 0.6f) {
      time += Time.deltaTime;
      button_dic_[hovered_obj_.current_hovered_object_].Cancel();
      OnCentor(hovered_obj_.current_hovered_object_);
      yield return null;
    }

    foreach(var icon in button_dic_) {
      icon.Value.ButtonEnable();
    }

    button_dic_[hovered_obj_.current_hovered_object_].Cancel();

    SetExternalInput(true);
    GameSystem.instance.tutorial_system.Call_OnCommunicationEnded("BUTTON_APPEARED");

  }

  /// <summary>
  /// Slots run backwards as wrap_index rises. With two skills, wrap_index 0, 1, 2, 3 gives num 0,
  /// 1, 2, 0 and button_index 2, 1, 0, 2.
  /// </summary>
  void OnInitializeItem(GameObject go, int wrap_index, int real_index) {
    button_dic_[go].wrap_index = wrap_index;
    int num = (wrap_index % (target_.SkillParamList.Count + 1));
    button_dic_[go].button_index = target_.SkillParamList.Count - num;
    SetButton(button_dic_[go]);
  }

  void OnCentor() {
    OnCentor(hovered_obj_.current_hovered_object_);
  }

  /// <summary>
  /// Selects only target_obj and stores its slot in select_kind. It then sorts the list by
  /// wrap_index so that list positions follow scroll order.
  /// </summary>
  void OnCentor(GameObject target_obj) {
    foreach(var icon in button_dic_) {
      icon.Value.Select(icon.Key == target_obj);
    }

    select_kind = button_dic_[target_obj].button_index;

    button_list_.Sort((a, b) => a.wrap_index - b.wrap_index);
    Color target_color = Color.white;
    target_color.a = 0.0f;
    int scroll_index = button_list_.IndexOf(button_dic_[target_obj]);

    List<int> target_index = new List<int>();
    // Wrapped positions of the buttons one before, two before and one after the centered button.
    // The loop gives the first SkillParamList.Count of them a transparent white target.
    target_index.Add(GetLoopCount(scroll_index - 1));
    target_index.Add(GetLoopCount(scroll_index - 2));
    target_index.Add(GetLoopCount(scroll_index + 1));

    for(int i = 0; i < target_.SkillParamList.Count; i++) {
      foreach(CommandBattleButtonControl icon in button_list_) {
        if(target_index[i] == icon.wrap_index) {
          icon.SetTargetColor(target_color);
        }
      }
    }

    // The sound and callBack_ fire only while the player drags. Centering done by code stays
    // silent.
    if(scrol_view_.isDragging) {
      GameSystem.instance.sound_ctrl.PlaySE("se_qu_00_000_65");
      if(callBack_ != null) {
        callBack_(select_kind);
      }
    }
  }

  /// <summary>
  /// Wraps an index by one lap. With 8 buttons, -1 gives 7, -2 gives 6 and 8 gives 0. It holds for
  /// inputs from -Count to 2*Count-1.
  /// </summary>
  int GetLoopCount(int count) {
    if(count < 0) {
      return button_list_.Count + (count);
    }

    if(count > button_list_.Count - 1) {
      return count - button_list_.Count;
    }

    return count;
  }

  /// <summary>
  /// Returns at once if the window is closed. Otherwise it disables the buttons, removes the retire
  /// handler that WindowActive added, and turns battle input off.
  /// </summary>
  public void WindowClose() {
    if(is_open == false) {
      return;
    }

    foreach(var icon in button_dic_) {
      icon.Value.ButtonDisable();
    }

    ui_control.menu_control.callBack_retire -= ui_control.battle_main.battle_state.OnRetire;
    ui_control.menu_control.Close();
    is_open = false;
    SetExternalInput(false);
    ui_control.kizuna_gauge_controller.KizunaGaugeClose();
    vol_anime_.reverse();
  }

  /// <summary>
  /// OnFinished runs once the centering ends and then removes itself.
  /// </summary>
  void DragStart() {
    button_dic_[hovered_obj_.current_hovered_object_].Select(true);
    centor_on_child_.onFinished += OnFinished;
  }

  /// <summary>
  /// OnTapButton sets this when a tap starts a centering. OnFinished reads it, then clears it.
  /// </summary>
  bool on_tap_ = false;

  void OnFinished() {
    centor_on_child_.onFinished -= OnFinished;
    if(on_tap_ == false) {
      foreach(var icon in button_dic_) {
        icon.Value.ButtonEnable();
      }
      button_dic_[hovered_obj_.current_hovered_object_].Cancel();
    } else {
      button_dic_[hovered_obj_.current_hovered_object_].OnEntor();
      if(callBack_ != null) {
        GameSystem.instance.tutorial_system.Call_OnCommunicationEnded("ON_SELECT_FINISHED");
        callBack_(-1);
      }
    }
    on_tap_ = false;
  }

  /// <summary>
  /// Tapping the centered button confirms it at once with callBack_(-1). Tapping another button
  /// centers on it and reports its index, and OnFinished then confirms it.
  /// </summary>
  void OnTapButton(GameObject button_obj) {
    //tutorial check
    if(GameSystem.instance.tutorial_system.disabled_skill_slots.Contains(button_dic_[button_obj].button_index)) {
      GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
      return;
    }


    SetExternalInput(false);
    GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
    foreach(var icon in button_dic_) {
      icon.Value.ButtonDisable();
    }

    if(hovered_obj_.current_hovered_object_ == button_obj) {
      button_dic_[hovered_obj_.current_hovered_object_].OnEntor();
      if(callBack_ != null) {
        GameSystem.instance.tutorial_system.Call_OnCommunicationEnded("ON_SELECT_FINISHED");
        callBack_(-1);
      }
      return;
    }

    on_tap_ = true;
    centor_on_child_.onFinished += OnFinished;
    select_kind = button_dic_[button_obj].button_index;
    centor_on_child_.CenterOn(button_obj.transform);

    if(callBack_ != null) {
      callBack_(select_kind);
    }
  }

  public void WaitTimeRender(bool render) {
    foreach(var icon in button_dic_) {
      icon.Value.WaitTimeRender(render);
    }
  }

  /// <summary>
  /// Index 0 is the attack. Index n uses SkillParamList[n-1], so index 2 shows the second skill.
  /// </summary>
  void SetButton(CommandBattleButtonControl button) {
    if(button.button_index == 0) {
      button.SetButton(target_.AttackParam, target_, wp_icon_dic_[target_.AttackParam]);
    } else {
      button.SetButton(target_.SkillParamList[button.button_index - 1], target_, wp_icon_dic_[target_.SkillParamList[button.button_index - 1]]);
    }
  }

  protected override void Start() {
    vol_anime_.OnTween += AlphaChange;
    scrol_view_.onDragStarted += DragStart;
    vol_anime_.reset();
    hovered_obj_.onHovered += OnCentor;
    base.Start();
  }

  void AlphaChange(float vol) {
    body_panel_.alpha = vol;
  }

  void SetExternalInput(bool active) {
    Tutorial.TutorialSystem tutorial = GameSystem.instance.tutorial_system;

    // While the newbie tutorial is returning from its mission, input stays off whatever is
    // requested.
    if(tutorial.is_newbie_tutorial && tutorial.is_returning_from_tutorial_mission) {
      active = false;
    }

    ui_control.order_icon_maanager.ButtonEnable(active);
    ui_control.battle_main.battle_debug_system.ActiveConditionManager(active);
    if(active) {
      ui_control.kizuna_gauge_controller.KizunaGaugeOpen();
      GameSystem.instance.debug_input_system.SetCallBackDebugStatus("EnemyAllDead", AllDead);
    } else {
      ui_control.kizuna_gauge_controller.KizunaGaugeClose();
      GameSystem.instance.debug_input_system.DeleteDebugStatus("EnemyAllDead");
    }
  }

  void AllDead(string dummy) {
    ui_control.battle_main.battle_state.AllEnemyDead();
  }

  /// <summary>
  /// asset_load makes the bundle load only once. The coroutine polls data.is_end each frame, then
  /// sets is_icon_load_, which releases every waiting icon_load_.
  /// </summary>
  IEnumerator AssetBundleLoad() {
    if(asset_load == true) {
      yield break;
    }
    asset_load = true;
    AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load;
    var data = new AssetsDataLoad.AssetsData {
      path = "AssetBundle/Icon/",
      name = "skillicon",
      is_platform = true,
      callback = LoadEnd,
    };

    StartCoroutine(assets_data_load.loadAsset(data));
    yield return null;

    while(true) {
      bool is_end = true;
      if(!data.is_end) {
        is_end = false;
      }
      if(is_end == true) {
        break;
      }
      yield return null;
    }
    is_icon_load_ = true;
  }

  /// <summary>
  /// A skill_id of 0 leaves icon_type empty, which gives id 0. An icon_type of "12" selects the
  /// texture named skill_command_icon_0012.
  /// </summary>
  IEnumerator icon_load_(MotionParam param) {
    StartCoroutine(AssetBundleLoad());

    while(!is_icon_load_) {
      yield return null;
    }

    Texture tex = null;
    int in_master_id = param.attack_data.skill_id;

    DictionaryDataSystem dictionary_ = GameSystem.instance.data_system.dictionary_data_system;
    string icon_type = string.Empty;
    if(in_master_id != 0) {
      icon_type = dictionary_.GetMotionAttackData(in_master_id).icon_type;
    }
    int icon_id = 0;
    if(icon_type != string.Empty) {
      icon_id = int.Parse(icon_type);
    }
    string file_name_ = string.Format("skill_command_icon_{0:D4}", icon_id);
    foreach(var texture in icon_asset_.assets_list) {
      if(texture is Texture) {
        Texture obj_ = texture as Texture;
        if(obj_.name == file_name_) {
          tex = obj_;
          break;
        }
      }
    }

    wp_icon_dic_.Add(param, tex);

  }

  void LoadEnd(AssetsDataLoad.AssetsData asset) {
    icon_asset_ = asset;
  }

  /// <summary>
  /// Removes this component's references to the icon dictionary and the loaded asset list.
  /// </summary>
  void OnDestroy() {
    wp_icon_dic_.Clear();
    if(icon_asset_ != null) {
      icon_asset_.assets_list.Clear();
    }
    icon_asset_ = null;
  }
}
