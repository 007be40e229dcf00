/*
 * Runs the mail screen scene: it creates the pool tag for its effects, loads the menu sound
 * effects, handles the back key, and clears both again when the scene ends. Its main job for other
 * code is a coroutine that plays a first-get effect for each new piece of equipment, one at a
 * time, while chosen behaviours are disabled. The status bars for stamina, gems and battle points
 * are found through the prefab manager on first access and cached for refreshes from elsewhere.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// メール画面のシーンを扱う
/// </summary>
public class MailboxMain : MenuMainBase {

  public const string kSpawn_tag_mailbox = "Mailbox";

  [SerializeField]
  GameObject first_getting_production;

  [SerializeField]
  List<Behaviour> to_be_disabled_while_production;

  #region UIPrefab holder
  MenuCommonIcon icon;

  /// <summary>
  /// スタミナのステータスバー
  /// </summary>
  MenuStatusBar stamina_;
  public MenuStatusBar stamina {
    get {
      if (stamina_ == null) {
        // Looked up on first access only; later reads return the cached component.
        stamina_ = prefab_manager_.GetPrefab("Stamina").GetComponent<MenuStatusBar>();
      }
      return stamina_;
    }
  }

  /// <summary>
  /// ガチャメダルのステータスバー
  /// </summary>
  MenuStatusBar jem_;
  public MenuStatusBar jem {
    get {
      if (jem_ == null) {
        jem_ = prefab_manager_.GetPrefab("Jem").GetComponent<MenuStatusBar>();
      }
      return jem_;
    }
  }

  /// <summary>
  /// バトルポイントのステータスバー
  /// </summary>
  MenuStatusBar battle_poiont_;
  public MenuStatusBar battle_poiont {
    get {
      if (battle_poiont_ == null) {
        battle_poiont_ = prefab_manager_.GetPrefab("BattlePoint").GetComponent<MenuStatusBar>();
      }
      return battle_poiont_;
    }
  }
  #endregion

  /// <summary>
  /// Ends at once on null input or when no entry has status 7; otherwise it plays one effect per
  /// distinct master id among those entries.
  /// </summary>
  public IEnumerator StartFirstGettingProduction(IEnumerable<WebClient.Struct.EquipData> costumes) {
    if (costumes == null) {
      yield break;
    }

    var first_get_master_ids = costumes.Where(equip => equip.status == 7).
      Select(equip => equip.master_id).Distinct().ToList();

    if (!first_get_master_ids.Any()) {
      yield break;
    }

    if (first_get_master_ids.Any(equip => 
      Utility.GetDictionaryKind_Enum(equip) == GameDefine.TYPE.ITEM_TYPE_COSTUME
    )) {
      // Home resources are reset when any of the new ids is a costume.
      game_system.home_resources_manager.HomeResourcesReset();
    }

    bool production_ended = false;

    // Shared flag set by the effect's callback; it is cleared before each effect starts so the
    // wait below is for that effect alone.
    System.Action on_production_ended = ()=>{production_ended=true;};

    /*三枚同時に出た場合、３*エフェクトの再生時間待たされるので個別で待つ*/
    foreach(var master_id in first_get_master_ids) {
      var spawned_product = pool_system.Spawn(kSpawn_tag_mailbox,first_getting_production.transform,Vector3.zero,Quaternion.identity,null);
      // Detached from the template's parent so the effect does not move with it.
      spawned_product.parent = null;

      to_be_disabled_while_production.ForEach(behav => {behav.enabled = false;});

      var product_component = spawned_product.GetComponent<MenuGetNewMemoria>();
      production_ended = false;
      product_component.StartEffect(master_id,on_production_ended);

      var origin_button_state = game_system.button_system.state;
      // Buttons are set to Normal during the effect and put back to their earlier state
      // afterwards.
      game_system.button_system.state = ButtonState.Normal;
      while(!production_ended){
        yield return null;
      }
      game_system.button_system.state = origin_button_state;

      pool_system.Despawn(kSpawn_tag_mailbox,spawned_product,0);
      // One frame between effects; with three ids the three effects play one after another.
      yield return null;
    }

    // Re-enabled only after the last effect, so the behaviours stay off for the whole sequence.
    to_be_disabled_while_production.ForEach(behav => {behav.enabled = true;});
  }

  protected override void Awake() {
    base.Awake();
    // The tag must exist before StartFirstGettingProduction spawns or EndCallBack despawns under
    // it.
    pool_system.CreateTag(kSpawn_tag_mailbox);

    /*エンドレスリストの前にエフェクトの準備を訊かせる*/
    is_se_loaded = false;
    // is_se_loaded stays false until this load calls back, so readers can wait for the effects to
    // be ready.
    game_system.sound_ctrl.SoundDataLoadList("se/", "sound_menu", () => {
      is_se_loaded = true;
    });
  }

  public bool is_se_loaded { get; private set; }

  #region menu main implement
  protected override void InitializeBackKey() {
    // The handler plays a sound, asks the state controller to go back, pops itself off the
    // back-key stack, and then disables the key.
    GameSystem.instance.button_system.back_key.Push(()=>{
      GameSystem.instance.sound_ctrl.PlaySE("se_co_0003", false);
      state_manager_.main_state_controller.NextCallback("BackButton");
      GameSystem.instance.button_system.back_key.Pop();

      GameSystem.instance.button_system.back_key.enabled = false;	//状態を維持しながら戻るキー機能を無効化する
    });
  }

  protected override void EndCallBack() {
    base.EndCallBack();
    pool_system.DespawnAll("Menu");
    pool_system.DespawnAll(kSpawn_tag_mailbox);

    // Releases the sound set loaded in Awake.
    game_system.sound_ctrl.SoundDataClear("sound_menu");
  }
  #endregion

  #region property
  protected GameSystem game_system {
    get {
      return GameSystem.instance;
    }
  }
  protected PoolSystem pool_system {
    get {
      return game_system.pool_system;
    }
  }
  #endregion
}
