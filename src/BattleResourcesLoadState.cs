/*
 * Loads everything the battle needs and builds both sides before handing off to BattleStartState.
 * OnEnter queues sound and voice banks, starts battle BGM, wires input components, registers UI
 * objects and starts ResousesLoadCoroutine. The coroutine loads the background, the 2D UI bundle
 * and effects, creates player and enemy controls (restoring HP, death and conditions from a backup
 * when backup_load_flags asks), waits until every model reports is_load, builds enemy skill data,
 * then waits on effect, icon and passive loads. backup_load_flags is consumed here: copied to the
 * timeline controller, then reset to kNONE_LOAD.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;

public partial class BattleStateManager
{
  /// <summary> バトルリソース読み込み ( 上記のコルーチンの次のステート )</summary>
  public class BattleResourcesLoadState : StateBase<BattleStateManager>
  {
    private GameSystem game_system_;
    private DataSystem data_system_;
    /// <summary>
    /// Characters of the enemy_identifier text; the Nth regular enemy sharing a name gets the Nth
    /// character as its identifier.
    /// </summary>
    private string identifier_list_ = string.Empty;
    /// <summary>
    /// Per enemy name, how many enemies of that name have been given an identifier so far.
    /// </summary>
    private Dictionary<string, int> enemy_identifier_index_dic = new Dictionary<string, int>();

    public override void OnEnter(BattleStateManager context)
    {
      context.PushState(this);
      game_system_ = GameSystem.instance;

      if (GameSystem.instance.tutorial_system.is_returning_from_tutorial_mission
        && GameSystem.instance.data_system.battle_data_system.battle_result.total_battle_count == 1)
      {
        // Returning from the tutorial mission on the first battle seeds the player gauge with 2.
        GameSystem.instance.data_system.battle_data_system.kizuna_gauge[0].kizuna_gauge_num = 2;
      }

      //バトル開始準備
      if (game_system_.text_manager.GetTextData("enemy_identifier") != null)
      {
        // When the text is missing this stays empty, and then no enemy gets an identifier.
        identifier_list_ = game_system_.text_manager.GetTextData("enemy_identifier").text;
      }

      data_system_ = game_system_.data_system;

      if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
      {
        game_system_.sound_ctrl.SoundDataLoadList("se/", "sound_quest");
      }

      for (int i = 0; i < data_system_.battle_data_system.battle_party.param_list.Count; ++i)
      {
        // Voice bank names pad the model ID to four digits, e.g. model 7 loads vo_battle_0007.
        string voice_name = "vo_battle_" + data_system_.battle_data_system.battle_party.param_list[i].CharacterModelID.ToString("D4");
        GameSystem.instance.sound_ctrl.SoundDataLoadList("voice/battle/", voice_name);
      }

      string enemy_voice_name = "vo_battle_1005";
      GameSystem.instance.sound_ctrl.SoundDataLoadList("voice/battle/", enemy_voice_name);
      if (GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
      {
        if (GameSystem.instance.data_system.arena_system.Enemy_Type == ArenaSystem.ENEMY_TYPE.NORMAL)
        {
          // Normal arena opponents also need voices: the costume's character_id_ mod 100 picks the
          // bank, e.g. 1203 gives 3 and vo_battle_0003.
          foreach (var v in data_system_.arena_system.battle_pvpenemy_equip_data)
          {
            int costume_id = v.costume_.id;
            var dicedt = data_system_.dictionary_data_system.GetCostumeDictionary(costume_id);
            int last_digit = dicedt.character_id_ % 100;
            string pvp_enemy_voice_name = "vo_battle_" + last_digit.ToString("D4");
            GameSystem.instance.sound_ctrl.SoundDataLoadList("voice/battle/", pvp_enemy_voice_name);
          }
        }

      }

      data_system_.battle_data_system.voice_manager.VoiceListSet();

      // A BGM ID of 0 starts no battle BGM; otherwise the ID is padded to five digits, e.g. 42
      // gives bgm_battle_00042.
      if (data_system_.data_param.battle_bgm_id != 0)
      {
        string bgm_name = "bgm_battle_";
        bgm_name += data_system_.data_param.battle_bgm_id.ToString("D5");
        GameSystem.instance.sound_ctrl.FadeBGMIn("bgm", "bgm/", bgm_name, true, 15.0f);
      }

      game_system_.button_system.state = ButtonState.All;

      game_system_.now_loading.play();

      // tapSystem and targetMarkerManager are looked up here; the command and attack states later
      // subscribe to tapSystem.OnTapGameObject, so this must run first.
      context.tapSystem = context.maya_camera.gameObject.GetComponent<MapTouchSystemManager>();
      context.targetMarkerManager = context.GetComponent<TargetMarkerManager>();
      AddBattleStateManagerUIGmaeObject(context);
      context.battle_main.battle_system_control.Init(context);
      // Registered UI stays hidden through loading; BattleStartState or BattleBossStartState turns
      // it back on.
      context.UiSetActive(false);
      context.StartCoroutine(ResousesLoadCoroutine(context));
    }

    /// <summary>
    /// Only objects added to ui_object are switched by UiSetActive; unlisted UI keeps its own
    /// state.
    /// </summary>
    void AddBattleStateManagerUIGmaeObject(BattleStateManager context)
    {
      context.ui_object.Add(context.battle_main.ui_control.battle_speed_control.gameObject);
      context.ui_object.Add(context.battle_main.ui_control.menu_control.gameObject);
      context.ui_object.Add(context.battle_main.ui_control.tresure_info.gameObject);
      context.ui_object.Add(context.battle_main.ui_control.wave_info.gameObject);
      context.ui_object.Add(context.battle_main.ui_control.friends_status_info.gameObject);
      context.ui_object.Add(context.battle_main.ui_control.battle_log_manager.body_.gameObject);
      context.ui_object.Add(context.battle_main.ui_control.command_battle_menu_manager.body_);
      context.ui_object.Add(context.battle_main.ui_control.kizuna_gauge_controller.body);
      // The enemy kizuna gauge is registered only in non-boss arena battles without chain bonus;
      // elsewhere UiSetActive never touches it.
      if (!context.battle_main.ui_control.chain_bonus_controller.EnabledChainBonus()
          && data_system_.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA
          && data_system_.battle_data_system.type != BattleDataSystem.Type.Boss)
      {
        context.ui_object.Add(context.battle_main.ui_control.kizuna_gauge_controllerenemy.body);
      }
      context.ui_object.Add(context.battle_main.ui_control.order_icon_maanager.body_object);
      context.ui_object.Add(context.battle_main.ui_control.navbar_controller.gameObject);
      context.ui_object.Add(context.battle_main.ui_control.chain_bonus_controller.gameObject);
      context.ui_object.Add(context.battle_main.ui_control.skill_information_controller.gameObject);
      context.ui_object.Add(context.battle_main.ui_control.hit_count_manager.gameObject);
    }

    IEnumerator ResousesLoadCoroutine(BattleStateManager context)
    {
      //背景
      game_system_.backup_system.battle_backup_system_.LoadParam();
      //プレイヤーのスペック
      BattleParam.CharacterParty param_list = data_system_.battle_player_party;

      // The background control comes from the data system and is kept on the manager for teardown
      // in SceneChange and retirement.
      context.back_ground_ctrl = data_system_.battle_data_system.back_ground_ctrl;
      if(data_system_.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
      {
        // Arena battles override the floor ID before the background loads.
        data_system_.battle_data_system.battle_floor_id = 131900101;
      }
      context.back_ground_ctrl.BattleBackGroundLoad();
      // Background, effects and characters are each polled once per frame until they report done.
      while (!context.back_ground_ctrl.is_end)
      {
        yield return null;
      }

      context.back_ground_ctrl.back_ground_active = true;
      // The 2D UI bundle load is awaited fully before effects are checked.
      yield return context.StartCoroutine(LoadAssetBundleFor2DUI(context));//2DUIロード

      //エフェクトデータ
      while (!context.battle_effect.load_end)
      {
        yield return null;
      }

      //キャラデータのロード
      LoadPlayerCharacterModel(context, param_list);
      // Players are created first, so enemy backups can resolve a condition's Employer among
      // players through GetEmployerSearch.
      LoadEnemyCharacterModel(context);

      // Loops until every living and dead character on both sides has is_load set; one unloaded
      // model keeps the whole wait going.
      while (true)
      {
        bool load = false;
        foreach (var chara in context.player_list)
        {
          if (chara.resources_manager_.is_load == false)
          {
            load = true;
          }
        }

        foreach (var chara in context.dead_player_list)
        {
          if (chara.resources_manager_.is_load == false)
          {
            load = true;
          }
        }

        foreach (var chara in context.enemy_list)
        {
          if (chara.resources_manager_.is_load == false)
          {
            load = true;
          }
        }

        foreach (var chara in context.dead_enemy_list)
        {
          if (chara.resources_manager_.is_load == false)
          {
            load = true;
          }
        }

        if (load == false)
        {
          break;
        }
        yield return null;
      }

      // Enemy skill data reads each model's animator controller, so it is built only after every
      // model has loaded.
      foreach (var chara in context.enemy_list)
      {
        InstanceEnemySkillData(chara);
        context.battle_main.ui_control.command_battle_menu_manager.IconLoad(chara.AttackParam);
        foreach (var skill in chara.SkillParamList)
        {
          context.battle_main.ui_control.command_battle_menu_manager.IconLoad(skill);
        }
      }

      // Effect loading starts here, after InstanceEnemySkillData has added arena effect names with
      // AddList, and is awaited further down.
      data_system_.battle_data_system.effect_resources_manager.Load();

      // Dead bodies are shown for players flagged is_dead inside the living list as well as for
      // everyone in the dead list.
      foreach (var chara in context.player_list)
      {
        if (chara.CharaParam.is_dead)
        {
          chara.SetDeadBodyActive(true);
        }
      }

      foreach (var chara in context.dead_player_list)
      {
        chara.SetDeadBodyActive(true);
      }

      for (int i = 0; i < context.dead_enemy_list.Count; ++i)
      {
        context.dead_enemy_list[i].SetDeadBodyActive(true);
      }

      if (data_system_.battle_data_system.type == BattleDataSystem.Type.Boss)
      {
        // AddBossEnemyList fills boss_enemy_list from enemy_list only when
        // InitEnemyCharacterControl found no kBoss enemy.
        AddBossEnemyList(context);
      }

      SetKizunaGauge(context);
      context.battle_main.ui_control.tresure_info.InitBattleTypeRender();
      context.battle_main.ui_control.wave_info.Init();
      // A full or quest backup restores battle-wide state once characters exist.
      if (game_system_.backup_system.backup_load_flags == BackupSystem.BACKUP_SYSTEM_LOAD.kALL_LOAD ||
        game_system_.backup_system.backup_load_flags == BackupSystem.BACKUP_SYSTEM_LOAD.kQUEST_LOAD)
      {
        GameSystem.instance.backup_system.battle_backup_system_.LoadBattleMainBackup(context);
      }

      context.battle_main.ui_control.tresure_info.SetTresureItemNumber(false, context);
      // The timeline controller receives the flags before the reset below, after which every later
      // read sees kNONE_LOAD.
      context.battle_main.battle_system_control.time_line_controller.backup_load_flags = game_system_.backup_system.backup_load_flags;
      game_system_.backup_system.backup_load_flags = BackupSystem.BACKUP_SYSTEM_LOAD.kNONE_LOAD;

      while (!data_system_.battle_data_system.effect_resources_manager.is_load)
      {
        yield return null;
      }

      while(!context.battle_main.ui_control.command_battle_menu_manager.is_icon_load)
      {
        yield return null;
      }
      while (!data_system_.battle_data_system.resources_manager_.passive_skill_is_load)
      {
        yield return null;
      }
      while (!context.battle_effect.load_all_end)
      {
        yield return null;
      }
      game_system_.now_loading.stop();

      Fade.instance.reset_speed();
      context.SetState<BattleStartState>();
    }

    void SetKizunaGauge(BattleStateManager context)
    {
      context.battle_main.ui_control.kizuna_gauge_controller.VariableInitHeatup();
    }


    /// <summary>
    /// Creates one control per party entry in order, so player_number and the position slot equal
    /// the entry index; the last argument is the party size minus one, which picks the position
    /// table for that size.
    /// </summary>
    void LoadPlayerCharacterModel(BattleStateManager context, BattleParam.CharacterParty param_list)
    {
      int count = 0;
      foreach (var pl in param_list.param_list)
      {
        CharacterControl control = InstanceCharacterControl(context, pl, count,param_list.param_list.Count - 1);

        context.battle_main.ui_control.command_battle_menu_manager.IconLoad(control.AttackParam);
        foreach (var skill in control.SkillParamList)
        {
          context.battle_main.ui_control.command_battle_menu_manager.IconLoad(skill);
        }
        //パッシブスキルロード
        if (control.PassiveAction != null)
        {
          data_system_.battle_data_system.resources_manager_.PassiveControlerLoad(control.PassiveAction.skill_motion_id);
        }


        //プレイヤーはとんだ瞬間行動可能なので行動予測に入れる
        if (pl.hp_ > 0)
        {
          // Only entries with HP above zero enter the initial timeline order.
          Owner.battle_main.battle_system_control.time_line_controller.InitOrder(control);
        }

        // Model creation runs as a coroutine; ResousesLoadCoroutine waits on the control's is_load
        // flag.
        context.StartCoroutine(context.resources_loader.CreateCharacter(control));
        count++;
      }

      var game_system = this.game_system_;
      // A full backup restores each player's wait time and conditions, matched by player_number;
      // the condition arrays are read in parallel by index j.
      if (game_system.backup_system.backup_load_flags == BackupSystem.BACKUP_SYSTEM_LOAD.kALL_LOAD)
      {
        var battle_backup_system = game_system.backup_system.battle_backup_system_;
        var control_list = context.GetAllPlayerList;
        for (int i = 0; i < control_list.Count; ++i)
        {
          var backup_chara_param = battle_backup_system.GetPlayerBackup(control_list[i].player_number);
          control_list[i].order_control.wait_time = backup_chara_param.wait_time;
          var conditionlist = new List<BattleParam.BuffParameter>();
          for (int j = 0; j < backup_chara_param.condition_id_list.Length; ++j)
          {
            BattleParam.BuffParameter condition;
            condition = new BattleParam.BuffParameter();
            condition.Condition_Mark = (ConditionKind)backup_chara_param.condition_id_list[j];
            condition.BuffTurn = backup_chara_param.condition_turn_list[j];
            condition.Condition_Power = backup_chara_param.condition_power_list[j];
            // The condition's source is found by side and player_number and is null when no
            // character matches.
            condition.Employer = GetEmployerSearch(
                backup_chara_param.addcondition_player_simple_kind[j],
                backup_chara_param.addcondition_player_number[j],
                context
              );
            conditionlist.Add(condition);
          }
          control_list[i].SetConditionlist(conditionlist);
        }
      }
    }

    /// <summary>
    /// Instantiates the prefab, places it from player_positions[number].position[count], attaches
    /// the party parameters, computes battle parameters, and files the control in player_list or
    /// dead_player_list.
    /// </summary>
    CharacterControl InstanceCharacterControl(BattleStateManager context, BattleParam.CharacterParam pl, int count,int number)
    {

      //キャラクターモデルをインスタンス化
      var model_root = context.battle_main.model_root;
      GameObject character_gameobject = GameObject.Instantiate(context.characterControlPrefab);
      character_gameobject.name = "PLAYER_" + count;
      CharacterControl control = character_gameobject.GetComponent<CharacterControl>();
      control.player_number = count;
      control.pos_number = count;
      control.ctrlTransform.parent = model_root.GetModelAnchors(false);
      // e.g. a three-member party uses player_positions[2] with slot 0, 1 or 2.
      control.ctrlTransform.localPosition = model_root.root_param_.player_positions[number].position[count];
      control.ctrlTransform.localEulerAngles = Vector3.zero;
      control.CharaParam = pl;
      game_system_.battle_calculation_system.parameter_caluclation.SetBattleParameter(control, false);//戦闘用パラメータの計算計算

      BackupSystem backup_system = game_system_.backup_system;
      // With a full backup, HP, death flags and guts are overwritten from the saved slot after the
      // battle parameters are computed, and a dead character goes to dead_player_list.
      if (backup_system.backup_load_flags == BackupSystem.BACKUP_SYSTEM_LOAD.kALL_LOAD)
      {
        BackupCharaParam backup_chara_param = backup_system.battle_backup_system_.GetPlayerBackup(count);
        control.CharaParam.hp_ = backup_chara_param.hp;
        control.CharaParam.is_dead = backup_chara_param.is_dead;
        control.CharaParam.kizuna_drive_dead = backup_chara_param.kizuna_dead;
        control.CharaParam.suicide_dead = backup_chara_param.suicide_dead;
        control.GutsFlags = backup_chara_param.guts_flags;
        if (control.CharaParam.dead)
        {
          context.dead_player_list.Add(control);
        }
        else
        {
          context.player_list.Add(control);
        }
      }
      else
      {
        // Without a full backup every player starts in player_list, even one with zero HP.
        context.player_list.Add(control);
      }
      control.ctrlInitAngle = new Vector3(0, 90, 0);
      return control;
    }

    /// <summary>
    /// Creates up to four enemies, applies level and drops, identifiers and backups, then sorts and
    /// positions them.
    /// </summary>
    void LoadEnemyCharacterModel(BattleStateManager context)
    {
      List<BattleParam.CharacterParam> enemys_param = GetEnemysparam();

      var model_root = context.battle_main.model_root;
      // The largest size among all enemy entries chooses the position set used at the end.
      model_root.enemy_size = GetEnemySize(enemys_param);
      int count = 0;
      foreach (var e_param in enemys_param)
      {
        // A count above 3 stops the loop, so at most four enemies (counts 0 to 3) are created.
        if (count > 3)
        {
          break;
        }

        GameObject character_gameobject = GameObject.Instantiate(context.characterControlPrefab);

        character_gameobject.transform.parent = model_root.GetModelAnchors(true);

        CharacterControl control = character_gameobject.GetComponent<CharacterControl>();
        // Works on Clone() of the party entry rather than on the entry itself.
        control.CharaParam = e_param.Clone() as BattleParam.CharacterParam;
        if (control.KIND == CharacterKind.kPvpEnemy)
        {
          //PvP敵の戦闘用パラメータの再計算
          GameSystem.instance.battle_calculation_system.parameter_caluclation.SetBattleParameter(control, false);
        }

        BoxCollider coll = control.GetComponent<BoxCollider>();
        coll.size *= 2f;

        Utility.SetLayerAllChildren(control.transform, LayerMask.NameToLayer("Enemy"));
        InitEnemyCharacterControl(context, control, count);

        // Level and drops come from enemy_param_org at the current battle count, or index 0 in
        // speed runs; arena battles skip this step.
        int index = data_system_.battle_data_system.battle_result.total_battle_count;
        if (GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
        {
          index = 0;
        }

        if (data_system_.battle_data_system.battle_type != BattleDataSystem.BATTLE_TYPE.ARENA)
        {
          control.CharaParam.level_ = data_system_.battle_data_system.enemy_param_org[index].enemy_level_list[count];
          control.CharaParam.drop_strength_stone = data_system_.battle_data_system.enemy_param_org[index].drop_stone_list[count];
          control.CharaParam.drop_item.Add(data_system_.battle_data_system.enemy_param_org[index].drop_item_list[count]);
        }

        if (control.CharaParam.kind_ == CharacterKind.kEnemy)
        {
          if (!enemy_identifier_index_dic.ContainsKey(control.CharaParam.CharacterName))
          {
            enemy_identifier_index_dic.Add(control.CharaParam.CharacterName, 0);
          }

          // Post-increment: the first enemy of a name takes identifier_list_[0], the second [1];
          // counts past the text length get none.
          int enemy_identifier_num = enemy_identifier_index_dic[control.CharaParam.CharacterName]++;
          if (identifier_list_.Length > enemy_identifier_num)
          {
            control.CharaParam.identifier = identifier_list_[enemy_identifier_num].ToString();
          }
        }
        else if (control.CharaParam.kind_ == CharacterKind.kBoss)
        {
          control.CharaParam.identifier = "Boss";
        }

        // Enemies with zero HP stay out of the initial order.
        if (control.CharaParam.hp_ > 0)
        {
          context.battle_main.battle_system_control.time_line_controller.InitOrder(control);
        }

        context.StartCoroutine(context.resources_loader.CreateEnemy(control, control.CharaParam));

        character_gameobject.name = "ENEMY" + count;
        count++;
      }

      BackupSystem backup_system = game_system_.backup_system;

      // Enemy backups also restore pos_number, which the sort below relies on.
      if (backup_system.backup_load_flags == BackupSystem.BACKUP_SYSTEM_LOAD.kENMEY_LOAD ||
        backup_system.backup_load_flags == BackupSystem.BACKUP_SYSTEM_LOAD.kALL_LOAD)
      {
        var battle_backup_system = backup_system.battle_backup_system_;
        var control_list = context.GetAllEnemyList;
        for (int i = 0; i < control_list.Count; ++i)
        {
          var backup_chara_param = battle_backup_system.GetEnemyBackup(control_list[i].player_number);
          control_list[i].pos_number = backup_chara_param.pos_number;
          control_list[i].order_control.wait_time = backup_chara_param.wait_time;
          var conditionlist = new List<BattleParam.BuffParameter>();
          for (int j = 0; j < backup_chara_param.condition_id_list.Length; ++j)
          {
            BattleParam.BuffParameter condition;
            condition = new BattleParam.BuffParameter();
            condition.Condition_Mark = (ConditionKind)backup_chara_param.condition_id_list[j];
            condition.BuffTurn = backup_chara_param.condition_turn_list[j];
            condition.Condition_Power = backup_chara_param.condition_power_list[j];
            condition.Employer = GetEmployerSearch(
                backup_chara_param.addcondition_player_simple_kind[j],
                backup_chara_param.addcondition_player_number[j],
                context
              );
            conditionlist.Add(condition);
          }
          control_list[i].SetConditionlist(conditionlist);
        }
      }

      var enemy_all_list = context.GetAllEnemyList;
      // A negative pos_number on the first enemy means no position was restored, so enemies are
      // sorted by kind, size and player_number and numbered 0 upward; otherwise the restored
      // positions order the list.
      if (enemy_all_list[0].pos_number < 0)
      {
        enemy_all_list.Sort((CharacterControl a, CharacterControl b) => { return check_kind(a, b); });
        for (int i = 0; i < enemy_all_list.Count; ++i)
        {
          enemy_all_list[i].pos_number = i;
        }
      }
      else
      {
        enemy_all_list.Sort((CharacterControl a, CharacterControl b) => { return check_pos_number(a, b); });
      }


      // LL-size battles use a separate position table.
      var position = model_root.enemy_size == EnemySize.LL ? model_root.root_param_.enemy_positions_LL : model_root.root_param_.enemy_positions;

      for (int i = 0; i < enemy_all_list.Count; ++i)
      {
        // The table row is enemy count minus one clamped to 0..3, and pos_number picks the slot;
        // e.g. three enemies use row 2.
        enemy_all_list[i].ctrlTransform.localPosition = position[Mathf.Clamp(enemy_all_list.Count - 1, 0, 3)].position[enemy_all_list[i].pos_number];
      }
    }

    int check_kind(CharacterControl a, CharacterControl b)
    {
      // Orders by kind value descending, then enemy size descending, then player_number ascending.
      return b.CharaParam.kind_ - a.CharaParam.kind_ != 0 ? b.CharaParam.kind_ - a.CharaParam.kind_ : check_size(a, b);
    }

    int check_size(CharacterControl a, CharacterControl b)
    {
      return b.CharaParam.enemy_size - a.CharaParam.enemy_size != 0 ? b.CharaParam.enemy_size - a.CharaParam.enemy_size : check_player_number(a, b);
    }

    int check_player_number(CharacterControl a, CharacterControl b)
    {
      return a.player_number - b.player_number;
    }

    int check_pos_number(CharacterControl a, CharacterControl b)
    {
      return a.pos_number - b.pos_number;
    }

    /// <summary>
    /// Linear search over living and dead characters of one side by player_number; returns null
    /// when none match.
    /// </summary>
    CharacterControl GetEmployerSearch(CharacterSimpleKind character, int character_num, BattleStateManager context)
    {
      List<CharacterControl> control_list = new List<CharacterControl>();
      if (character == CharacterSimpleKind.kPlayer)
      {
        control_list = context.GetAllPlayerList;
      }
      else
      {
        control_list = context.GetAllEnemyList;
      }

      foreach (var con in control_list)
      {
        if (con.player_number == character_num)
        {
          return con;
        }
      }

      return null;
    }


    void AddBossEnemyList(BattleStateManager context)
    {
      // Skipped whenever boss_enemy_list already has entries.
      if (context.boss_enemy_list.Count == 0)
      {
        foreach (var e_param in context.enemy_list)
        {
          context.boss_enemy_list.Add(e_param);
        }
      }
    }

    /// <summary>
    /// Starts at SMALL and keeps the largest enemy_size seen; an empty list returns SMALL.
    /// </summary>
    EnemySize GetEnemySize(List<BattleParam.CharacterParam> enemys_param)
    {
      EnemySize enemy_size = EnemySize.SMALL;
      foreach (var e_param in enemys_param)
      {
        if (enemy_size < e_param.enemy_size)
        {
          enemy_size = e_param.enemy_size;
        }
      }

      return enemy_size;
    }

    /// <summary>
    /// パーティデータから版アに数値を取得する。
    /// </summary>
    List<BattleParam.CharacterParam> GetEnemysparam()
    {
      List<BattleParam.CharacterParam> enemys_param;
      // Boss battles load the boss party; others load the enemy party for the current battle
      // count.
      if (data_system_.battle_data_system.type == BattleDataSystem.Type.Boss)
      {
        enemys_param = data_system_.BossPartyLoad().EnemysParamList;
      }
      else
      {
        enemys_param = data_system_.EnemyPartyLoad(data_system_.battle_data_system.battle_result.total_battle_count).EnemysParamList;
      }
      return enemys_param;
    }

    /// <summary>
    /// Builds the enemy's BattleParameter: the normal attack, sub skills chosen by ID range, a
    /// passive action, kizuna attacks for human models, and in arena the effect names to preload.
    /// The entry is keyed by the CharaParam object.
    /// </summary>
    void InstanceEnemySkillData(CharacterControl ctrl)
    {
      var bp = new BattleParam.BattleParameter();
      data_system_.battle_data_system.enemy_battle_parameter.Add(ctrl.CharaParam, bp);

      int attak_id = 80000001;

      if (!ctrl.CheckHumanModel)
      {
        // Non-human models offset the attack ID by OriginalCharacterID / 100 % 100, human models
        // by weapon kind; e.g. OriginalCharacterID 123456 gives 34, adding 3000000 + 34000.
        attak_id += 3000000 + 1000 * ((ctrl.CharaParam.OriginalCharacterID / 100) % 100);
      }
      else
      {
        attak_id += 1000000 + 10000 * (int)ctrl.CharaParam.weapon_kind;
      }

      MotionParam attackparam = GameObject.Instantiate(ctrl.resources_manager_.animators_ctrl.GetMotionParam(attak_id));
      attackparam.attack_data = data_system_.dictionary_data_system.GetMotionAttackData(attak_id);

      if (!ctrl.CheckHumanModel && ctrl.CharaParam.kind_ == CharacterKind.kBoss)//ボスの固有攻撃判定
      {
        attackparam.ID = -2;
      }

      EquipSkillList skill_list = null;
      if (ctrl.KIND == CharacterKind.kPvpEnemy)
      {
        skill_list = new EquipSkillList(ctrl.CharaParam.weapon_user_equip_param_);
        var master = skill_list.sub_skills.Find((SkillStatus item) => { return item.skill_master_id == attak_id; });
        if (master != null)
          attackparam.skill_lvup_param = data_system_.battle_data_system.GetSkillLevelUpParam(master);
      }
      // The normal attack is taken out of the sub skill list before the loop, and the rest is
      // sorted ascending.
      ctrl.CharaParam.sub_skill_id_list.Remove(attak_id);
      bp.attack_param = attackparam;
      ctrl.CharaParam.sub_skill_id_list.Sort((int a, int b) => { return a - b; });
      foreach (var skill_id in ctrl.CharaParam.sub_skill_id_list)
      {
        if (attak_id == skill_id)
        {
          continue;
        }
        else if (skill_id % 10 == 0)
        {
          continue;
        }

        // IDs whose value / 10000000 is 8 are motion skills: a millions digit of 1 or 3 takes its
        // own MotionParam copy, anything else a costume sub skill. IDs giving 26 are passive
        // actions. e.g. 81234567 / 10000000 = 8 and / 1000000 % 10 = 1.
        if (skill_id / 10000000 == 8)
        {
          if (skill_id / 1000000 % 10 == 1 || skill_id / 1000000 % 10 == 3)
          {
            //固有スキル
            MotionParam sub_skill = GameObject.Instantiate(ctrl.resources_manager_.animators_ctrl.GetMotionParam(skill_id));
            sub_skill.attack_data = data_system_.dictionary_data_system.GetMotionAttackData(skill_id);

            if (ctrl.KIND == CharacterKind.kPvpEnemy)
            {
              var master = skill_list.sub_skills.Find((SkillStatus item) => { return item.skill_master_id == skill_id; });
              if (master != null)
                sub_skill.skill_lvup_param = data_system_.battle_data_system.GetSkillLevelUpParam(master);
            }
            bp.skill_list.Add(sub_skill);
          }
          else
          {
            //補助スキル
            var skill_master_data = game_system_.data_system.dictionary_data_system.GetMotionAttackData(skill_id);
            MotionParam subskill_motion_param = data_system_.battle_data_system.GetCostumeSubSkillMotionParam(skill_master_data);
            bp.skill_list.Add(subskill_motion_param);
          }
        }
        else if (skill_id / 10000000 == 26)
        {
          var skill_master_data = data_system_.dictionary_data_system.GetPassiveActionMotion(skill_id);
          if (skill_master_data != null)
          {
            var param = GameObject.Instantiate(data_system_.resources_data_system.GerPassiveActionSkillMotionParam(skill_master_data.motion_id));
            param.attack_data = skill_master_data.Clone();
            // Only one passive is kept; a later passive ID replaces an earlier one.
            bp.passive_param = param;
            data_system_.battle_data_system.resources_manager_.PassiveControlerLoad(skill_master_data.motion_id);
          }
        }
      }

      if (ctrl.CheckHumanModel)
      {
        // Human models get kizuna attack params for id and id + 1 by weapon kind.
        int id = 81001000 + 10000 * (int)ctrl.CharaParam.weapon_kind;
        bp.kizuna_attack_param = GameObject.Instantiate(data_system_.resources_data_system.GetWeaponSkillData((int)ctrl.CharaParam.weapon_kind, id));
        bp.main_kizuna_attack_param = GameObject.Instantiate(data_system_.resources_data_system.GetWeaponSkillData((int)ctrl.CharaParam.weapon_kind, id + 1));
      }

      int original_id = ctrl.CharaParam.OriginalCharacterID;
      // In arena every attack and skill effect is registered, so the effect load started
      // afterwards includes them; PvP enemies use weapon-based prefixes, others the enemy model
      // name.
      if (data_system_.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
      {
        foreach (var v in bp.attack_param.attackEffect.Effects)
        {
          if (ctrl.KIND == CharacterKind.kPvpEnemy)
          {
            data_system_.battle_data_system.effect_resources_manager.AddList("ef_" + ctrl.CharaParam.weapon_kind.ToString().ToLower() + "_attack_00", v.EffectName);
          }
          else
          {
            data_system_.battle_data_system.effect_resources_manager.AddList("ef_enemy_" + data_system_.resources_data_system.GetEnemyModel(original_id).enemy_model_name, v.EffectName);
          }
        }

        foreach (var v in bp.skill_list)
        {
          foreach (var v1 in v.attackEffect.Effects)
          {

            if (ctrl.KIND == CharacterKind.kPvpEnemy)
            {
              // PvP skills with a non-negative ID use the skill prefix with the ID padded to two
              // digits, e.g. 5 gives _05; negative IDs fall back to the attack prefix.
              if (v.ID >= 0)
              {
                data_system_.battle_data_system.effect_resources_manager.AddList("ef_skill_" + ctrl.CharaParam.weapon_kind.ToString().ToLower() + "_" + v.ID.ToString("D2"), v1.EffectName);
              }
              else
              {
                data_system_.battle_data_system.effect_resources_manager.AddList("ef_" + ctrl.CharaParam.weapon_kind.ToString().ToLower() + "_attack_00", v1.EffectName);
              }
            }
            else
            {
              data_system_.battle_data_system.effect_resources_manager.AddList("ef_enemy_" + data_system_.resources_data_system.GetEnemyModel(original_id).enemy_model_name, v1.EffectName);
            }
          }
        }
      }
    }

    void SetEnemySkillList(BattleParam.CharacterParam character_param, MotionParam skill_motion_param)
    {
      data_system_.battle_data_system.enemy_battle_parameter[character_param].skill_list.Add(skill_motion_param);
    }

    void SetEnemyAttackParam(BattleParam.CharacterParam character_param, MotionParam attack_motion_param)
    {
      data_system_.battle_data_system.enemy_battle_parameter[character_param].attack_param = attack_motion_param;
    }

    /// <summary>
    /// Sets player_number from creation order, then either restores HP and death flags from the
    /// enemy backup slot or resets to full HP and alive, and files the control in enemy_list or
    /// dead_enemy_list; any kBoss also joins boss_enemy_list.
    /// </summary>
    void InitEnemyCharacterControl(BattleStateManager context, CharacterControl ctrl, int count)
    {
      BackupSystem backup_system = game_system_.backup_system;

      if (backup_system.backup_load_flags == BackupSystem.BACKUP_SYSTEM_LOAD.kENMEY_LOAD ||
        backup_system.backup_load_flags == BackupSystem.BACKUP_SYSTEM_LOAD.kALL_LOAD)
      {
        ctrl.player_number = count;

        BackupCharaParam backup_chara_param = backup_system.battle_backup_system_.GetEnemyBackup(count);
        ctrl.CharaParam.hp_ = backup_chara_param.hp;
        ctrl.CharaParam.is_dead = backup_chara_param.is_dead;
        ctrl.CharaParam.kizuna_drive_dead = backup_chara_param.kizuna_dead;
        ctrl.CharaParam.suicide_dead = backup_chara_param.suicide_dead;
        ctrl.GutsFlags = backup_chara_param.guts_flags;
        if (ctrl.CharaParam.dead)
        {
          context.dead_enemy_list.Add(ctrl);
        }
        else
        {
          context.enemy_list.Add(ctrl);
        }
      }
      else
      {
        ctrl.player_number = count;
        ctrl.CharaParam.dead = false;
        ctrl.CharaParam.hp_ = ctrl.CharaParam.max_hp_;
        context.enemy_list.Add(ctrl);
      }
      ctrl.ctrlInitAngle = new Vector3(0, -90, 0);
      if (ctrl.CharaParam.kind_ == CharacterKind.kBoss)
      {
        context.boss_enemy_list.Add(ctrl);
      }
    }

    /// <summary>
    /// Waits for the battle order icon bundle; LoadAssetCallBack receives the loaded data.
    /// </summary>
    IEnumerator LoadAssetBundleFor2DUI(BattleStateManager context)
    {
      AssetsDataLoad.AssetsData loaded_bundle = new AssetsDataLoad.AssetsData();
      {
        loaded_bundle.path = "AssetBundle/Battle/";
        loaded_bundle.name = "battleordericon";
        loaded_bundle.is_platform = true;
        loaded_bundle.callback = this.LoadAssetCallBack;

        yield return context.StartCoroutine(GameSystem.instance.assets_data_load.loadAsset(loaded_bundle));
      }
    }

    /// <summary>
    /// Writes each Texture2D in the bundle as PNG under a local data folder named after the bundle,
    /// creating the folder when needed, then unloads the bundle and collects garbage.
    /// </summary>
    public void LoadAssetCallBack(AssetsDataLoad.AssetsData in_data)
    {
      {
        string temp_path = UtilityIO.getLocalPath() + "/data/" + in_data.name + "/";
        if (Directory.Exists(temp_path) == false)
        {
          Directory.CreateDirectory(temp_path);
        }
      }

      foreach (var v in in_data.assets_list)
      {
        if (v is Texture2D == false)
        {
          continue;
        }

        string temp_path = UtilityIO.getLocalPath() + "/data/" + in_data.name + "/";
        // The file name is the asset name with no extension added.
        temp_path += v.name;
        FileStream stream = new FileStream(temp_path, FileMode.Create, FileAccess.Write);
        BinaryWriter temp_bw = new BinaryWriter(stream);
        temp_bw.Write((v as Texture2D).EncodeToPNG());
        temp_bw.Flush();
        temp_bw.Close();
        stream.Dispose();
        stream.Close();
      }

      if (in_data.asset_bundle != null)
      {
        // Unload(false) frees the bundle while leaving already loaded assets in memory.
        in_data.asset_bundle.Unload(false);
      }

      in_data.assets_list.Clear();
      in_data = null;
      Resources.UnloadUnusedAssets();
      System.GC.Collect();
    }
  }
}
