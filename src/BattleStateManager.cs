/*
 * Holds the battle's shared state and the nested states that run a battle turn by turn. Characters
 * sit in living and dead lists for each side plus boss_enemy_list, and DeadPlayer and DeadEnemy
 * move them between lists. action_chara_ is the current actor, taken from the timeline by
 * PushActionOrder or from actionKizunaOrder during a kizuna drive. A normal turn runs advance
 * calculation, before-condition checks, action routing, an attack state, the attack itself, turn
 * end, after-condition checks and the turn decision, which picks the next actor. Scene teardown
 * for results and retirement also lives here.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using tm.Extensions;
using UnityEngine;

public partial class BattleStateManager : StateContextBase<BattleStateManager, BattleStateManager.BattleInitializationState>
{
  [SerializeField] public GameObject gem_shop_prefab_;
  /// <summary>
  /// GameObjects switched together by UiSetActive; states add and remove entries to control which
  /// UI shows.
  /// </summary>
  [SerializeField][Space(15)] public System.Collections.Generic.List<GameObject> ui_object = new System.Collections.Generic.List<GameObject>();
  [SerializeField] public BattleUIBase PrefHPGauge;
  [SerializeField] public BattleUIBase PrefHPGaugeBoss;
  [SerializeField] GameObject characterControlPrefab;
  [SerializeField][Space(15)] UnisonAttackStateManager unison_attack_state_;
  [SerializeField] BattleMain battle_main_;
  /// <summary>
  /// Living players; DeadPlayer moves one to dead_player_list.
  /// </summary>
  public List<CharacterControl> player_list = new List<CharacterControl>();
  /// <summary>
  /// Defeated players; still used for revival targeting, HP totals and backups.
  /// </summary>
  public List<CharacterControl> dead_player_list = new List<CharacterControl>();
  public List<CharacterControl> enemy_list = new List<CharacterControl>();
  public List<CharacterControl> dead_enemy_list = new List<CharacterControl>();
  /// <summary>
  /// Boss enemies; in boss battles one dead member counts as victory.
  /// </summary>
  public List<CharacterControl> boss_enemy_list = new List<CharacterControl>();
  /// <summary>
  /// Character whose turn is running; most states read it from here.
  /// </summary>
  public CharacterControl action_chara_;
  private CharacterControl select_target_enemy_;
  /// <summary>
  /// Characters whose animations the enemy and bad-condition attack states wait on before
  /// attacking.
  /// </summary>
  public List<CharacterControl> target_character_list_ = new List<CharacterControl>();
  public List<CharacterControl> chain_action_list_ = new List<CharacterControl>();
  /// <summary>
  /// Queue of kizuna drive members, taken front first by PushKizunaActionOrder.
  /// </summary>
  public List<CharacterControl> actionKizunaOrder = new List<CharacterControl>();
  [SerializeField] BattleResourcesLoader resources_loader;
  [SerializeField] CharacterAiManager ai_manager_;
  AttributeDetermination attribute_determination_ = new AttributeDetermination();
  WeaponCompatibility weapon_advantage_ = new WeaponCompatibility();
  BattleBackGroundControl back_ground_ctrl;
  RequestActionControl request_action = new RequestActionControl();
  TargetMarkerManager targetMarkerManager;
  MapTouchSystemManager tapSystem;
  /// <summary>ダメージ表記用</summary>
  public int target_damage_;
  private bool select_target_;
  private bool set_target_end_;
  public bool passive_now;
  public MotionTarget last_target_;
  /// <summary>
  /// Set when a passive should run at the next turn decision; BattleTurnDecisionState consumes it
  /// and enemy actions clear it.
  /// </summary>
  public bool is_passive_reserve_;
  public CharacterControl passive_main_chara_;//パッシブを発動しているプレイヤー
  /// <summary>
  /// Name of the last state passed to PushState, without the outer class prefix.
  /// </summary>
  public string currentState;

  /// <summary>プレイヤー全体の座標の中心</summary>
  public Vector3 player_center_position
  {
    get
    {
      // Adds positions of entries whose dead flag is clear and divides by the list count; with no
      // living players it averages dead_player_list instead. e.g. two players at x=0 and x=2 give
      // x=1.
      Vector3 center = Vector3.zero;
      foreach (var v in player_list)
      {
        if (!v.CharaParam.dead)
        {
          center = center + v.ctrlTransform.position;
        }
      }

      if (player_list.Count <= 0)
      {
        foreach (var v in dead_player_list)
        {
          center = center + v.ctrlTransform.position;
        }

        return center / dead_player_list.Count;
      }
      return center / player_list.Count;
    }
  }

  /// <summary>エネミー全体の座標の中心</summary>
  public Vector3 enemy_center_position
  {
    get
    {
      // Adds positions of entries whose dead flag is clear and divides by enemy_list.Count.
      Vector3 center = Vector3.zero;
      foreach (var v in enemy_list)
      {
        if (!v.CharaParam.dead)
        {
          center = center + v.ctrlTransform.position;
        }
      }

      return center / enemy_list.Count;
    }
  }

  public List<CharacterControl> GetAllPlayerList
  {
    get
    {
      // A new list each call, living players first then dead; sorting or editing it leaves the
      // stored lists unchanged.
      var control = new List<CharacterControl>();
      for (int i = 0; i < player_list.Count; ++i)
      {
        control.Add(player_list[i]);
      }
      for (int i = 0; i < dead_player_list.Count; ++i)
      {
        control.Add(dead_player_list[i]);
      }
      return control;
    }
  }

  public List<CharacterControl> GetAllEnemyList
  {
    get
    {
      // A new list each call, living enemies first then dead, like GetAllPlayerList.
      var control = new List<CharacterControl>();
      for (int i = 0; i < enemy_list.Count; ++i)
      {
        control.Add(enemy_list[i]);
      }
      for (int i = 0; i < dead_enemy_list.Count; ++i)
      {
        control.Add(dead_enemy_list[i]);
      }
      return control;
    }
  }

  public CharacterAiManager ai_manager { get { return ai_manager_; } }

  public AttributeDetermination attribute_determination { get { return attribute_determination_; } }

  public WeaponCompatibility weapon_compatibility { get { return weapon_advantage_; } }

  public bool play_auto
  {
    // Stored on BattleMain, so the command state's MenuWait sees a change made by ChangeAutoPlay.
    get { return battle_main_.play_auto; }
    set { battle_main_.play_auto = value; }
  }

  public BattleMain battle_main { get { return battle_main_; } }

  public MayaCamera maya_camera { get { return battle_main_.maya_camera; } }

  public BattleModelRoot model_root { get { return battle_main_.model_root; } }

  public SkillNameManager skillNameManager { get { return battle_main_.ui_control.skill_name_manager; } }

  public CommandBattleMenuManager battle_menu { get { return battle_main_.ui_control.command_battle_menu_manager; } }

  public BattleEffectControl battle_effect { get { return battle_main_.effect_control; } }

  public BattleAnimeControl anime_contorol { get { return battle_main.ui_control.anime_control; } }

  public bool select_target { get { return select_target_; } set { select_target_ = value; } }

  public bool set_target_end { get { return set_target_end_; } set { set_target_end_ = value; } }

  public CharacterControl select_target_enemy { get { return select_target_enemy_; } set { select_target_enemy_ = value; } }

  /// <summary>
  /// Player-side fever flag read from kizuna gauge index 0.
  /// </summary>
  public bool GetPlayerFeverFlag { get { return GameSystem.instance.data_system.battle_data_system.kizuna_gauge[0].fever_flag; } }

  /// <summary>
  /// Each state calls this on entry: the tutorial system is told the state's type name, which is
  /// also recorded and logged.
  /// </summary>
  public void PushState<T>(T type) where T : StateBase<BattleStateManager>
  {
    GameSystem.instance.tutorial_system.Call_OnCommunicationEnded(typeof(T).Name);
    currentState = GetStateName<T>();
    Debug.Log(currentState);
  }

  public string GetStateName<T>() where T : StateBase<BattleStateManager>
  {
    // A nested type's name reads Outer+Inner, so removing the prefix leaves the bare state name.
    return typeof(T).ToString().Replace("BattleStateManager+", string.Empty);
  }

  public void AllEnemyDead()
  {
    // Backward iteration keeps indexes valid if Dead takes the character out of enemy_list.
    for (int i = enemy_list.Count - 1; i >= 0; --i)
    {
      enemy_list[i].Dead();
    }
    StartCoroutine(WaitCol());
  }

  IEnumerator WaitCol()
  {
    yield return null;
    battle_main.ui_control.command_battle_menu_manager.WindowClose();
    yield return new WaitForSeconds(1.0f);
    // Victory through AllEnemyDead goes straight to the result state, skipping the after-condition
    // checks.
    SetState<BattleResultState>();
  }

  public void UiSetActive(bool active)
  {
    foreach (var ui in ui_object)
    {
      ui.SetActive(active);
    }
  }

  /// <summary>
  /// Returns the side a motion target refers to relative to control: kinds above 1 are enemy-side,
  /// so Myself, CurrentTarget and CurrentSide give the control's own side and Target,
  /// DifferentRandom, SecondaryEffect and DifferentSide the opposite one. The side cases return the
  /// stored living lists themselves; All and any other target build a new combined list. control is
  /// only read in the side cases, so null is accepted with All.
  /// </summary>
  public List<CharacterControl> GetForceList(CharacterControl control, MotionTarget target)
  {
    switch (target) {
      case MotionTarget.Myself:
      case MotionTarget.CurrentTarget:
      case MotionTarget.CurrentSide: return (int)control.KIND > 1 ? enemy_list : player_list;
      case MotionTarget.Target:
      case MotionTarget.DifferentRandom:
      case MotionTarget.SecondaryEffect:
      case MotionTarget.DifferentSide: return (int)control.KIND > 1 ? player_list : enemy_list;
      case MotionTarget.All:
        List<CharacterControl> list = new List<CharacterControl>();
        foreach (var v in player_list)
        {
          list.Add(v);
        }
        foreach (var v in enemy_list)
        {
          list.Add(v);
        }
        return list;
    }

    var force_list = new List<CharacterControl>(player_list);
    force_list.AddRange(enemy_list);
    return force_list;
  }

  public List<CharacterControl> GetAliveForceList(CharacterControl control, MotionTarget target)
  {
    // Returns exactly what GetForceList returns for the same arguments.
    return GetForceList(control, target);
  }

  /// <summary>
  /// Adds max_hp_ of living and dead characters on one side; any other kind returns 0.
  /// </summary>
  public int CharacterTotalMaxHp(CharacterSimpleKind character_kind)
  {
    int total_max_hp = 0;
    switch (character_kind) {
      case CharacterSimpleKind.kPlayer:
        for (int i = 0; i < player_list.Count; ++i)
        {
          total_max_hp = total_max_hp + player_list[i].CharaParam.max_hp_;
        }
        for (int i = 0; i < dead_player_list.Count; ++i)
        {
          total_max_hp = total_max_hp + dead_player_list[i].CharaParam.max_hp_;
        }
        break;
      case CharacterSimpleKind.kEnemy:
        for (int i = 0; i < enemy_list.Count; ++i)
        {
          total_max_hp = total_max_hp + enemy_list[i].CharaParam.max_hp_;
        }
        for (int i = 0; i < dead_enemy_list.Count; ++i)
        {
          total_max_hp = total_max_hp + dead_enemy_list[i].CharaParam.max_hp_;
        }
        break;
    }
    return total_max_hp;
  }

  /// <summary>
  /// This sums the current hp_ of every character on the given side.
  /// </summary>
  public int CharacterTotalHp(CharacterSimpleKind character_kind)
  {
    int total_hp = 0;
    switch (character_kind) {
      case CharacterSimpleKind.kPlayer:
        for (int i = 0; i < player_list.Count; ++i)
        {
          total_hp = total_hp + player_list[i].CharaParam.hp_;
        }
        for (int i = 0; i < dead_player_list.Count; ++i)
        {
          total_hp = total_hp + dead_player_list[i].CharaParam.hp_;
        }
        break;
      case CharacterSimpleKind.kEnemy:
        for (int i = 0; i < enemy_list.Count; ++i)
        {
          total_hp = total_hp + enemy_list[i].CharaParam.hp_;
        }
        for (int i = 0; i < dead_enemy_list.Count; ++i)
        {
          total_hp = total_hp + dead_enemy_list[i].CharaParam.hp_;
        }
        break;
    }
    return total_hp;
  }

  /// <summary>ピンチかどうか</summary>
  public bool PinchHpCheck(CharacterControl target_character)
  {
    // pinch_hp_ is a percentage: max 1000 with pinch 30 gives 300, so hp at or below 300 counts as
    // a pinch.
    float pinch_hp = target_character.CharaParam.max_hp_ * (target_character.CharaParam.pinch_hp_ / 100f);
    if (target_character.CharaParam.hp_ <= pinch_hp)
    {
      return true;
    }

    return false;
  }

  /// <summary>ALLPartyピンチかどうか</summary>
  public bool ALLPinchHpCheck()
  {
    // True as soon as any living player is at or below its pinch threshold; an empty list gives
    // false.
    for (int i = player_list.Count - 1; i >= 0; --i)
    {
      float pinch_hp = player_list[i].CharaParam.max_hp_ * (player_list[i].CharaParam.pinch_hp_ / 100f);
      if (player_list[i].CharaParam.hp_ <= pinch_hp)
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// active true hides the models and HP gauges of all living characters except those in charas,
  /// and false shows them again; null charas affects everyone.
  /// </summary>
  public void EventCamera(bool active, List<CharacterControl> charas)
  {
    if (charas == null)
    {
      foreach (var v in GetForceList(null, MotionTarget.All))
      {
        v.model_root_.gameObject.SetActive(!active);
        if (v.HPGauge != null)
        {
          v.HPGauge.DisplayHPgauge(!active);
        }
      }
    }
    else
    {
      foreach (var v in GetForceList(null, MotionTarget.All))
      {
        if (charas.Contains(v) == false)
        {
          v.model_root_.gameObject.SetActive(!active);
          if (v.HPGauge != null)
          {
            v.HPGauge.DisplayHPgauge(!active);
          }
        }
      }
    }
  }

  public void ShakeCamera()
  {
    maya_camera.Shaker.Shake();
  }

  public void PushActionOrder()
  {
    // Takes the head of the timeline order as the actor and removes its entry; LINQ First throws
    // on an empty list, so the order must not be empty.
    action_chara_ = battle_main.battle_system_control.time_line_controller.order_control_list.First().character_control;
    battle_main.battle_system_control.time_line_controller.order_control_list.Remove(action_chara_.order_control);
  }

  public void DeadPlayer(CharacterControl in_ctrl)
  {
    // Moves a player from the living to the dead list and counts the death for abilities.
    player_list.Remove(in_ctrl);
    dead_player_list.Add(in_ctrl);
    GameSystem.instance.data_system.battle_data_system.ability_control.total_dead_player_count_++;
  }

  public void DeadEnemy(CharacterControl in_ctrl)
  {
    // Moves an enemy from the living to the dead list and counts the death for abilities.
    enemy_list.Remove(in_ctrl);
    dead_enemy_list.Add(in_ctrl);
    GameSystem.instance.data_system.battle_data_system.ability_control.total_dead_enemy_count_++;
  }

  public void PushKizunaActionOrder()
  {
    // Pops the front of actionKizunaOrder into action_chara_; the queue must not be empty.
    action_chara_ = actionKizunaOrder.First();
    actionKizunaOrder.Remove(action_chara_);
  }

  public void CharacterIdSortingOrder(List<CharacterControl> list_)
  {
    // Sorts in place by model ID, highest first.
    list_.Sort((CharacterControl data1, CharacterControl data2) =>
    { return data2.CharacterModelID - data1.CharacterModelID; }
    );
  }


  void ActionOrderAllRemove(List<CharacterControl> order_list)
  {
    // Removes entries from the back until the list is empty.
    for (int i = order_list.Count - 1; i >= 0; --i)
    {
      order_list.RemoveAt(i);
    }
  }

  /// <summary>状態異常のリクエストIDを設定</summary>
  public void SetRequestAction(CharacterControl character, DialogController.RequestActionID id_num)
  {
    request_action.SetRequestAction(character, (int)id_num);
  }

  /// <summary>全体用の状態異常のリクエストIDを設定</summary>
  public void SetAllRequestAction(List<CharacterControl> character_list, DialogController.RequestActionID id_num)
  {
    request_action.AllSetRequestAction(character_list, (int)id_num);
  }

  /// <summary>全体用の状態異常のリクエストIDのカウントを減らす</summary>
  public void SubtractAllResidualTurn(List<CharacterControl> character_list, List<CharacterControl> enemy_list)
  {
    request_action.SubtractALLResidualTurn(character_list, enemy_list);
  }


  /// <summary>状態異常のリクエストIDを確認</summary>
  public bool CheckRequestAction(CharacterControl character, int request_id)
  {
    return request_action.RequestActionCheck(character, request_id);
  }

  /// <summary>全体用の状態異常のリクエストIDを確認</summary>
  public bool AllCheckRequestAction(List<CharacterControl> character_list, int request_id)
  {
    return request_action.AllRequestActionCheck(character_list, request_id);
  }

  /// <summary>全体用の状態異常のリクエストIDを初期化</summary>
  public void RemoveAllRequestAction(List<CharacterControl> character_list, DialogController.RequestActionID id_num)
  {
    request_action.AllRemoveRequestAction(character_list, (int)id_num);
  }

  /// <summary>全体用の状態異常のリクエストIDを確認</summary>
  public void HealingRequestAction(List<CharacterControl> character_list, int request_id)
  {
    request_action.HealingRequestAction(character_list, request_id);
  }

  /// <summary>全体用の状態異常のリクエストIDが入っているキャラのリストを返す</summary>
  public System.Collections.Generic.List<CharacterControl> GetRequestHealingList(List<CharacterControl> character_list, int request_id)
  {
    return request_action.GetRequestActionList(character_list, request_id);
  }

  public void ChangeAutoPlay()
  {
    play_auto = !play_auto;
  }

  /// <summary>
  /// Logs, then despawns battle objects and after one frame asks the scene state to load the named
  /// scene; arena battles also destroy the background.
  /// </summary>
  public void SceneChange(string seane_name)
  {
    Debug.Log("BattleStateManager.SceneChange".Red());
    StartCoroutine(FadeWait(seane_name));
  }

  IEnumerator FadeWait(string seane_name)
  {
    var battle_data_system = GameSystem.instance.data_system.battle_data_system;

    Despawn();
    if (battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
    {
      back_ground_ctrl.Destroy();
    }

    yield return null;
    battle_main_.scene_state.setScene(seane_name);
  }

  public void OnRetire()
  {
    StartCoroutine(RetireWait());
  }

  /// <summary>
  /// Retires the battle: plays the lose animation, records kRETIRE and the end result, clears
  /// sounds, picks the result scene by battle type, tears down pools and objects, then changes
  /// scene.
  /// </summary>
  IEnumerator RetireWait()
  {
    var game_system = GameSystem.instance;
    UiSetActive(false);
    anime_contorol.PlayResultLose();
    while (true)
    {
      if (anime_contorol.is_result_lose_end)
      {
        break;
      }
      yield return null;
    }
    game_system.now_loading.play();

    string seane_name = string.Empty;
    var battle_data_system = game_system.data_system.battle_data_system;
    var quest_data_system = game_system.data_system.quest_data_system;
    var sound_ctrl = game_system.sound_ctrl;

    // The result is set before BattleEndResultSet, so the result controller sees a retirement.
    battle_data_system.battle_result.result = BattleDataSystem.BATTLE_RESULT.kRETIRE;
    battle_main_.battle_system_control.battle_result_controller.BattleEndResultSet(this);

    if (battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
    {
      sound_ctrl.SoundDataClear("sound_quest");
    }

    for (int i = 0; i < battle_data_system.battle_party.param_list.Count; ++i)
    {
      string voice_name = "vo_battle_" + battle_data_system.battle_party.param_list[i].CharacterModelID.ToString("D4");
      sound_ctrl.SoundDataClear(voice_name);
    }

    sound_ctrl.SoundDataClear("vo_battle_1005");

    if (battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.QUEST)
    {
      seane_name = "QuestResult";
    }

    if (battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
    {
      if (game_system.data_system.arena_system.Enemy_Type == ArenaSystem.ENEMY_TYPE.NORMAL)
      {
        seane_name = "ArenaResult";
      }
      else if (game_system.data_system.arena_system.Enemy_Type == ArenaSystem.ENEMY_TYPE.kBOSS)
      {
        seane_name = "BossArenaResult";
      }
    }

    if (battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
    {
      game_system.data_system.speedrun_system.result_type_ = SpeedrunResultType.Retire;
      // A speed-run retirement replaces whatever scene was chosen above.
      seane_name = "SpeedrunResult";
    }

    // Retirement destroys the background and clears the background, character and menu pools
    // before Despawn.
    back_ground_ctrl.Destroy();
    game_system.pool_system.DespawnAll("BackGround");
    game_system.pool_system.DespawnAll("Character");
    game_system.pool_system.DespawnAll("Menu");
    Despawn();

    quest_data_system.End();
    game_system.now_loading.play();
    game_system.scene_ctrl.setScene(seane_name, null, false);
  }

  /// <summary>
  /// Releases effects, clears UI, deactivates the background, removes drop boxes and PvP links from
  /// every enemy, despawns player models and clears the quest pools.
  /// </summary>
  void Despawn()
  {
    var game_system = GameSystem.instance;
    battle_effect.Release();
    battle_main.ui_control.SceneChange();
    back_ground_ctrl.back_ground_active = false;

    var enemy_list = battle_main.battle_state.GetAllEnemyList;
    for (int i = 0; i < GetAllEnemyList.Count; ++i)
    {
      enemy_list[i].drop_model_control.DestroyDropTreasureBox();
      enemy_list[i].PvPLingDelete();
    }

    GameSystem.instance.pool_system.DespawnAll("DropItem");

    foreach (var chara in GetAllPlayerList)
    {
      chara.resources_manager_.CharacterDespawn();
    }
    game_system.pool_system.DespawnAll("QuestResult");
    game_system.pool_system.DespawnAll("QuestMenu");
  }
  
  /// <summary>
  /// Closes the menu, disables camera view control, marks the current actor as the only unison main
  /// player, and enters BattleKizunaDriveStartState.
  /// </summary>
  public void StartKizunaDrive()
  {
    GameSystem game_system = GameSystem.instance;
    game_system.sound_ctrl.PlaySE("se_bt_0020");
    battle_menu.WindowClose();
    maya_camera.view_ctrl.enabled = false;
    foreach (var player in player_list)
    {
      player.unison_attack_main_ = false;
    }

    action_chara_.unison_attack_main_ = true;
    SetState<BattleKizunaDriveStartState>();

  }

  public void SetAllHeatUpEffect(List<CharacterControl> player_list, bool flag)
  {
    StartCoroutine(SetFerverAura(player_list, flag));
  }
  /// <summary>
  /// Sorts the given list by player_number in place, so passing player_list reorders it, then from
  /// the highest number down switches each aura every 0.2 seconds, fading the body color over 20
  /// frames.
  /// </summary>
  IEnumerator SetFerverAura(List<CharacterControl> player_list, bool flag)
  {
    float AuraRenderWait = 0.2f;
    player_list.Sort(
      (CharacterControl a, CharacterControl b) =>
      { return a.player_number - b.player_number; }
    );
    Color ChengeColor = new Color(0.88235295f, 0.88235295f, 0.6666667f, 1.0f);
    for (int i = player_list.Count - 1; i >= 0; --i)
    {
      yield return new WaitForSeconds(AuraRenderWait);
      player_list[i].SetFerverAura(flag);
      if (flag == true)
      {
        // Turning on fades from white toward the tint with a sound; turning off fades back to
        // white.
        StartCoroutine(SetColor(player_list[i], Color.white, ChengeColor, 20.0f));

        GameSystem game_system = GameSystem.instance;
        game_system.sound_ctrl.PlaySE("se_bt_0015");
      }
      else
      {
        StartCoroutine(SetColor(player_list[i], ChengeColor, Color.white, 20.0f));
      }
    }
  }

  IEnumerator SetColor(CharacterControl character, Color start, Color end, float frame)
  {
    bool is_end = false;
    float count = 0;
    // Each frame adds (end - start) / frame per channel, so with frame 20 the color reaches end
    // after 20 steps; alpha never changes.
    Color add_color = new Color((end.r - start.r) / frame, (end.g - start.g) / frame, (end.b - start.b) / frame, 0);
    while (is_end == false)
    {
      start += add_color;
      character.SetBodyColor(start);
      if (frame == (count += 1))
      {
        is_end = true;
      }
      yield return null;
    }
  }

  #region BattleAdvanceCalculationState
  /// <summary>行動開始前の状態</summary>
  public class BattleAdvanceCalculationState : StateBase<BattleStateManager>
  {
    /// <summary>
    /// Runs before each action: counts the action unless a kizuna drive member is still queued,
    /// refreshes side counts, recalculates turn abilities and battle parameters for every living
    /// character, then moves to BattleBeforeConditionState.
    /// </summary>
    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      var game_system = GameSystem.instance;
      var ability_control = game_system.data_system.battle_data_system.ability_control;
      var parameter_caluclation = game_system.battle_calculation_system.parameter_caluclation;
      bool dead_changes_flags = false;//状態の変化を踏まえる

      if (context.battle_main_.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER)
        && context.actionKizunaOrder.Count >= 1)
      {
        // In player fever with drive members still queued, the action count is not raised.
        dead_changes_flags = true;
      }
      if (!dead_changes_flags)
        context.action_chara_.CharaParam.ability_basic_param.action_count_++;

      ability_control.player_count_ = context.player_list.Count;
      ability_control.enemy_count_ = context.enemy_list.Count;
      ability_control.dead_player_count_ = context.dead_player_list.Count;
      ability_control.dead_enemy_count_ = context.dead_enemy_list.Count;

      foreach (var chara in context.player_list)
      {
        ability_control.CalcAbilityTurn(chara, context.player_list);
        // Battle parameters are recomputed after the character's turn abilities.
        parameter_caluclation.SetBattleParameter(chara, false);
        chara.HPGauge.SetDebugText(chara);
      }

      foreach (var chara in context.enemy_list)
      {
        ability_control.CalcAbilityTurn(chara, context.enemy_list);
        parameter_caluclation.SetBattleParameter(chara, false);
        chara.HPGauge.SetDebugText(chara);
      }


      context.SetState<BattleBeforeConditionState>();

    }
  }
  #endregion


  #region BattleAfterConditionState
  /// <summary>
  /// 行動終了後の状態異常の条件
  /// </summary>
  public class BattleAfterConditionState : StateBase<BattleStateManager>
  {
    /// <summary>
    /// Steps in the order they are checked after an action; kPlayProduction waits for the camera
    /// and WaitTransition waits for the counter-attack callback.
    /// </summary>
    enum AfterTransition
    {
      kNone,
      kInit,
      kPlayProduction,
      kSUICIDE,
      kDRAIN_HITPOINT,
      kDIFFERENT_GUTS,
      kDIFFERENT_BOMB,
      kDIFFERENT_REFLECT_DAMAGE,
      kDIFFERENT_COUNTER_ATTACK,
      kGUTS,
      kDIFFERENT_REVIVAL_RESERVE,
      kDEAD_COUNTDOWN,
      kPOISON,
      kBURN,
      kBOMB,
      kREVIVAL_RESERVE,
      EndtoVictory,
      EndtoGameOver,
      WaitTransition,
      End
    }

    AfterTransition transiton = AfterTransition.kInit;

    AfterTransition next_transiton = AfterTransition.kInit;


    /// <summary>
    /// No PushState call here. During player fever every after-action check is skipped. Otherwise a
    /// finished battle jumps straight to victory or game over; when nothing ended only
    /// next_transiton is set to kInit and transiton keeps its value.
    /// </summary>
    public override void OnEnter(BattleStateManager context)
    {
      if (GameSystem.instance.data_system.battle_data_system.kizuna_gauge[0].fever_flag)
      {
        context.SetState<BattleTurnDecisionState>();
      }
      else
      {
        AfterTransition next_state = CheckAllDead(context);
        if (next_state == AfterTransition.kNone)
        {
          next_transiton = AfterTransition.kInit;
        }
        else {
          transiton = next_state;
        }
      }
    }

    public override void OnUpdate(BattleStateManager context)
    {
      switch (transiton) {
        case AfterTransition.kInit:
          transiton = AfterTransition.kSUICIDE;
          break;
        case AfterTransition.kPlayProduction:
          if (context.maya_camera.Wait == false)
          {
            context.maya_camera.Reset();
            // After each production the end check runs again; if the battle goes on, a dead actor
            // whose next step was poison, burn or bomb jumps to the revival check.
            AfterTransition next_state = CheckAllDead(context);
            if (next_state == AfterTransition.kNone)
            {
              AfterTransition next_state_dead_check = CheckDead(context);
              if (next_state_dead_check != AfterTransition.kNone)
              {
                next_transiton = next_state_dead_check;
              }
              transiton = next_transiton;
            }
            else 
            {
              transiton = next_state;
            }
          }
          break;
        case AfterTransition.kSUICIDE:
          // Suicide and drain come from the damage controller's results for the action just taken.
          if (context.battle_main.battle_system_control.damage_controller_.GetSuicideFlag())
          {
            context.battle_main.battle_system_control.condition_manager_.PlaySuicideProduction(context.action_chara_);
            transiton = AfterTransition.kPlayProduction;
            next_transiton = AfterTransition.kDRAIN_HITPOINT;
          }
          else
          {
            transiton = AfterTransition.kDRAIN_HITPOINT;
          }
          break;
        case AfterTransition.kDRAIN_HITPOINT:
          {
            int hp = context.battle_main.battle_system_control.damage_controller_.GetDrainHp();
            // Drain plays only when at least 1 HP was drained.
            if (hp >= 1)
            {
              context.battle_main.battle_system_control.condition_manager_.PlayDrainProduction(context.action_chara_, hp);
              transiton = AfterTransition.kPlayProduction;
              next_transiton = AfterTransition.kDIFFERENT_GUTS;
            }
            else
            {
              transiton = AfterTransition.kDIFFERENT_GUTS;
            }
          }
          break;
        case AfterTransition.kDIFFERENT_GUTS:
          // Target-side checks look only at the first entry of target_list; an empty list skips
          // them.
          if (context.battle_main.battle_system_control.target_list.Count <= 0)
          {
            transiton = AfterTransition.kDIFFERENT_BOMB;
          }
          else
          {
            CharacterControl control = context.battle_main.battle_system_control.target_list[0];
            // Guts plays only with the flag at kPlayed; the flag then becomes kInability and the
            // buff is removed, so it cannot fire again.
            if (
              control.CheckCondition(ConditionKind.kGUTS) &&
              control.GutsFlags == GutsFlagsKind.kPlayed
            )
            {
              control.GetManager.battle_main.battle_system_control.condition_manager_.PlayProduction(control, ConditionKind.kGUTS);
              control.GutsFlags = GutsFlagsKind.kInability;
              control.GetManager.battle_main.battle_system_control.condition_manager_.RemoveBuff(control, ConditionKind.kGUTS);
              transiton = AfterTransition.kPlayProduction;
              next_transiton = AfterTransition.kDIFFERENT_BOMB;
            }
            else
            {
              transiton = AfterTransition.kDIFFERENT_BOMB;
            }
          }
          break;
        case AfterTransition.kDIFFERENT_BOMB:
          // kDIFFERENT_BOMB has no check and passes straight on.
          transiton = AfterTransition.kDIFFERENT_REFLECT_DAMAGE;
          break;
        case AfterTransition.kDIFFERENT_REFLECT_DAMAGE:
          if (context.battle_main.battle_system_control.target_list.Count <= 0)
          {
            transiton = AfterTransition.kDIFFERENT_COUNTER_ATTACK;
          }
          else
          {
            CharacterControl control = context.battle_main.battle_system_control.target_list[0];
            if (
              control.CheckCondition(ConditionKind.kREFLECT_DAMAGE) == true
            )
            {
              // Reflect's production targets the actor rather than the reflecting target.
              control.GetManager.battle_main.battle_system_control.condition_manager_.PlayProduction(context.action_chara_, ConditionKind.kREFLECT_DAMAGE);
              transiton = AfterTransition.kPlayProduction;
              next_transiton = AfterTransition.kDIFFERENT_COUNTER_ATTACK;
            }
            else
            {
              transiton = AfterTransition.kDIFFERENT_COUNTER_ATTACK;
            }
          }
          break;
        case AfterTransition.kDIFFERENT_COUNTER_ATTACK:
          if (context.battle_main.battle_system_control.target_list.Count <= 0)
          {
            transiton = AfterTransition.kGUTS;
          }
          else
          {
            CharacterControl control = context.battle_main.battle_system_control.target_list[0];
            if (
              control.CheckCondition(ConditionKind.kCOUNTER_ATTACK) &&
              control.CharaParam.is_dead == false
            )
            {
              // The state waits in WaitTransition until the counter attack's callback sets
              // kPlayProduction, then resumes at kGUTS.
              next_transiton = AfterTransition.kGUTS;
              control.targetCtrl = context.action_chara_;
              control.CounterAttackStart(
                () =>
                {
                  CounterAttackEnd();
                }
              );
              context.battle_main.battle_system_control.SetDamage(control, true);
              transiton = AfterTransition.WaitTransition;
            }
            else
            {
              transiton = AfterTransition.kGUTS;
            }
          }
          break;
        case AfterTransition.kGUTS:
          // The actor's guts step plays no production of its own but still passes through the
          // kPlayProduction wait.
          if (
              context.action_chara_.CheckCondition(ConditionKind.kGUTS) &&
              context.action_chara_.GutsFlags == GutsFlagsKind.kPlayed
            )
          {
            context.action_chara_.GutsFlags = GutsFlagsKind.kInability;
            context.action_chara_.GetManager.battle_main.battle_system_control.condition_manager_.RemoveBuff(context.action_chara_, ConditionKind.kGUTS);
            transiton = AfterTransition.kPlayProduction;
            next_transiton = AfterTransition.kDIFFERENT_REVIVAL_RESERVE;
          }
          else
          {
            transiton = AfterTransition.kDIFFERENT_REVIVAL_RESERVE;
          }
          break;
        case AfterTransition.kDIFFERENT_REVIVAL_RESERVE:
          if (context.battle_main.battle_system_control.target_list.Count <= 0)
          {
            transiton = AfterTransition.kDEAD_COUNTDOWN;
          }
          else
          {
            CharacterControl control = context.battle_main.battle_system_control.target_list[0];
            // Revival for the target only runs when it is dead.
            if (
              control.CheckCondition(ConditionKind.kREVIVAL_RESERVE) &&
              control.CharaParam.is_dead == true
            )
            {
              control.GetManager.battle_main.battle_system_control.condition_manager_.PlayProduction(control, ConditionKind.kREVIVAL_RESERVE);
              transiton = AfterTransition.kPlayProduction;
              next_transiton = AfterTransition.kDEAD_COUNTDOWN;
            }
            else
            {
              transiton = AfterTransition.kDEAD_COUNTDOWN;
            }
          }
          break;
        case AfterTransition.kDEAD_COUNTDOWN:
          if (context.action_chara_.CheckCondition(ConditionKind.kDEAD_COUNTDOWN))
          {
            context.action_chara_.GetManager.battle_main.battle_system_control.condition_manager_.PlayProduction(context.action_chara_, ConditionKind.kDEAD_COUNTDOWN);
            transiton = AfterTransition.kPlayProduction;
            next_transiton = AfterTransition.kPOISON;
          }
          else
          {
            transiton = AfterTransition.kPOISON;
          }
          break;
        case AfterTransition.kPOISON:
          if (context.action_chara_.CheckCondition(ConditionKind.kPOISON))
          {
            context.action_chara_.GetManager.battle_main.battle_system_control.condition_manager_.PlayProduction(context.action_chara_, ConditionKind.kPOISON);
            transiton = AfterTransition.kPlayProduction;
            next_transiton = AfterTransition.kBURN;
          }
          else
          {
            transiton = AfterTransition.kBURN;
          }
          break;
        case AfterTransition.kBURN:
          if (context.action_chara_.CheckCondition(ConditionKind.kBURN))
          {
            context.action_chara_.GetManager.battle_main.battle_system_control.condition_manager_.PlayProduction(context.action_chara_, ConditionKind.kBURN);
            transiton = AfterTransition.kPlayProduction;
            next_transiton = AfterTransition.kBOMB;
          }
          else
          {
            transiton = AfterTransition.kBOMB;
          }
          break;
        case AfterTransition.kBOMB:
          if (
            context.action_chara_.CheckCondition(ConditionKind.kBOMB) == true
            )
          {
            context.action_chara_.GetManager.battle_main.battle_system_control.condition_manager_.PlayProduction(context.action_chara_, ConditionKind.kBOMB);
            transiton = AfterTransition.kPlayProduction;
            next_transiton = AfterTransition.kREVIVAL_RESERVE;
          }
          else
          {
            transiton = AfterTransition.kREVIVAL_RESERVE;
          }
          break;
        case AfterTransition.kREVIVAL_RESERVE:
          if (
            context.action_chara_.CheckCondition(ConditionKind.kREVIVAL_RESERVE) &&
            context.action_chara_.CharaParam.is_dead == true
          )
          {
            context.action_chara_.GetManager.battle_main.battle_system_control.condition_manager_.PlayProduction(context.action_chara_, ConditionKind.kREVIVAL_RESERVE);
            transiton = AfterTransition.kPlayProduction;
            next_transiton = AfterTransition.End;
          }
          else
          {
            transiton = AfterTransition.End;
          }
          break;
        case AfterTransition.EndtoVictory:
          // When an enemy acted last, the first living player becomes the actor, so the result
          // state plays its win camera and voice on a player.
          if (context.action_chara_.SimpleKind() == CharacterSimpleKind.kEnemy)
          {
            context.action_chara_ = context.player_list[0];
          }
          context.SetState<BattleStateManager.BattleResultState>();
          break;
        case AfterTransition.EndtoGameOver:
          context.SetState<BattleStateManager.BattleFailureState>();
          break;
        case AfterTransition.End:
          // Applies each recorded shield damage to its target and counts down the actor's buff
          // turns for the after phase before deciding the next turn.
          DamageController damage_controller = context.battle_main.battle_system_control.damage_controller_;
          for (int i = 0; i < damage_controller.damage_list.Count; ++i)
          {
            int shield_damage = damage_controller.damage_list[i].shield_damage;
            damage_controller.damage_list[i].target_character.UpdateShieldPower(shield_damage);
          }

          context.action_chara_.UpdateBuffTurn(DecrementType.After);
          context.SetState<BattleTurnDecisionState>();
          break;
      }
    }

    /// <summary>
    /// Counter-attack callback; the kPlayProduction step then waits on the camera and resumes at
    /// kGUTS.
    /// </summary>
    void CounterAttackEnd()
    {
      transiton = AfterTransition.kPlayProduction;
    }

    /// <summary>
    /// Game over has priority: an empty player list ends the battle even if enemies are gone too.
    /// In boss battles one dead boss is victory and enemy_list is not consulted.
    /// </summary>
    AfterTransition CheckAllDead(BattleStateManager context) {
      if (context.player_list.Count <= 0)
      {
        return AfterTransition.EndtoGameOver;
      }
      else if (GameSystem.instance.data_system.battle_data_system.type == BattleDataSystem.Type.Boss)
      {
        foreach (var v in context.boss_enemy_list)
        {
          if (v.CharaParam.is_dead)
          {
            return AfterTransition.EndtoVictory;
          }
        }
      }
      else if (context.enemy_list.Count <= 0)
      {
        return AfterTransition.EndtoVictory;
      }

      return AfterTransition.kNone;
    }

    /// <summary>
    /// Redirects only when the actor is dead and the pending step is poison, burn or bomb; e.g.
    /// dying during the countdown production skips poison, burn and bomb and goes to
    /// kREVIVAL_RESERVE.
    /// </summary>
    AfterTransition CheckDead(BattleStateManager context) {
      if (context.action_chara_.CharaParam.is_dead)
      {
        if (
        next_transiton == AfterTransition.kPOISON
        || next_transiton == AfterTransition.kBURN
        || next_transiton == AfterTransition.kBOMB
        )
        {
          return AfterTransition.kREVIVAL_RESERVE;
        }
      }
      return AfterTransition.kNone;
    }
  }
  #endregion

  #region CharacterAttackState
  /// <summary>攻撃行動直前の状態異常の条件</summary>
  public class AttackEndState : StateBase<BattleStateManager>
  {
    bool secondary_effect_flag;

    /// <summary>
    /// Ends the actor's turn: calls TurnEnd, hides markers, spends a limited turn unless the skill
    /// was a kizuna attack, records last_target_ for cross-side targets, updates treasure info and
    /// player action counts, sets the wait time, clears the chosen skill, then waits for the camera
    /// in a coroutine before BattleAfterConditionState.
    /// </summary>
    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      context.action_chara_.TurnEnd();
      Owner.targetMarkerManager.MarkerHide(true);
      context.last_target_ = MotionTarget.None;

      if (context.battle_main.battle_state.action_chara_.SelectSkill != null)
      {
        if (context.battle_main.battle_state.action_chara_.SelectSkill.skillKind != SkillKind.KizunaAttack)
        {
          // Kizuna attacks do not spend limited_turn; a turn with no chosen skill, e.g. a stun
          // turn, does.
          context.battle_main.battle_system_control.limited_turn -= 1;
        }
        if (context.battle_main.battle_state.action_chara_.SelectSkill.attackTarget == MotionTarget.SecondaryEffect)
        {
          secondary_effect_flag = true;
        }
        else
        {
          secondary_effect_flag = false;
        }

        if (context.action_chara_.targetCtrl != null)
        {
          // last_target_ is set only when the target is on the other side.
          if (context.action_chara_.CheckSameForceCharacterKind(context.action_chara_.targetCtrl.KIND) == false)
          {
            context.last_target_ = context.action_chara_.SelectSkill.attackTarget;
          }
        }
      }
      else
      {
        context.battle_main.battle_system_control.limited_turn -= 1;
      }
      context.battle_main.ui_control.tresure_info.SetTresureItemNumber(true, context);

      if (context.action_chara_.CheckPlayer())
      {
        context.battle_main.battle_system_control.battle_result_controller.total_player_action_count++;
      }

      // SetWaitTime runs while SelectChageSkill still holds this turn's charge skill.
      SetWaitTime(context);
      context.action_chara_.SelectSkill = null;
      // The charge skill is kept while chage_turn is non-zero, so the charge goes on next turn.
      if (context.action_chara_.order_control.chage_turn == 0)
      {
        context.action_chara_.SelectChageSkill = null;
      }

      context.StartCoroutine(state_col(context));
    }

    IEnumerator state_col(BattleStateManager context) 
    {
      if (secondary_effect_flag)
      {
        context.battle_main.battle_system_control.skill_camera_controller.SecondaryEffectSetCamera();
      }

      // Waits for any camera work, including the secondary effect camera, to finish.
      while (context.maya_camera.Wait) 
      {
        yield return null;
      }

      if (context.battle_main.ui_control.damage_sprite_manager != null)
      {
        context.battle_main.ui_control.damage_sprite_manager.DisplayCriticalLabel(false);
      }

      context.SetState<BattleStateManager.BattleAfterConditionState>();
    }

    /// <summary>
    /// Picks the wait-time rule: normal skill wait, charge wait, or the skip wait for a stored
    /// condition, which is then cleared. In player fever with no charge skill no wait time is set.
    /// </summary>
    void SetWaitTime(BattleStateManager context) 
    {
      if (context.action_chara_.SelectChageSkill == null)
      {
        if (!GameSystem.instance.data_system.battle_data_system.kizuna_gauge[0].fever_flag)
        {
          if (context.action_chara_.turn_skip_condition_ == ConditionKind.kNONE)
          {
            context.battle_main.battle_system_control.time_line_controller.SetSkillWaitTime();
          }
          else
          {
            context.battle_main.battle_system_control.time_line_controller.SetStunWaitTime(context.action_chara_, context.action_chara_.turn_skip_condition_);
            context.action_chara_.turn_skip_condition_ = ConditionKind.kNONE;
          }
        }
      }
      else
      {
        if (context.action_chara_.turn_skip_condition_ == ConditionKind.kNONE)
        {
          context.battle_main.battle_system_control.time_line_controller.SetWaitTimeChage();
        }
        else
        {
          context.battle_main.battle_system_control.time_line_controller.SetStunWaitTime(context.action_chara_, context.action_chara_.turn_skip_condition_);
          context.action_chara_.turn_skip_condition_ = ConditionKind.kNONE;
        }
      }

      context.battle_main.ui_control.order_icon_maanager.UpdateIcon(context.action_chara_);
    }
  }
  #endregion

  #region BadConditionAttackState
  /// <summary>
  /// 敵の攻撃スキルを選択してキャラの攻撃行動の状態に移行するステート。
  /// </summary>
  public class BadConditionAttackState : StateBase<BattleStateManager>
  {
    CharacterControl atack_chara;
    /// <summary>
    /// Stays true until every target stops animating; Attack then runs once.
    /// </summary>
    bool wait = true;

    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      atack_chara = context.action_chara_;
      // The AI picks a skill and target for a confused or charmed actor; the hit count resets only
      // when an enemy acts.
      context.ai_manager_.SetBadConditionTargetSkill(atack_chara);
      if (atack_chara.SimpleKind() == CharacterSimpleKind.kEnemy)
      {
        context.battle_main.ui_control.hit_count_manager.ResetHitCount();
      }
      Owner.battle_main.ui_control.navbar_controller.SetText(atack_chara.SelectSkill.SkillDescription);
    }

    public override void OnUpdate(BattleStateManager context)
    {
      if (wait)
      {
        // Returns early each frame while any target is still animating.
        foreach (CharacterControl chara in context.target_character_list_)
        {
          if (chara.BattleMotion.PlayigAnimation)
          {
            return;
          }
        }
        wait = false;
        Attack();
      }
    }

    void Attack()
    {
      Owner.maya_camera.Reset();
      Owner.SetState<CharacterAttackState>();
    }
  }
  #endregion

  #region BattleChainBonusState
  /// <summary>チェインボーナスを起こすステート</summary>
  public class BattleChainBonusState : StateBase<BattleStateManager>
  {
    enum ChainBonusTransition
    {
      kFRIENDSHIP_FIRE_MOVE,
      kSTART_ROULETTE,
      kWAIT_ROULETTE,
      kGET_ITEM,
      kWAIT,
      kEND,
      kENDWAIT
    }

    ChainBonusTransition transiton;
    float waitTime;

    /// <summary>
    /// Without chain bonus the passive starts at once and the state idles in kENDWAIT until
    /// PassiveEnd; with it, the friendship fire effect moves first and then the roulette runs.
    /// </summary>
    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);

      if (GameSystem.instance.data_system.user_param.skip_battle_motion == true)
      {
        context.maya_camera.SetSelectCameraAll();
      }

      GameSystem.instance.sound_ctrl.PlaySE("se_qu_00_000_55");

      context.battle_main.ui_control.order_icon_maanager.SetFriendshipEffect(true);

      if (context.battle_main.ui_control.chain_bonus_controller.EnabledChainBonus() == false)
      {
        context.battle_main.ui_control.passive_start_effect_controller.PassiveStartEffectInit();
        context.passive_main_chara_.PassiveStart(
          () =>
          {
            PassiveEnd();
          }
        );
        transiton = ChainBonusTransition.kENDWAIT;
      }
      else
      {
        context.battle_main.ui_control.order_icon_maanager.SetFriendshipFireEffect(context.passive_main_chara_);

        //炎エフェクトが有るときだけ
        transiton = ChainBonusTransition.kFRIENDSHIP_FIRE_MOVE;
        context.maya_camera.SetSelectCameraAll();
      }
    }

    public override void OnUpdate(BattleStateManager context)
    {
      switch (transiton)
      {
        case ChainBonusTransition.kFRIENDSHIP_FIRE_MOVE://炎エフェクトが有るときだけ
          if (context.battle_main.ui_control.order_icon_maanager.friendship_is_move == false)
          {
            transiton = ChainBonusTransition.kSTART_ROULETTE;
          }
          break;

        case ChainBonusTransition.kSTART_ROULETTE:
          context.battle_main.ui_control.chain_bonus_controller.Init(context);
          context.battle_main.battle_system_control.battle_result_controller.total_roulette_count++;
          context.battle_main.ui_control.chain_bonus_controller.RouletteStart();
          transiton = ChainBonusTransition.kWAIT_ROULETTE;
          break;

        case ChainBonusTransition.kWAIT_ROULETTE:
          if (context.battle_main.ui_control.chain_bonus_controller.item_getm_end)
          {
            transiton = ChainBonusTransition.kGET_ITEM;
          }
          break;

        case ChainBonusTransition.kGET_ITEM:
          context.battle_main.ui_control.chain_bonus_controller.GetItem();
          context.battle_main.ui_control.chain_bonus_controller.ItemReset();
          waitTime = 1.0f;
          transiton = ChainBonusTransition.kWAIT;
          break;

        case ChainBonusTransition.kWAIT:
          // Counts down one second from kGET_ITEM; once waitTime drops below zero the state moves
          // to kEND.
          if (waitTime >= 0)
          {
            waitTime -= Time.deltaTime;
          }
          else
          {
            transiton = ChainBonusTransition.kEND;
          }
          break;

        case ChainBonusTransition.kEND:
          context.battle_main.ui_control.tresure_info.SetTresureItemNumber(true, context);
          context.battle_main.ui_control.passive_start_effect_controller.PassiveStartEffectInit();
          context.passive_main_chara_.PassiveStart(
            () =>
            {
              PassiveEnd();
            }
          );
          transiton = ChainBonusTransition.kENDWAIT;
          break;
        case ChainBonusTransition.kENDWAIT:
          // Idles until the passive's callback calls PassiveEnd.
          break;
      }
    }

    /// <summary>
    /// Same end checks as the other states: no players loses, a dead boss or no enemies wins,
    /// otherwise the next action begins.
    /// </summary>
    void PassiveEnd()
    {
      Owner.battle_main.ui_control.order_icon_maanager.SetFriendshipEffect(false);
      Owner.battle_main.ui_control.passive_start_effect_controller.PassiveStartEffectDelete();
      if (Owner.player_list.Count <= 0)
      {
        Owner.SetState<BattleStateManager.BattleFailureState>();
        return;
      }
      else if (GameSystem.instance.data_system.battle_data_system.type == BattleDataSystem.Type.Boss)
      {
        foreach (var v in Owner.boss_enemy_list)
        {
          if (v.CharaParam.is_dead)
          {
            Owner.SetState<BattleStateManager.BattleResultState>();
            return;
          }
        }
      }
      else if (Owner.enemy_list.Count <= 0)
      {
        Owner.SetState<BattleStateManager.BattleResultState>();
        return;
      }
      Owner.SetState<BattleStateManager.BattleAdvanceCalculationState>();
    }
  }
  #endregion

  #region PlayerAttackState
  /// <summary>攻撃行動を決定する状態</summary>
  public class BattlePushNextActionState : StateBase<BattleStateManager>
  {
    /// <summary>
    /// Routes the actor to its attack state: confusion or charm go to BadConditionAttackState
    /// before the chain count is added; kinds 0 and 1 are players and go to automatic or command
    /// selection by play_auto; any other kind is an enemy.
    /// </summary>
    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      //状態異常で行動できない時
      if (
        context.action_chara_.CheckCondition(ConditionKind.kCONFUSION) ||
        context.action_chara_.CheckCondition(ConditionKind.kCHARM)
        )
      {
        context.SetState<BadConditionAttackState>();
        return;
      }
      context.battle_main.battle_system_control.time_line_controller.AddChainCount(context.action_chara_);

      if(GameSystem.instance.data_system.user_param.skip_battle_motion == true)
      {
        context.maya_camera.SetSelectCameraAll();
      }

      if ((int)context.action_chara_.KIND <= 1)
      {
        if (context.play_auto == true)
        {
          context.SetState<BattleStateManager.PlayerAttackState>();
        }
        else
        {
          context.SetState<BattleStateManager.PlayerAttackCommandState>();
        }
      }
      else
      {
        // Enemy actions clear the passive reservation.
        context.is_passive_reserve_ = false;
        context.SetState<BattleStateManager.EnemyAttackState>();
      }
    }
  }
  #endregion

  #region CharacterAttackState
  /// <summary>
  /// 攻撃しダメージを受ける状態。
  /// </summary>
  public class CharacterAttackState : StateBase<BattleStateManager>
  {
    CharacterControl atack_chara;
    bool chage_flag = false;
    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      atack_chara = context.action_chara_;
      // A provoking character replaces the target for Target-aimed Normal or Damage skills.
      CharacterControl same_force_character = atack_chara.CheckProvocationCharacter();
      if (atack_chara.SelectSkill.attackTarget == MotionTarget.Target)
      {
        if (atack_chara.SelectSkill.skillKind == SkillKind.Normal || atack_chara.SelectSkill.skillKind == SkillKind.Damage)
        {
          if (same_force_character != null)
          {
            atack_chara.targetCtrl = same_force_character;
          }
        }
      }

      // Charge bookkeeping: chage_turn 0 starts the charge time and 1 or more counts it down; the
      // check below reads chage_turn after these calls.
      if (context.action_chara_.SelectChageSkill != null)
      {
        if (context.action_chara_.order_control.chage_turn == 0)
        {
          context.battle_main.battle_system_control.time_line_controller.SetSkillChageTime();
        }
        else if (context.action_chara_.order_control.chage_turn >= 1)
        {
          context.battle_main.battle_system_control.time_line_controller.DecrementSkillChageTime();
        }
      }

      // With no charge pending the attack runs and AttackEnd fires when it completes; otherwise
      // the charge camera plays and OnUpdate ends the turn once the camera is idle.
      if (context.action_chara_.order_control.chage_turn <= 0)
      {
        chage_flag = false;
        SetDamage(context);
        if (context.action_chara_.CheckHumanModel == true)
        {
          PlayCharacterVoice(context.action_chara_);
        }

        if (context.battle_main.battle_system_control.damage_controller_.damage_list.Count >= 1)
        {
          context.battle_main.battle_system_control.dialog_controller_.SetAttackDialogText(context.action_chara_, context.battle_main.battle_system_control.target_list);
        }
        else
        {
          context.battle_main.battle_system_control.dialog_controller_.SetSubSkillDialogText(context.action_chara_, context.battle_main.battle_system_control.target_list);
        }
        context.battle_main.ui_control.order_icon_maanager.UpdateIcon(context.action_chara_);
      }
      else
      {
        context.battle_main.ui_control.order_icon_maanager.UpdateIcon(context.action_chara_);
        chage_flag = true;
        chageEnd(context.action_chara_);
      }
      // Sleeping targets lose sleep when hit.
      foreach (var v in context.battle_main.battle_system_control.target_list)
      {
        if (v.GetConditionList.Exists(x => x.Condition_Mark == ConditionKind.kSLEEP))
        {
          v.RemoveTargetbuff(ConditionKind.kSLEEP, false);
        }
      }
    }

    /// <summary>
    /// Chooses the voice type from the skill: Normal picks a clash voice if any target died,
    /// Efficacy picks by target side with heal or remove conditions giving the healing voice,
    /// KizunaAttack the single drive voice; other kinds play nothing.
    /// </summary>
    void PlayCharacterVoice(CharacterControl action_chara)
    {
      string character_num = action_chara.CharacterModelID.ToString("D4");
      BattleVoiceManager.SOUNDTYPE play_voice_type = BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON;
      MotionParam selectSkill = action_chara.SelectSkill; 
      if (selectSkill.skillKind == SkillKind.Normal)
      {
        var manager = action_chara.GetManager;
        bool enemy_dead = false;
        for (int i = 0; i < manager.enemy_list.Count; ++i)
        {
          if (action_chara.GetManager.battle_main.battle_system_control.damage_controller_.GetAnyDeadFlag())
          {
            enemy_dead = true;
            break;
          }
        }

        if (enemy_dead)
        {
          play_voice_type = BattleVoiceManager.SOUNDTYPE.ENEMY_CLASH;
        }
        else
        {
          play_voice_type = BattleVoiceManager.SOUNDTYPE.NORMAL_ATTACK;
        }

      }
      else if (selectSkill.skillKind == SkillKind.Efficacy)
      {
        switch (selectSkill.attackTarget)
        {
          case MotionTarget.Target:
          case MotionTarget.SecondaryEffect:
          case MotionTarget.DifferentSide:
            play_voice_type = BattleVoiceManager.SOUNDTYPE.SUBSKILL_ATTACK;
            break;
          case MotionTarget.CurrentTarget:
          case MotionTarget.CurrentSide:
            if (selectSkill.Healing_Hp > 0)//HP回復技
            {
              play_voice_type = BattleVoiceManager.SOUNDTYPE.SUBSKILL_HEALING;
            }

            // The first use condition overrides the healing check: Remove gives the healing voice,
            // anything else the buff voice.
            if (selectSkill.UseCnditionParam.Count > 0)
            {
              if (selectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Remove)
              {
                play_voice_type = BattleVoiceManager.SOUNDTYPE.SUBSKILL_HEALING;
              }
              else
              {
                play_voice_type = BattleVoiceManager.SOUNDTYPE.SUBSKILL_BUFF;
              }
            }
            break;

        }
      }
      else if (selectSkill.skillKind == SkillKind.KizunaAttack)
      {
        play_voice_type = BattleVoiceManager.SOUNDTYPE.KIZUNA_DRIVE_SINGLE_ATTACK;
      }

      if (play_voice_type != BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON)
      {
        GameSystem.instance.data_system.battle_data_system.voice_manager.Play(play_voice_type, character_num);
      }
    }

    /// <summary>
    /// Sets the targets, records the skill's conditions against each target, starts the attack
    /// motion with AttackEnd as callback, then computes damage.
    /// </summary>
    void SetDamage(BattleStateManager context)
    {
        context.battle_main_.battle_system_control.SetTarget(atack_chara);
        context.battle_main.battle_system_control.condition_manager_.ResetInfluencedCondition();
        {
          List<BattleParam.ConditionParam> list = new List<BattleParam.ConditionParam>(atack_chara.SelectSkill.UseCnditionParam);
          foreach (var v in list)
          {
            foreach (var v1 in context.battle_main.battle_system_control.target_list)
            {
              context.battle_main.battle_system_control.condition_manager_.SetInfluencedCondition(v1, v, atack_chara.CharaParam.ability_basic_param.condition_);
            }
          }
        }

      atack_chara.AttackStart(new System.Action(AttackEnd));
      if((context.action_chara_.GetManager.battle_main.battle_debug_system.GetDebugCharacterParamFlag() ||
         context.action_chara_.GetManager.battle_main.battle_debug_system.GetDebugCharacterResistanceFlag()))
      {
        debug_text(context);
      }
      context.battle_main.battle_system_control.SetDamage(atack_chara, true);
    }

    void AttackEnd()
    {
      Owner.SetState<AttackEndState>();
    }

    void chageEnd(CharacterControl target)
    {
      Owner.battle_main.battle_system_control.skill_camera_controller.SetConditionCamera(target, false);      
    }

    public override void OnUpdate(BattleStateManager context)
    {
      // Only charge turns end here; normal attacks end through AttackEnd.
      if (Owner.maya_camera.Wait == false && chage_flag)
      {
        Owner.SetState<AttackEndState>();
      }
    }

    void debug_text(BattleStateManager context)
    {
    }
  }
  #endregion

    #region EnemyAttackState
  /// <summary>
  /// 敵の攻撃スキルを選択してキャラの攻撃行動の状態に移行するステート。
  /// </summary>
  public class EnemyAttackState : StateBase<BattleStateManager>
  {
    CharacterControl atack_chara;
    bool wait = true;

    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      atack_chara = context.action_chara_;
      // The AI chooses skill and target before the description is shown.
      context.ai_manager_.SetTargetSkill(atack_chara);
      context.battle_main.ui_control.hit_count_manager.ResetHitCount();
      Owner.battle_main.ui_control.navbar_controller.SetText(atack_chara.SelectSkill.SkillDescription);
    }

    public override void OnUpdate(BattleStateManager context)
    {
      if (wait)
      {
        // Waits for every target's animation, as BadConditionAttackState does.
        foreach (CharacterControl chara in context.target_character_list_)
        {
          if (chara.BattleMotion.PlayigAnimation)
          {
            return;
          }
        }
        wait = false;
        Attack();
      }
    }

    void Attack()
    {
      Owner.maya_camera.Reset();
      Owner.SetState<CharacterAttackState>();
    }
  }
  #endregion

  #region PlayerAttackChageSkillState
  /// <summary>
  /// 特定の条件でチャージスキルを行動に挿入してキャラの攻撃行動の状態に移行するステート。
  /// </summary>
  public class PlayerAttackChageSkillState : PlayerAttackStateBase
  {
    /// <summary>
    /// Base OnEnter is not called, so the AI picks no skill; the next update moves straight to
    /// CharacterAttackState.
    /// </summary>
    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      atack_chara = context.action_chara_;
    }

    public override void OnUpdate(BattleStateManager context)
    {
      context.SetState<CharacterAttackState>();
    }
  }
  #endregion

  #region PlayerAttackState
  /// <summary>攻撃行動を決定する状態</summary>
  public class PlayerAttackState : PlayerAttackStateBase
  {
  }
  #endregion

  #region BattlePlayerAttackCommandState
  /// <summary>コマンド選択して行動を設定する。</summary>
  public class PlayerAttackCommandState : StateBase<BattleStateManager>
  {
    /// <summary>選択したアクションの対象した行動者</summary>
    CharacterControl atack_chara;
    /// <summary>治療対象となるキャラクターの参照</summary>
    CharacterControl target_player;
    /// <summary>敵の参照</summary>
    CharacterControl target_enemy;

    /// <summary>
    /// Coroutine of the current sub-step; StartStateCoroutine stops it before starting another.
    /// </summary>
    IEnumerator currentState;

    /// <summary>
    /// Menu index: 0 is the normal attack and n selects SkillParamList[n - 1].
    /// </summary>
    int select_index_;

    enum State
    {
      /// <summary>is コマンドメニュー上の状態</summary>
      MenuWait,
      /// <summary>コマンドを選択時のみ発生する状態</summary>
      OnSelect,
      /// <summary>指を選択時のみ発生する状態</summary>
      TargetSelect,
      /// <summary>ターゲット選択終了の状態</summary>
      SelectEnd
    }

    State current_state;

    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      atack_chara = context.action_chara_;

      //攻撃ターゲットが設定されていない場合
      if (atack_chara.targetCtrl == null)
      {
        // With no target, or a target that is a player or has no HP, the best-advantage enemy for
        // the attack attribute is chosen.
        atack_chara.targetCtrl = context.attribute_determination.GetBestAdvantageAttackTarget(atack_chara.CharaParam.attribute_attack_, context.enemy_list);
      }
      //負担先がいない場合
      else if (atack_chara.targetCtrl.CheckPlayer() || atack_chara.targetCtrl.CharaParam.hp_ <= 0)
      {
        atack_chara.targetCtrl = context.attribute_determination.GetBestAdvantageAttackTarget(atack_chara.CharaParam.attribute_attack_, context.enemy_list);
      }

      target_enemy = atack_chara.targetCtrl;

      context.maya_camera.SetSelectCameraAll();
      context.action_chara_.HPGauge.SetActorsCursor(true);
      context.battle_menu.WindowActive(atack_chara);
      // These subscriptions are removed in InputDeactive; onCancel adds them back.
      context.battle_menu.callBack_ += Onselect;
      context.tapSystem.OnTapGameObject += OnTap;
      TargetSelectStart(select_index_);
      current_state = State.MenuWait;
      StartStateCoroutine(context, MenuWait(context));
    }

    void StartStateCoroutine(BattleStateManager context, IEnumerator state_col)
    {
      if (currentState != null)
      {
        context.StopCoroutine(currentState);
      }
      currentState = state_col;
      context.StartCoroutine(currentState);
    }

    IEnumerator MenuWait(BattleStateManager context)
    {
      // Switching auto play on mid-selection hands the turn to PlayerAttackState.
      while (context.play_auto == false)
      {
        yield return null;
      }
      context.action_chara_.HPGauge.SetActorsCursor(false);
      Exit();
      context.SetState<PlayerAttackState>();
    }

    IEnumerator OnSelect(BattleStateManager context)
    {
      // Skills not aimed at a chosen ally start after 0.5 s; ally-targeted skills open player
      // selection instead.
      if (atack_chara.GetMotionParam(select_index_).attackTarget != MotionTarget.CurrentTarget)
      {
        yield return new WaitForSeconds(0.5f);
        InputDeactive();
        context.action_chara_.HPGauge.SetActorsCursor(false);
        Exit();
        context.SetState<CharacterAttackState>();
      }
      else
      {
        context.battle_menu.WindowClose();
        context.battle_menu.callBack_ -= Onselect;
        current_state = State.TargetSelect;

        // Revival skills with dead players frame the dead players; otherwise the living players,
        // sorted by player_number.
        if (CheckRebirthSkill(atack_chara.GetMotionParam(select_index_)) && context.dead_player_list.Count > 0)
        {
          var dead_chara = new List<CharacterControl>(context.dead_player_list);
          dead_chara.Sort((CharacterControl a, CharacterControl b) => { return a.player_number - b.player_number; });
          Vector3 pos = Vector3.zero;
          foreach (var data in dead_chara)
          {
            pos += data.ctrlTransform.position;
          }
          // Averages dead positions, e.g. two at x=0 and x=4 give x=2.
          pos /= dead_chara.Count;

          context.battle_main.ui_control.commandbattle_playerselect.SetSelectTarget(dead_chara[dead_chara.Count - 1].ctrlTransform, dead_chara[0].ctrlTransform, pos);
        }
        else
        {
          context.player_list.Sort((CharacterControl a, CharacterControl b) => { return a.player_number - b.player_number; });

          Vector3 pos = Owner.player_center_position;
          context.battle_main.ui_control.commandbattle_playerselect.SetSelectTarget(Owner.player_list[Owner.player_list.Count - 1].ctrlTransform, Owner.player_list[0].ctrlTransform, pos);
        }

        context.battle_main.ui_control.commandbattle_playerselect.call_back_ += onCancel;
        StartStateCoroutine(context, PlayerTargetSelect(context));
      }
    }

    void onCancel()
    {
      InputDeactive();
      Owner.battle_main.ui_control.commandbattle_playerselect.WindowClose();
      Owner.battle_menu.callBack_ += Onselect;
      Owner.tapSystem.OnTapGameObject += OnTap;
      Owner.battle_menu.WindowActive(atack_chara);
      select_index_ = 0;
      TargetSelectStart(select_index_);
      Owner.battle_main.ui_control.order_icon_maanager.SetGhostIcon(atack_chara, atack_chara.GetMotionParam(select_index_));
      current_state = State.MenuWait;
      StartStateCoroutine(Owner, MenuWait(Owner));
    }

    /// <summary>
    /// Idles until OnTap or onCancel starts another sub-step coroutine in its place.
    /// </summary>
    IEnumerator PlayerTargetSelect(BattleStateManager context)
    {
      while (true)
      {
        yield return null;
      }
    }

    /// <summary>
    /// -1 means the selection was confirmed; any other value previews that menu entry and
    /// retargets.
    /// </summary>
    void Onselect(int kind_)
    {
      if (kind_ == -1)
      {
        AttackStart();
      }
      else
      {
        Owner.battle_main.ui_control.order_icon_maanager.SetGhostIcon(atack_chara, atack_chara.GetMotionParam(kind_));
        TargetSelectStart(kind_);
      }
    }

    CharacterControl GetEffectiveTarget(List<CharacterControl> character_list, ConditionKind condition_kind, bool influenced)
    {
      List<CharacterControl> list = new List<CharacterControl>(character_list);
      // Sorts by hp_ / max_hp_ in integer division, so every character below full HP compares as 0
      // and full-HP ones as 1; e.g. 50/100 and 99/100 both give 0.
      list.Sort((CharacterControl a, CharacterControl b) => { return a.CharaParam.hp_ / a.CharaParam.max_hp_ - b.CharaParam.hp_ / b.CharaParam.max_hp_; });

      if (condition_kind == ConditionKind.kNONE)
      {
        return list[0];
      }

      for (int i = list.Count - 1; i >= 0; --i)
      {
        // Keeps only characters whose condition state equals influenced; if none remain, the first
        // of the original list is returned.
        if (list[i].CheckCondition(condition_kind) != influenced)
        {
          list.RemoveAt(i);
        }
      }

      if (list.Count > 0)
      {
        return list[0];
      }

      return character_list[0];
    }

    /// <summary>治療対象を返す</summary>
    CharacterControl GetUnhealthyFriend(MotionParam skill_param)
    {
      // Only the first use condition is looked at.
      ConditionKind condition_kind = ConditionKind.kNONE;
      bool influenced = false;
      foreach (var v in skill_param.UseCnditionParam)
      {
        influenced = v.use_purpose == UsePurposeType.Remove;
        condition_kind = v.condition_id;
        break;
      }

      // Revival skills target the first dead player.
      if (condition_kind == ConditionKind.kDEAD && Owner.dead_player_list.Count > 0)
      {
        return Owner.dead_player_list[0];
      }

      return GetEffectiveTarget(Owner.player_list, condition_kind, influenced);
    }

    void TargetSelectStart(int kind)
    {
      select_index_ = kind;
      SetTargetCharacter(atack_chara.GetMotionParam(select_index_));
    }

    /// <summary>vs攻撃のみ、AoE,主観対象攻撃用</summary>
    void SetTargetCharacter(MotionParam skill_param)
    {
      bool rebirth = CheckRebirthSkill(skill_param);

      Owner.battle_main.ui_control.navbar_controller.SetText(skill_param.SkillDescription);

      switch (skill_param.attackTarget)
      {
        case MotionTarget.Myself:
          target_player = atack_chara;
          Owner.targetMarkerManager.MarkerActive(target_player, false);
          break;
        case MotionTarget.CurrentSide:
          Owner.targetMarkerManager.AllMarkerActive(false, rebirth);
          break;
        case MotionTarget.CurrentTarget:
          // Ally-targeted skills reselect when the current ally does not fit: a revival skill
          // needs a dead ally, others a living one.
          if (target_player == null)
          {
            target_player = GetUnhealthyFriend(skill_param);
          }

          if (target_player.CharaParam.is_dead == false && rebirth != false)
          {
            target_player = GetUnhealthyFriend(skill_param);
          }
          else if (target_player.CharaParam.is_dead == true && rebirth == false)
          {
            target_player = GetUnhealthyFriend(skill_param);
          }

          Owner.targetMarkerManager.MarkerActive(target_player, rebirth);
          break;
        case MotionTarget.Target:
        case MotionTarget.SecondaryEffect:
          Owner.targetMarkerManager.MarkerActive(target_enemy, false);
          break;
        case MotionTarget.DifferentRandom:
        case MotionTarget.DifferentSide:
          Owner.targetMarkerManager.AllMarkerActive(true, rebirth);
          break;
      }
      SetAttackTarget(skill_param);
    }

    void SetAttackTarget(MotionParam skill_param)
    {
      // Normal and Damage skills hit target_enemy; other enemy-side skills pick an enemy from
      // their first condition when none is set.
      if (skill_param.skillKind == SkillKind.Normal || skill_param.skillKind == SkillKind.Damage)
      {
        atack_chara.targetCtrl = target_enemy;
      }
      else if (skill_param.attackTarget == MotionTarget.CurrentTarget)
      {
        atack_chara.targetCtrl = target_player;
      }
      else if (skill_param.attackTarget == MotionTarget.Myself)
      {
        atack_chara.targetCtrl = atack_chara;
      }
      else
      {
        if (target_enemy == null)
        {
          ConditionKind condition_kind = skill_param.UseCnditionParam[0].condition_id;
          target_enemy = GetEffectiveTarget(Owner.enemy_list, condition_kind, false);
        }
        atack_chara.targetCtrl = target_enemy;
      }
    }

    /// <summary>状態の条件からリヴァイヴと判定する。</summary>
    bool CheckRebirthSkill(MotionParam skill_param)
    {
      // True when any use condition removes kDEAD.
      if (skill_param.UseCnditionParam.Count == 0)
      {
        return false;
      }

      for (int i = 0; i < skill_param.UseCnditionParam.Count; ++i)
      {
        if (skill_param.UseCnditionParam[i].condition_id == ConditionKind.kDEAD && skill_param.UseCnditionParam[i].use_purpose == UsePurposeType.Remove)
        {
          return true;
        }
      }

      return false;
    }

    void OnTap(GameObject obj)
    {
      // Taps are ignored while a confirmed skill is starting.
      if (current_state == State.OnSelect)//タップ制限
      {
        return;
      }

      CharacterControl chara = null;
      if (obj != null)
      {
        var collider = obj.GetComponent<CharacterControlCollider>();
        chara = collider.control;
      }
      else
      {
        return;
      }

      MotionParam skill_param = atack_chara.GetMotionParam(select_index_);

      if (atack_chara.CheckSameForceCharacterKind(chara.KIND))
      {
        // Ally taps are rejected for attack targets above 4 and enemy taps for those at or below
        // 4.
        if ((int)skill_param.attackTarget > 4)
        {
          return;
        }

        if (skill_param.attackTarget == MotionTarget.Myself && chara != atack_chara)
        {
          return;
        }
        else
        {
          target_player = chara;
        }
      }
      else
      {
        if ((int)skill_param.attackTarget <= 4)
        {
          return;
        }
        if (target_enemy != chara)
        {
          // The tutorial is notified only when the enemy target actually changes.
          GameSystem.instance.tutorial_system.Call_OnCommunicationEnded("TARGET_ENEMY_CHANGED");
        }
        target_enemy = chara;
      }

      GameSystem.instance.sound_ctrl.PlaySE("se_bt_0016");
      SetTargetCharacter(atack_chara.GetMotionParam(select_index_));
      // In TargetSelect a tap confirms the ally and starts SelectEnd.
      if (current_state == State.TargetSelect)
      {
        if (skill_param.attackTarget != MotionTarget.CurrentSide)
        {
          Owner.targetMarkerManager.MarkerActive(target_player, false);
        }
        Owner.battle_main.ui_control.commandbattle_playerselect.WindowClose();
        current_state = State.SelectEnd;
        StartStateCoroutine(Owner, SelectEnd());
      }
    }

    /// <summary>
    /// Unhooks input, waits 0.6 s, then attacks.
    /// </summary>
    IEnumerator SelectEnd()
    {
      Owner.battle_main.ui_control.commandbattle_playerselect.call_back_ -= onCancel;

      Owner.tapSystem.OnTapGameObject -= OnTap;
      Owner.battle_main.ui_control.order_icon_maanager.DeleteGhostIcon();
      yield return new WaitForSeconds(0.6f);
      Owner.action_chara_.HPGauge.SetActorsCursor(false);
      Exit();
      Owner.SetState<CharacterAttackState>();
    }

    bool CheckAttackStart(MotionParam skill_param)
    {
      bool rebirth = CheckRebirthSkill(skill_param);

      if (atack_chara.targetCtrl.CharaParam.dead && !rebirth)
      {
        return false;
      }
      else if (atack_chara.targetCtrl.CharaParam.dead == false)
      {
        if (rebirth)
        {
          return false;
        }
      }

      if (select_index_ != 0)
      {
        if (skill_param.attackTarget == MotionTarget.CurrentTarget || skill_param.attackTarget == MotionTarget.CurrentSide)
        {
          if ((int)atack_chara.targetCtrl.KIND <= 1)
          {
            return true;
          }
        }
      }

      return false;
    }

    void AttackStart()
    {
      current_state = State.OnSelect;
      StartStateCoroutine(Owner, OnSelect(Owner));

      // select_index_ 0 selects AttackParam; e.g. index 2 selects SkillParamList[1].
      int atk_index = select_index_ - 1;

      if (atk_index >= 0)
      {
        atack_chara.SelectSkill = atack_chara.SkillParamList[atk_index];
      }
      else
      {
        atack_chara.SelectSkill = atack_chara.AttackParam;
      }

      Owner.battle_main.ui_control.navbar_controller.SetText(atack_chara.SelectSkill.SkillDescription);
    }

    /// <summary>
    /// Removes input hooks, stops the running sub-step coroutine and hides markers before the state
    /// is left.
    /// </summary>
    void Exit()
    {
      InputDeactive();
      if (currentState != null)
      {
        Owner.StopCoroutine(currentState);
        currentState = null;
      }

      Owner.targetMarkerManager.MarkerHide(true);
    }

    void InputDeactive()
    {
      Owner.battle_menu.WindowClose();
      Owner.tapSystem.OnTapGameObject -= OnTap;
      Owner.battle_menu.callBack_ -= Onselect;
      Owner.battle_main.ui_control.order_icon_maanager.DeleteGhostIcon();
    }
  }
  #endregion

  #region PlayerAttackFeverState
  /// <summary>攻撃行動を決定する状態</summary>
  public class PlayerAttackFeverState : PlayerAttackStateBase
  {
    /// <summary>
    /// Uses the base setup, then attacks at once without waiting for the actor's animation.
    /// </summary>
    public override void OnEnter(BattleStateManager context)
    {
      base.OnEnter(context);
      // Base OnEnter has already switched to BattleResultState here.
      if (context.enemy_list.Count <= 0)
      {
        return;
      }
      AttackStart();
    }

    public override void OnUpdate(BattleStateManager context)
    {

    }
  }
  #endregion

  #region PlayerAttackStateBase
  /// <summary>
  /// Shared automatic attack selection: the AI picks skill and target on entry, and OnUpdate
  /// attacks once the actor's animation stops. OnTargetSelectStart and OnTapEnemy let a second tap
  /// on the same enemy confirm.
  /// </summary>
  public class PlayerAttackStateBase : StateBase<BattleStateManager>
  {
    protected BattleStateManager context_;
    protected GameObject target_enemy_obj;
    protected CharacterControl target_enemy_;
    protected CharacterControl atack_chara;
    protected float update_time = 0;
    protected bool select = false;
    protected bool update = true;

    public override void OnEnter(BattleStateManager context)
    {
      // Called with this typed as PlayerAttackStateBase, so derived states such as
      // PlayerAttackState record the base class name.
      context.PushState(this);
      context_ = context;

      // With no enemies left this goes to the result screen and skips the rest of OnEnter.
      if (context.enemy_list.Count <= 0)
      {
        context.SetState<BattleResultState>();
        return;
      }

      atack_chara = context.action_chara_;
      context.ai_manager_.SetTargetSkill(atack_chara);
      target_enemy_ = atack_chara.targetCtrl;
    }

    public override void OnUpdate(BattleStateManager context)
    {
      if (atack_chara.BattleMotion.PlayigAnimation == false)
      {
        AttackStart();
      }
    }

    /// <summary>
    /// Sets up tap targeting on the current target; camera moves are skipped when battle motions
    /// are skipped.
    /// </summary>
    protected void OnTargetSelectStart()
    {
      if (GameSystem.instance.data_system.user_param.skip_battle_motion == false)
      {
        context_.maya_camera.Reset();
      }
      
      target_enemy_obj = target_enemy_.gameObject;
      context_.tapSystem.OnTapGameObject += OnTapEnemy;
      update_time = 0;
      if (GameSystem.instance.data_system.user_param.skip_battle_motion == false)
      {
        context_.maya_camera.SetSelectCamera();
      }
      context_.targetMarkerManager.MarkerActive(atack_chara.targetCtrl, false);
      select = true;
      update = true;

      if (atack_chara.targetCtrl == context_.select_target_enemy)
      {
        context_.targetMarkerManager.SetFollowMarker(Owner.select_target_enemy);
      }
    }

    protected void OnTapEnemy(GameObject enemy)
    {
      if (Owner.select_target || Owner.set_target_end)
      {
        Owner.select_target = false;
        Owner.set_target_end = false;
      }
      if (enemy == null)
      {
        return;
      }

      context_.select_target = true;
      context_.select_target_enemy = enemy.GetComponent<CharacterControlCollider>().control;

      context_.targetMarkerManager.SetFollowMarker(context_.select_target_enemy);

      GameSystem game_system = GameSystem.instance;
      game_system.sound_ctrl.PlaySE("se_bt_0016");

      // Tapping the already chosen enemy again confirms and attacks; another enemy becomes the new
      // choice.
      if (target_enemy_obj == enemy)
      {
        context_.tapSystem.OnTapGameObject -= OnTapEnemy;
        AttackStart();
      }
      else
      {
        target_enemy_obj = enemy;
        update_time = 0;
        context_.targetMarkerManager.MarkerActive(context_.select_target_enemy, false);
      }
    }

    protected void AttackStart()
    {
      Owner.targetMarkerManager.OffTargetFollowMarker();
      Owner.targetMarkerManager.MarkerHide(false);
      Owner.SetState<CharacterAttackState>();
    }
  }
  #endregion

  #region BattleKizunaDriveState
  /// <summary>絆ドライバーを行うステート</summary>
  public class UnisonAttackStartState : StateBase<BattleStateManager>
  {
   /// <summary>
   /// No PushState call; control passes to the unison attack manager until its callback runs.
   /// </summary>
   public override void OnEnter(BattleStateManager context)
    {
      battle_state_manager = context;

      context.unison_attack_state_.Play(
        () =>
        {
          End();
        }
      );
    }

    BattleStateManager battle_state_manager;

    /// <summary>
    /// Reactivates the game objects of stunned players, then ends the drive.
    /// </summary>
    void End()
    {
      foreach (var v in battle_state_manager.player_list)
      {
        if (v.CheckCondition(ConditionKind.kSTUN))
        {
          v.gameObject.SetActive(true);
        }

      }
      Owner.SetState<BattleKizunaDriveEndState>();

    }
  }
  #endregion
}
