/*
 * Builds and tears down a character model from avatar data. A load coroutine (`loadCoroutine` or
 * `loadEnemyCoroutine`) must finish, with `is_load` true, before `CharacterInitialize` runs.
 * Loading resolves body, face, hair, accessory and weapon equipment, then waits for shared
 * shaders, emotion icons, asset downloads and animator controllers. `CharacterInitialize` spawns
 * the parts through the pool system (or `Instantiate`). It then wires spring bones, accessories,
 * shadow, head look and one motion control component chosen by `ControlType`, and applies shaders
 * and layers. The despawn methods hand spawned transforms back to the pool and `Release` frees the
 * loaded equipment data; `Awake` must run first because it fetches the pool system.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterResourcesManager : MonoBehaviour {
  /// <summary>
  /// Resource path loaded by `SetShadow` for the blob shadow prefab.
  /// </summary>
  private const string shadow_pass = "Prefabs/Battle/BlobShadow";

  /// <summary>
  /// Pool tag used for every spawn and despawn. `SetTagName` changes it and re-resolves
  /// `chara_pool_transform` to match.
  /// </summary>
  private string tag_name_ = "Character";

  /// <summary>
  /// Picks where avatar data comes from in `loadCoroutine`. In `CharacterInitialize` it also picks
  /// which motion control, animator controller, shader and layer the model gets.
  /// </summary>
  public enum ControlType {
    Normal = 0,

    Battle, 

    View,

    Enemy,
  }


  /// <summary>
  /// Converted to a high or low shader flag by `GetShadarQuality`: `kBattle` is always low, `kBase`
  /// is high only at High image quality, and `kTalk` is high unless image quality is Low.
  /// </summary>
  public enum ShadarQuality {
    kBattle = 0,
    kBase,
    kTalk,
  }
  /// <summary>
  /// Controller assigned to the body animator. `load` fills it from the personality controller
  /// table for non-battle types. In non-dev Battle or Enemy it is replaced by
  /// `animators_ctrl.motion_controller_`.
  /// </summary>
  public RuntimeAnimatorController body_ctrl_;
  [HideInInspector] public ShadowContorol shadow_contorol;
  /// <summary>
  /// In battle this is the weapon animation parameter set; for enemies it is an instance of the
  /// enemy kind parameter set. `Release` releases it and `OnDestroy` clears it.
  /// </summary>
  public AttackParamBase animators_ctrl;
  public Animator animator;
  public Animator f_anim;

  public FaceControl face_control;

  /// <summary>
  /// Reads `body_avatar`, which is only assigned by `load`, `loadEnemy` or `DebugLoad`. Before one
  /// of those runs, `body_avatar` is null and this getter throws.
  /// </summary>
  public float body_off_set {
    get {
      return  body_avatar.model_offset;
    }
  }

  /// <summary>
  /// `CharacterInitialize` sets the same "View" flag back to false for `ControlType.Normal`, so
  /// call this after initializing.
  /// </summary>
  public void SetViewModeAnimatorController() {
    animator.SetBool("View", true);
  }

  /// <summary>
  /// Holds the first direct child of the body whose name contains "root" or "Root". It is set when
  /// a body is spawned and nulled by `CharacterDespawn`.
  /// </summary>
  public Transform body_root_transform {
    get {
      return body_root_transform_;
    }
  }

  public float model_size {
    get {
      return body_avatar.model_size;
    }
  }

  public Transform body_tf;
  public Transform face_tf;
  /// <summary>
  /// One transform per hair `SetObject` entry, spawned by `CharacterInitialize` and emptied by
  /// `HairDespawn`.
  /// </summary>
  public List<Transform> hair_tf = new List<Transform>();

  /// <summary>
  /// Set by the load coroutines. It is copied into `character_id` only in `CharacterInitialize`, so
  /// `CharacterID` keeps the previous value until initialization runs.
  /// </summary>
  private int resources_character_id;

  private int character_id;

  public int CharacterID {
    get {
      return character_id;
    }
  }

  /// <summary>
  /// Visible emotion icons keyed by icon type. An icon leaves this map as soon as its fade-out
  /// starts.
  /// </summary>
  public Dictionary<int, EmotionalControl> icon_list = new Dictionary<int, EmotionalControl>();

  public List<Transform> accessories_list = new List<Transform>();

  /// <summary>
  /// Equipment data for the current load: the battle weapon plus each accessory. It is handed to
  /// the prefab loader in `SetAccessories`, and every entry is released and destroyed in `Release`.
  /// </summary>
  public List<AvatarEquipment> equipment_list = new List<AvatarEquipment>();

  private AvatarEquipment body_avatar;
  private AvatarEquipment hair_avatar;
  private AvatarEquipment face_avatar;

  /// <summary>
  /// Name of the body prefab currently spawned. When the next body has the same name,
  /// `CharacterInitialize` keeps the body and only respawns equipment, hair and face.
  /// </summary>
  private string set_body_tf_name_;

  /// <summary>
  /// Quality passed to `SetShadarQuality`. Battle and Enemy initialization set it to `kBattle`, and
  /// nothing shown sets it back.
  /// </summary>
  public CharacterResourcesManager.ShadarQuality shader_high = CharacterResourcesManager.ShadarQuality.kBase;


  private SpringBoneInitializer spring_bone_initializer_;
  public SpringBoneInitializer spring_bone_initializer {
    get {
      return spring_bone_initializer_;
    }
  }

  private PoolSystem pool_system_;
  /// <summary>
  /// Overwritten by the `use_pool_system` argument of `CharacterInitialize`. When false, `Spawn`
  /// uses `Instantiate` and most despawn paths use `Destroy`.
  /// </summary>
  private bool use_pool_system_ = true;
  /// <summary>
  /// Transform of the spawn pool for `tag_name_`. Objects returned to the pool are reparented under
  /// it.
  /// </summary>
  private Transform chara_pool_transform;

  private MotionControlBase motion_control_;

  private ModelPrefabLoader prefab_loader_;

  public ModelPrefabLoader prefab_loader {
    get {
      return prefab_loader_;
    }
  }

  public MotionControlBase motion_control {
    get {
      return motion_control_;
    }
  }

  FaceResourceReference face_resource_reference;

  public FaceResourceReference face_resource {
    get {
      return face_resource_reference;
    }
  }

  private HeadLookController head_look_controller_;
  private LookCameraEye look_camera_eye_;
  private UpdateOrderController order_ctrl_;

  /// <summary>
  /// Cleared while a load coroutine runs and set once it ends. `CharacterInitialize` also sets it,
  /// and `CharacterDespawn` clears it. `CharacterDespawn` does nothing while it is false.
  /// </summary>
  private bool is_load_;

  /// <summary>
  /// Returns 0 and ignores writes when there is no head look controller. That is the case after
  /// Battle or Enemy initialization, and when the face lacks `character_face`.
  /// </summary>
  public float AngleH {
    get {
      if (head_look_controller_ != null) {
        return head_look_controller_.AngleH;
      }
      return 0f;
    }
    set {
      if (head_look_controller_ != null) {
        head_look_controller_.AngleH = value;
      }
    }
  }

  public float AngleV {
    get {
      if (head_look_controller_ != null) {
        return head_look_controller_.AngleV;
      }
      return 0f;
    }
    set {
      if (head_look_controller_ != null) {
        head_look_controller_.AngleV = value;
      }
    }
  }

  public float AngleZ {
    get {
      if (head_look_controller_ != null) {
        return head_look_controller_.AngleZ;
      }
      return 0f;
    }
    set {
      if (head_look_controller_ != null) {
        head_look_controller_.AngleZ = value;
      }
    }
  }

  /// <summary>
  /// Passes through to the face's eye controller, which `HeadLookInit` creates alongside the head
  /// look controller. Without one it returns zero and ignores writes.
  /// </summary>
  public Vector2 LookCameraDelta {
    get {
      if (look_camera_eye_ != null) {
        return look_camera_eye_.m_LookCameraDelta;
      }
      return Vector2.zero;
    }
    set {
      if (look_camera_eye_ != null) {
        look_camera_eye_.m_LookCameraDelta = value;
      }
    }
  }

  public ShadowContorol ShadowCtrl {
    get {
      return shadow_contorol;
    }
  }

  /// <summary>
  /// Counts spawned equipment transforms registered by `SetEquipment`, not the entries of
  /// `equipment_list`.
  /// </summary>
  public int EquipmentCount {
    get {
      return equipment_tf_list.Count;
    }
  }

  public bool is_load {
    get {
      return is_load_;
    }
  }

  /// <summary>
  /// Scratch vector reused by `LateUpdate` so that no new vector is made each frame.
  /// </summary>
  private Vector3 anchor_pos = Vector3.zero;

  /// <summary>
  /// Body skinned renderers captured when the body is spawned. They are reshaded by
  /// `SetShadarQuality` or by the enemy shader swap.
  /// </summary>
  private List<SkinnedMeshRenderer> body_meshs_ = new List<SkinnedMeshRenderer>();

  /// <summary>
  /// Maps the transform that carries each spring bone setter to that setter. Despawn paths look
  /// transforms up here to unregister setters from the initializer.
  /// </summary>
  private Dictionary<Transform, SpringBoneSetter> spring_bone_setter_dic_ = new Dictionary<Transform, SpringBoneSetter>();

  /// <summary>
  /// Icons whose fade-out coroutine is still running. `HairDespawn` despawns them directly if the
  /// model is torn down first.
  /// </summary>
  private List<Transform> despawn_list = new List<Transform>();

  private Transform body_root_transform_;
  private Transform look_angle_root_;
  private Transform look_angle_anchor_;

  private int icon_layer;
  private Transform icon_target_;
  /// <summary>
  /// The load enumerator currently running. Starting a new load or destroying the component stops
  /// it.
  /// </summary>
  private IEnumerator load_col;

  private List<Transform> equipment_tf_list = new List<Transform>();

  /// <summary>
  /// At most one show/hide coroutine per icon type. A new request for a type stops and replaces the
  /// previous one.
  /// </summary>
  private Dictionary<int, IEnumerator> icon_coroutine_list = new Dictionary<int, IEnumerator>();

  /// <summary>
  /// Needs `pool_system_`, which `Awake` sets. Spawns and despawns after this call use the new tag.
  /// </summary>
  public void SetTagName(string set_tag) {
    tag_name_ = set_tag;
    chara_pool_transform = pool_system_.CreateTag(tag_name_).spawn_pool_.transform;
  }

  public void SetFaceCheekPower(float power) {
    if (face_resource_reference != null) {
      face_resource_reference.cheek_power = power;
    }
  }

  /// <summary>
  /// Spawns the equipment at local zero with no parent and records it so `DespawnEquipment` and
  /// `EquipmentDespawn` can return it. Its spring bone setters go to the initializer created by
  /// `SetSpringBone`, so this is meant to follow `CharacterInitialize`.
  /// </summary>
  public Transform SetEquipment(Transform eq) {
    Transform n_obj = Spawn(eq);
    equipment_tf_list.Add(n_obj);

    // Each setter is registered with the initializer. Only the first setter seen for a given
    // transform goes into the lookup map.
    foreach (SpringBoneSetter sbs in n_obj.GetComponentsInChildren<SpringBoneSetter>()) {
      spring_bone_initializer.SetSpringBoneSetter(sbs);
      if (spring_bone_setter_dic_.ContainsKey(sbs.transform) == false) {
        spring_bone_setter_dic_.Add(sbs.transform, sbs);
      } 
    }
    return n_obj;
  }

  /// <summary>
  /// Builds body, hair and face equipment directly from the given transforms instead of from data
  /// tables. Hair is placed at the Head locator. Equipment, character id and weapon data are left
  /// untouched.
  /// </summary>
  public void DebugLoad(Transform body, Transform hair, Transform face, RuntimeAnimatorController ctrl) {
    body_avatar = ScriptableObject.CreateInstance<AvatarEquipment>();
    var body_setObjectList = body_avatar.setObjectList;
    var bodyParam = new SetObject();
    bodyParam.set_gameobject = body.gameObject;
    body_setObjectList.Add(bodyParam);

    if (hair != null) {
      hair_avatar = ScriptableObject.CreateInstance<AvatarEquipment>();
      var hair_setObjectList = hair_avatar.setObjectList;
      var hairParam = new SetObject();
      hairParam.set_gameobject = hair.gameObject;
      hairParam.set_kind = LocatorKind.Head;
      hair_setObjectList.Add(hairParam);
    }

    if (face != null) {
      face_avatar = ScriptableObject.CreateInstance<AvatarEquipment>();
      var face_setObjectList = face_avatar.setObjectList;
      var faceParam = new SetObject();
      faceParam.set_gameobject = face.gameObject;
      face_setObjectList.Add(faceParam);
    }

    body_ctrl_ = ctrl;
  }


  /// <summary>
  /// Chooses the avatar data before loading. View uses view-mode data. Battle with `avatar_enable`
  /// false uses the costume set of the character's equipped costume. Any other case uses the user's
  /// avatar data; for example, Normal uses it even when `avatar_enable` is false.
  /// </summary>
  public IEnumerator loadCoroutine(int in_character_id, ControlType control = ControlType.Normal) {
    // Stops a previous load so two loads never write the same equipment fields at once.
    if (load_col != null) {
      StopCoroutine(load_col);
    }
    is_load_ = false;
    DataSystem data_system = GameSystem.instance.data_system;
    AvatarParam avatar_data = null;

    if (control == ControlType.View) {
      avatar_data = data_system.user_param.get_view_mode_avatar_data(in_character_id);
    } else if (data_system.user_param.avatar_enable == true || control != ControlType.Battle) {
      avatar_data = data_system.user_param.get_avatar_data(in_character_id);
    } else {
      int body_id = data_system.user_param.get_costume_instance_data(data_system.user_param.get_character_data(in_character_id).instance_costume_id).id;
      avatar_data = data_system.dictionary_data_system.GetCostumesetDictionary(body_id).GetAvatarParam();
    }
    // Passes no weapon, so a Battle load looks up the character's equipped weapon itself.
    load_col = load(avatar_data, control, null);
    yield return StartCoroutine(load_col);
    is_load_ = true;
    load_col = null;
  }


  /// <summary>
  /// Loads given avatar data directly. A non-null `weapon_data` skips the equipped-weapon lookup in
  /// Battle.
  /// </summary>
  public IEnumerator loadCoroutine(AvatarParam avatar_data, ControlType control, DictionaryWeapon weapon_data = null) {
    if (load_col != null) {
      StopCoroutine(load_col);
    }
    is_load_ = false;
    load_col = load(avatar_data, control, weapon_data);
    yield return StartCoroutine(load_col);
    is_load_ = true;
    load_col = null;
  }

  /// <summary>
  /// Accessories may later overwrite `hair_id`. That write lands on the `Clone()` result, not on
  /// the passed object.
  /// </summary>
  private IEnumerator load(AvatarParam avatar_data, ControlType control, DictionaryWeapon weapon_data = null) {
    avatar_data = avatar_data.Clone();

    resources_character_id = avatar_data.character_id;

    DataSystem data_system = GameSystem.instance.data_system;
    AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load;
    ResourcesAvatar avatar_dictionary = data_system.resources_data_system.GetCharacterAvatarDictionary(resources_character_id);

    // Releases the previous load's equipment data before the fields are reassigned.
    Release();

    // A missing body id is logged with every available key and loading continues. For example, id
    // 5 with keys 1 and 2 logs "5 is KeyNotFound!", then "Keys = [", 1, 2 and "]" on separate
    // lines.
    try {
      body_avatar = Object.Instantiate(avatar_dictionary.body_data_dictionary[avatar_data.body_id]);
    } catch (System.Collections.Generic.KeyNotFoundException) {
      string log = avatar_data.body_id + " is KeyNotFound!\nKeys = [\n";
      foreach (var data in avatar_dictionary.body_data_dictionary) {
        log += data.Key + "\n";
      }
      log += "]";
      Debug.LogError(log);
    }
    // The face lookup has no catch, so an unknown face id throws out of the coroutine.
    face_avatar = Object.Instantiate(avatar_dictionary.face_data_dictionary[avatar_data.face_id]);

    List<AssetsDataLoad.AssetsData> data_list = new List<AssetsDataLoad.AssetsData>();

    {
      // Waits for the shared shaders and for any character spawn unload in progress before queuing
      // downloads.
      GameSystem.instance.common_resources.ShadarLoad();
      while (!GameSystem.instance.common_resources.shadar_loaded) {
        yield return null;
      }

      while (GameSystem.instance.common_resources.character_spawn_unload_) {
        yield return null;
      }
    }

    {
      // Emotion icon prefabs must be loaded, because `SetCharaIconOn` later spawns from this
      // manager's icon list.
      GameSystem.instance.emotional_manager.LoadEmotional();

      while (!GameSystem.instance.emotional_manager.is_load) {
        yield return null;
      }
    }

    // Queues a download only for equipment not already downloaded. The check also swaps in prefabs
    // already held by the pool.
    if (!CheckSpawnedObject(body_avatar)) {
      data_list.Add(body_avatar.GetAssetsData());
    }
    if (!CheckSpawnedObject(face_avatar)) {
      data_list.Add(face_avatar.GetAssetsData());
    }


    {
      equipment_list.Clear();

      // Non-battle types start loading the personality animator controller. Battle adds the weapon
      // as equipment and starts the weapon-kind controller. Both are awaited at the end.
      if (control != ControlType.Battle) {
        CharacterPersonality personality = data_system.dictionary_data_system.GetCharacterDictionary(resources_character_id).personality;
        CharacterCommonResources common_resources = GameSystem.instance.common_resources;
        common_resources.AnimatorControlerLoad(personality);
      } else {
        // Without explicit weapon data, the chain goes from the character's weapon instance id to
        // the weapon instance's master id and then to the weapon dictionary entry.
        if (weapon_data == null) {
          int instance_master_id = data_system.user_param.get_character_data(resources_character_id).instance_weapon_id;
          int weapon_master_id = data_system.user_param.get_weapon_instance_data(instance_master_id).id;
          weapon_data = data_system.dictionary_data_system.GetWeaponDictionary(weapon_master_id);
        }
        int wep_id = weapon_data.weapon_id;
        equipment_list.Add(GameObject.Instantiate(data_system.resources_data_system.GetWeaponAvaterData(wep_id)));

        data_system.battle_data_system.resources_manager_.AnimatorControlerLoad(weapon_data.weapon_kind);
        animators_ctrl = data_system.battle_data_system.resources_manager_.weapon_anim_dic[weapon_data.weapon_kind];
      }

      // Each accessory is instantiated and kept. A hair-style accessory with `set_hair_id_` above
      // 0 replaces the hair id, so the last such accessory wins. For example, accessories giving 3
      // then 7 leave `hair_id` at 7.
      foreach (int accessory_id_ in avatar_data.accessories_id_list) {
        AvatarEquipment avatar_e_data = Object.Instantiate(avatar_dictionary.accessory_data_list_data_dictionary[accessory_id_]);
        equipment_list.Add(avatar_e_data);
        if ((data_system.dictionary_data_system.GetAccessoryDictionary(accessory_id_).hair_style) && avatar_e_data.set_hair_id_ > 0) {
          avatar_data.hair_id = avatar_e_data.set_hair_id_;
        }
      }

      // A `NullReferenceException` on one entry is logged and that entry skipped, so the remaining
      // equipment still loads.
      foreach (AvatarEquipment avatar_e_data in equipment_list) {
        try {
          if (CheckSpawnedObject(avatar_e_data) == false && avatar_e_data.setObjectList.Count > 0) {
            data_list.Add(avatar_e_data.GetAssetsData());
          }
        } catch (System.NullReferenceException e) {
          Debug.Log(e);
        }
      }

      // Resolved after the accessory loop so any hair override from an accessory takes effect.
      hair_avatar = Object.Instantiate(avatar_dictionary.hair_data_list_data_dictionary[avatar_data.hair_id]);
      if (!CheckSpawnedObject(hair_avatar)) {
        data_list.Add(hair_avatar.GetAssetsData());
      }
    }

    // All downloads start at once and are then polled together.
    foreach (AssetsDataLoad.AssetsData data in data_list) {
      StartCoroutine(assets_data_load.loadAsset(data));
    }

    yield return null;
    // Leaves once every queued download reports `is_end`. An empty list ends on the first check.
    while (true) {
      bool is_end = true;
      foreach (AssetsDataLoad.AssetsData data in data_list) {
        if (data.is_end == false) {
          is_end = false;
        }
      }
      if (is_end) {
        break;
      }
      yield return null;
    }

    // Blocks until the controller started earlier is loaded. Non-battle then copies the
    // personality controller into `body_ctrl_`.
    if (control != ControlType.Battle) {
      CharacterPersonality personality = data_system.dictionary_data_system.GetCharacterDictionary(resources_character_id).personality;
      CharacterCommonResources common_resources = GameSystem.instance.common_resources;
      while (common_resources.controlor_load_flag_dic_[personality] == false) {
        yield return null;
      }
      body_ctrl_ = common_resources.controlor_dic_[personality];
    } else {
      while (animators_ctrl.is_loaded == false) {
        yield return null;
      }
    }
  }

  /// <summary>
  /// For each set object, uses the prefab already held by the pool under this tag and object name,
  /// if there is one. Returns whether the equipment counts as downloaded. The prefab swap happens
  /// even when the result is false.
  /// </summary>
  private bool CheckSpawnedObject(AvatarEquipment equipment) {
    foreach (SetObject s in equipment.setObjectList) {
      Transform p = pool_system_.GetPoolPrefab(tag_name_, s.object_name);
      if (p != null) {
        s.set_gameobject = p.gameObject;
      }
    }
    return equipment.is_downloaded;
  }

  public IEnumerator loadEnemyCoroutine(int enemy_id) {
    if (load_col != null) {
      StopCoroutine(load_col);
    }
    is_load_ = false;
    load_col = loadEnemy(enemy_id);
    yield return StartCoroutine(load_col);
    is_load_ = true;
    load_col = null;
  }
  /// <summary>
  /// Loads only a body and an attack parameter set. There is no `Release`, face, hair or
  /// accessories, so `CharacterInitialize` skips the hair and face step.
  /// </summary>
  public IEnumerator loadEnemy(int enemy_id) {
    resources_character_id = enemy_id;

    DataSystem data_system = GameSystem.instance.data_system;
    AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load;
    List<AssetsDataLoad.AssetsData> data_list = new List<AssetsDataLoad.AssetsData>();
    {
      GameSystem.instance.common_resources.ShadarLoad();
      while(!GameSystem.instance.common_resources.shadar_loaded) {
        yield return null;
      }
    }
    {
      AvatarEquipment enemy_model = data_system.resources_data_system.GetEnemyModel(resources_character_id);
      body_avatar = GameObject.Instantiate(enemy_model);
      yield return null;
      if (CheckSpawnedObject(body_avatar) == false) {
        data_list.Add(body_avatar.GetAssetsData());
      }

    }

    // The enemy kind is (`enemy_id` / 100) % 100 with integer math. For example, 123456 becomes
    // 1234, then 34.
    animators_ctrl = Object.Instantiate((AttackParamBase)GameSystem.instance.data_system.resources_data_system.GetEnemyKindParam(resources_character_id / 100 % 100));
    yield return null;
    if (animators_ctrl != null && animators_ctrl.is_loaded == false) {
      data_list.Add(animators_ctrl.GetAssetsData());
    }

    foreach (AssetsDataLoad.AssetsData data in data_list) {
      StartCoroutine(assets_data_load.loadAsset(data));
    }

    while (true) {
      bool is_end = true;
      foreach (AssetsDataLoad.AssetsData data in data_list) {
        if (data.is_end == false) {
          is_end = false;
        }
      }
      if (is_end) {
        break;
      }
      yield return null;
    }
  }

  /// <summary>
  /// The pool path spawns at the origin under the parent. The other path instantiates and then
  /// reparents. Both then force local position to `pos`, rotation to identity and scale to one,
  /// discarding the prefab root's own rotation and scale.
  /// </summary>
  public Transform Spawn(Transform trs, Vector3 pos, Transform parent = null) {
    if (use_pool_system_) {
      Transform tf = pool_system_.Spawn(tag_name_, trs ,Vector3.zero, Quaternion.identity, parent);
      tf.localPosition = pos;
      tf.localRotation = Quaternion.identity;
      tf.localScale = Vector3.one;
      return tf;
    } else {
      Transform tf = Object.Instantiate(trs) as Transform;
      tf.parent = parent;
      tf.localPosition = pos;
      tf.localRotation = Quaternion.identity;
      tf.localScale = Vector3.one;
      return tf;
    }
  }
  public Transform Spawn(GameObject obj, Vector3 pos, Transform parent = null) {
    return Spawn(obj.transform, pos, parent);
  }
  public Transform Spawn(Transform trs, Transform parent = null) {
    return Spawn(trs, Vector3.zero, parent);
  }
  public Transform Spawn(GameObject obj, Transform parent = null) {
    return Spawn(obj, Vector3.zero, parent); 
  }
  /// <summary>
  /// With pooling, only a transform registered in `equipment_tf_list` is returned. The loop breaks
  /// right after removing from the list, so the modified list is never enumerated further.
  /// </summary>
  public void DespawnEquipment(Transform target) {
    if ((use_pool_system_ == true) && (pool_system_ != null)) {
      foreach (Transform tf in equipment_tf_list) {
        if (tf == target) {
          pool_system_.Despawn(tag_name_, tf);
          tf.parent = chara_pool_transform;

          equipment_tf_list.Remove(tf);
          spring_bone_setter_dic_.Remove(tf);
          break;
        }
      }
    } else {
      GameObject.Destroy(target.gameObject);
    }
  }

  /// <summary>
  /// Parents the part under the child named after its `set_kind` (`LocatorKind.Head` looks for
  /// "Head"). It applies the stored position and angles, the Character layer and shaders.
  /// </summary>
  private Transform SetObject(SetObject obj_param) {
    Transform add_trans = Utility.GetChildTrans(this.transform, obj_param.set_kind.ToString());
    Transform obj_tf = this.Spawn(obj_param.set_gameobject.transform, obj_param.set_position, add_trans);
    obj_tf.localEulerAngles = obj_param.set_angle;
    Utility.SetLayerAll(obj_tf, LayerMask.NameToLayer("Character"));
    Utility.FindSetShader(obj_tf);
    return obj_tf;
  }


  /// <summary>
  /// Requires a finished load. When the body prefab name matches the spawned one, the body is kept
  /// and only equipment, hair and face are respawned; otherwise everything is despawned and a new
  /// body is spawned.
  /// </summary>
  public void CharacterInitialize(ControlType control = ControlType.Normal, bool use_pool_system = true, bool dev = false) {
    character_id = resources_character_id;

    use_pool_system_ = use_pool_system;


    CharacterCommonResources common_resources = GameSystem.instance.common_resources;

    if (set_body_tf_name_ == body_avatar.setObject.name) {
      EquipmentDespawn();
      HairDespawn();
      FaceDespawn();
    } else {
      CharacterDespawn();
      body_tf = Spawn(body_avatar.setObject, Vector3.zero, this.transform);
      set_body_tf_name_ = body_avatar.setObject.name;
      // Pushes the body along local forward. For example, `model_offset` 0.5 gives local position
      // (0, 0, 0.5).
      body_tf.localPosition = Vector3.forward * body_avatar.model_offset;
      Utility.FindSetShader(body_tf);
      animator = body_tf.GetComponent<Animator>();
      animator.enabled = true;
      // Root motion is turned off so animation cannot move the body transform.
      if (animator.applyRootMotion == true) {
        animator.applyRootMotion = false;
      }
      // Direct children are checked in order, and the first whose name contains "root" or "Root"
      // becomes the body root for spring bones and the shadow.
      foreach (Transform tf in body_tf) {
        if (tf.name.Contains("root")) {
          body_root_transform_ = tf;
          break;
        } else if (tf.name.Contains("Root")) {
          body_root_transform_ = tf;
          break;
        }
      }

      body_meshs_.Clear();
      body_meshs_.AddRange(body_tf.GetComponentsInChildren<SkinnedMeshRenderer>());
    }

    string find_name = "Head";

    Transform body_head_tf = Utility.GetChildTrans(body_tf, find_name);
    if (body_head_tf != null) {
      Transform body_neck_tf = body_head_tf;
      // Zeroes the local rotation of both the head and its parent, since `body_neck_tf` is the
      // head itself.
      body_head_tf.parent.localEulerAngles = body_neck_tf.localEulerAngles = new Vector3();
      // Hair and face are spawned only when the body has a Head and both hair and face data exist.
      // An enemy body has neither, so it gets no face.
      if ((hair_avatar != null) && (face_avatar != null)) {
        foreach (SetObject set_object in hair_avatar.setObjectList) {
          hair_tf.Add(SetObject(set_object));
        }
        face_tf = Spawn(face_avatar.setObject, Vector3.zero, body_head_tf);

        face_resource_reference = face_tf.GetComponent<FaceResourceReference>();
        // A face prefab without the reference component gets one added and initialized, so shader
        // and eye code can rely on it.
        if (face_resource_reference == null) {
          face_resource_reference = face_tf.gameObject.AddComponent<FaceResourceReference>();
          face_resource_reference.Init();
        }

        Utility.SetLayerChildrens(face_tf, LayerMask.NameToLayer("Character"));
        Utility.FindSetShader(face_tf);
        f_anim = face_tf.GetComponent<Animator>();
        f_anim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
      }
    }
    // Runs after body, hair and face are spawned so their setters are present when the initializer
    // is filled.
    SetSpringBone();
    if (prefab_loader_ != null) {
      prefab_loader_.LocatorReset();
    }

    SetAccessories();
    // The previous motion control is destroyed before a new one is added below.
    if (motion_control_ != null) {
      Object.Destroy(motion_control_);
    }

    // The shadow is created once and survives re-initialization with the same body.
    // `CharacterDespawn` destroys it.
    if (shadow_contorol == null) {
      SetShadow();
    }

    order_ctrl_ = this.gameObject.GetComponent<UpdateOrderController>();
    if (order_ctrl_ == null) {
      order_ctrl_ = this.gameObject.AddComponent<UpdateOrderController>();
    }
    // Cleared here; `HeadLookInit` sets it again only for Normal and View characters with a
    // character face.
    order_ctrl_.HeadLookUpdate = null;

    switch (control) {
    case ControlType.Normal:
      if ((face_resource_reference != null) && (face_resource_reference.character_face)) {
        HeadLookInit(body_head_tf);
        head_look_controller_.overrideAnimation = true;
      } 

      motion_control_ = this.gameObject.AddComponent<MotionControl>();
      motion_control_.override_idle_face_smile = true;
      animator.runtimeAnimatorController = body_ctrl_;
      animator.SetBool("View", false);

      break;
    case ControlType.Battle:
    case ControlType.Enemy:
      shader_high = CharacterResourcesManager.ShadarQuality.kBattle;
      // Battle and Enemy end with no head look controller, so the look angle properties fall back
      // to 0.
      head_look_controller_ = body_tf.gameObject.GetComponent<HeadLookController>();
      if (head_look_controller_ != null) {
        head_look_controller_ = null;
      }
      // Outside dev mode the model uses battle motion and the controller from `animators_ctrl`,
      // and the `FaceControl` is linked to that motion control. Dev mode keeps `body_ctrl_` with
      // view motion.
      if (dev == false) {
        motion_control_ = this.gameObject.AddComponent<BattleModelMotionControl>();
        animator.runtimeAnimatorController = body_ctrl_ = animators_ctrl.motion_controller_;
        face_control = body_tf.gameObject.GetComponent<FaceControl>();
        if (face_control == null) {
          face_control = body_tf.gameObject.AddComponent<FaceControl>();
        }
        face_control.ctrl = motion_control_ as BattleModelMotionControl;

      } else {
        motion_control_ = this.gameObject.AddComponent<ViewMotionControl>();
        animator.runtimeAnimatorController = body_ctrl_;
      }
      motion_control_.override_idle_face_smile = false;

      break;
    case ControlType.View:
      if ((face_resource_reference != null) && (face_resource_reference.character_face)) {
        HeadLookInit(body_head_tf);
        head_look_controller_.overrideAnimation = true;
      } 

      motion_control_ = this.gameObject.AddComponent<ViewMotionControl>();
      motion_control_.override_idle_face_smile = false;
      animator.runtimeAnimatorController = body_ctrl_;

      break;
    }

    // Enemies get per-material enemy shaders and the Enemy layer. Everything else gets
    // quality-based shaders, zero cheek power and the Character layer.
    if (control != ControlType.Enemy) {
      SetShadarQuality(shader_high);
      SetFaceCheekPower(0);
      Utility.SetLayerChildrens(body_tf, LayerMask.NameToLayer("Character"));
    } else {
      foreach (SkinnedMeshRenderer body in body_meshs_) {
        // Unity's `material` property gives each renderer its own material instance, so the enemy
        // shader swap changes only this model.
        body.material.shader = common_resources.get_enemy_shader(body.material.shader);
      }
        Utility.SetLayerChildrens(body_tf, LayerMask.NameToLayer("Enemy"));

    }


    animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;

    // The motion control uses the shadow's transform as its body root, so the shadow must exist by
    // this point; `SetShadow` above ensures it.
    shadow_contorol.fixed_height = true;
    motion_control_.bodyRootTransform = shadow_contorol.transform;

    motion_control_.modelTransform = body_tf;
    motion_control_.animator = animator;
    animator.speed = 1.0f;
    if (f_anim != null) {
      motion_control_.face_animator_ = f_anim;
      f_anim.speed = 1.0f;
    }


    is_load_ = true;
  }


  /// <summary>
  /// Waits one frame before resetting spring bone positions.
  /// </summary>
  IEnumerator WaitSpringBonePositionReset() {
    yield return null;
    SpringBonePositionReset();
  }

  /// <summary>
  /// Worked cases: `kBattle` gives false at any quality. `kBase` gives true only at High. `kTalk`
  /// gives false only at Low, so a quality that is neither High nor Low is low for `kBase` but high
  /// for `kTalk`.
  /// </summary>
  public bool GetShadarQuality(ShadarQuality quality) {
    bool use_high = false;

    switch (quality) {
    case CharacterResourcesManager.ShadarQuality.kBattle: {
        use_high = false;
      }

      break;
    case CharacterResourcesManager.ShadarQuality.kBase: {
        if (GameSystem.instance.data_system.user_param.image_quality == ImageQuality.High) {
          use_high = true;
        } else {
          use_high = false;
        }
      }
      break;
    case CharacterResourcesManager.ShadarQuality.kTalk: {
        if (GameSystem.instance.data_system.user_param.image_quality == ImageQuality.Low) {
          use_high = false;
        } else {
          use_high = true;
        }
      }
      break;
    }
    return use_high;
  }


  /// <summary>
  /// Applies one shader choice to body meshes, hair skinned meshes and face materials. Face
  /// materials are matched by shader name, "face" being tested before "body", and materials whose
  /// names contain neither are left as they are.
  /// </summary>
  public void SetShadarQuality(CharacterResourcesManager.ShadarQuality quality) {
    CharacterCommonResources common_resources = GameSystem.instance.common_resources;
    bool use_high = false;

    use_high = GetShadarQuality(quality);

    foreach (SkinnedMeshRenderer body in body_meshs_) {
      body.material.shader = common_resources.get_body_shader(use_high);
    }
    foreach (Transform hair in hair_tf) {
      foreach (SkinnedMeshRenderer hair_skin in hair.GetComponentsInChildren<SkinnedMeshRenderer>()) {
        hair_skin.material.shader = common_resources.get_body_shader(use_high);
      }
    }

    if (face_tf != null) {
      if (face_resource_reference.character_face) {
        foreach (Material material in face_resource_reference.face_mesh.materials) {
          if (material.shader.name.Contains("face")) {
            material.shader = common_resources.get_face_shader(use_high);
          } else if (material.shader.name.Contains("body")) {
            material.shader = common_resources.get_body_shader(use_high);
          }
        }
      }
    }

  }

  public void SpringBonePositionReset() {
    if (spring_bone_initializer_ != null) {
      spring_bone_initializer_.manager.PositionReset();
    }
  }

  /// <summary>
  /// The anchor sits 1 unit forward of a yawed root. For example, an angle of 90 puts it at local
  /// (1, 0, 0), and the head controller then looks toward it.
  /// </summary>
  public void HeadLookAngle(float angle) {
    LookAngleRootInit();
    look_angle_root_.localEulerAngles = new Vector3(0, angle, 0);
    if (head_look_controller_ != null) {
      head_look_controller_.target = look_angle_anchor_;
    }
  }
  /// <summary>
  /// Same yawed anchor as the head version, but the eye controller aims at it instead.
  /// </summary>
  public void EyeLookAngle(float angle) {
    LookAngleRootInit();
    look_angle_root_.localEulerAngles = new Vector3(0, angle, 0);
    if (look_camera_eye_ != null) {
      look_camera_eye_.target = look_angle_anchor_;
    }
  }

  public void HeadLook(Transform target) {
    if (head_look_controller_ != null) {
      head_look_controller_.target = target;
    }
  }

  public void HeadLook(Vector3 target_world_pos) {
    if (head_look_controller_ != null) {
      head_look_controller_.target_positon = target_world_pos;
    }
  }

  public void EyeLook(Transform target) {
    if (look_camera_eye_ != null) {
      look_camera_eye_.target = target;
    }
  }

  public void EyeLook(Vector3 target_world_pos) {
    if (look_camera_eye_ != null) {
      look_camera_eye_.target_positon = target_world_pos;
    }
  }

  /// <summary>
  /// Creates the root and anchor once, parented under this object. `CharacterDespawn` destroys
  /// them.
  /// </summary>
  private void LookAngleRootInit() {
    if (look_angle_root_ == null) {
      look_angle_root_ = new GameObject("look_root").transform;
      look_angle_anchor_ = new GameObject("look_angle").transform;
      look_angle_root_.SetParent(transform, false);
      look_angle_anchor_.SetParent(look_angle_root_, false);
      look_angle_anchor_.localPosition = new Vector3(0, 0, 1);
    }
  }
  /// <summary>
  /// Adds a single-segment head controller to the body only if none exists; the new segment both
  /// starts and ends at the head. Every call hooks it into the update order controller, zeroes its
  /// angles and ensures the face has an eye controller. `order_ctrl_` and `face_tf` must already be
  /// set.
  /// </summary>
  private HeadLookController HeadLookInit(Transform head_trs) {
    head_look_controller_ = body_tf.gameObject.GetComponent<HeadLookController>();
    if (head_look_controller_ == null) {
      head_look_controller_ = body_tf.gameObject.AddComponent<HeadLookController>();
      head_look_controller_.segments = new BendingSegment[1];
      head_look_controller_.rootNode = body_tf;
      BendingSegment segment = new BendingSegment();
      segment.firstTransform = head_trs;
      segment.lastTransform = head_trs;
      segment.thresholdAngleDifference = 0.25f;
      segment.bendingMultiplier = 0.6f;
      segment.maxAngleDifference = 15;
      segment.maxBendingAngle = 60;
      segment.responsiveness = 5;
      head_look_controller_.segments[0] = segment;
      head_look_controller_.headLookVector = Vector3.back;
      head_look_controller_.Init();
    }
    order_ctrl_.HeadLookUpdate = head_look_controller_.HeadLook;
    //Reset
    head_look_controller_.AngleH = 0;
    head_look_controller_.AngleV = 0;
    head_look_controller_.AngleZ = 0;

    look_camera_eye_ = face_tf.GetComponent<LookCameraEye>();
    if (look_camera_eye_ == null) {
      look_camera_eye_ = face_tf.gameObject.AddComponent<LookCameraEye>();
      look_camera_eye_.ctrl_ = face_resource_reference;
    } 

    return head_look_controller_;
  }


  /// <summary>
  /// Reuses or adds the prefab loader, binds it to this manager and gives it the current
  /// `equipment_list`.
  /// </summary>
  public void SetAccessories() {
    prefab_loader_ = this.gameObject.GetComponent<ModelPrefabLoader>();
    if (prefab_loader_ == null) {
      prefab_loader_ = this.gameObject.AddComponent<ModelPrefabLoader>();
    }
    prefab_loader_.Init(this);
    prefab_loader_.Set(equipment_list);
  }
  /// <summary>
  /// Does nothing unless a model is loaded. It removes equipment, hair, face, shadow, spring bones
  /// and look targets. The body goes back to the pool, or is destroyed when pooling is off or the
  /// pool is missing.
  /// </summary>
  public void CharacterDespawn() {
    if (is_load_) {
      EquipmentDespawn();

      HairDespawn();

      FaceDespawn();

      set_body_tf_name_ = null;


      if (shadow_contorol != null) {
        Object.Destroy(shadow_contorol.gameObject);
        shadow_contorol = null;
      }

      if (spring_bone_initializer_ != null) {
        spring_bone_initializer_.manager.OnUpdateClear();
        spring_bone_initializer_.RemoveAllSpringBoneSetter();
        spring_bone_initializer_ = null;
      }

      if (order_ctrl_ != null) {
        order_ctrl_.HeadLookUpdate = null;
        order_ctrl_ = null;
      }
      if (head_look_controller_ != null) {
        head_look_controller_.target = null;
        head_look_controller_ = null;
      }

      if ((use_pool_system_ == true) & (pool_system_ != null) && (chara_pool_transform != null)) {
        if (body_tf != null) {
          pool_system_.Despawn(tag_name_, body_tf,0.0f);
          body_tf.parent = chara_pool_transform;
        }
      } else {
        if (body_tf != null) {
          Object.Destroy(body_tf.gameObject);
        }
      }

      body_tf = null;
      body_root_transform_ = null;
      animator = null;
      body_meshs_.Clear();
      spring_bone_setter_dic_.Clear();

      if (look_angle_root_ != null) {
        Object.Destroy(look_angle_root_.gameObject);
        look_angle_root_ = null;
      }

      is_load_ = false;
    }
  }

  /// <summary>
  /// Only the pooled path returns transforms. With pooling off, nothing is despawned here and the
  /// list is left as is.
  /// </summary>
  private void EquipmentDespawn() {
    if ((use_pool_system_ == true) && (pool_system_ != null) && (chara_pool_transform != null)) {
      foreach (var equipment_ in equipment_tf_list) {
        if (equipment_ != null) {
          if (spring_bone_setter_dic_.ContainsKey(equipment_)) {
            spring_bone_initializer_.RemoveSpringBoneSetter(spring_bone_setter_dic_[equipment_]);
          }
          pool_system_.Despawn(tag_name_, equipment_, 0.0f);
          equipment_.parent = chara_pool_transform;
        }
      }
      equipment_tf_list.Clear();
    }
  }
  /// <summary>
  /// Besides hair, this also returns visible icons and icons still fading out, then stops any icon
  /// coroutines.
  /// </summary>
  private void HairDespawn() {
    if (pool_system_ != null) {
      foreach (var icon_pair in icon_list) {
        pool_system_.Despawn(tag_name_, icon_pair.Value.transform);
      }

      foreach (var despawn_tf in despawn_list) {
        pool_system_.Despawn(tag_name_, despawn_tf.transform);
      }
    }
    icon_list.Clear();
    despawn_list.Clear();

    foreach (var hair in hair_tf) {
      if (hair != null) {
        if (spring_bone_setter_dic_.ContainsKey(hair)) {
          spring_bone_initializer_.RemoveSpringBoneSetter(spring_bone_setter_dic_[hair]);
        }
        if ((use_pool_system_ == true) && (pool_system_ != null) && (chara_pool_transform != null)) {
          pool_system_.Despawn(tag_name_, hair, 0.0f);
          hair.parent = chara_pool_transform;
        } else {
          Object.Destroy(hair.gameObject);
        }
      }
    }
    hair_tf.Clear();

    foreach (var it in icon_coroutine_list) {
      StopCoroutine(it.Value);
    }
  }
  /// <summary>
  /// The eye controller reference is dropped and the `FaceControl` component destroyed before the
  /// face transform is pooled or destroyed.
  /// </summary>
  private void FaceDespawn() {
    if (look_camera_eye_ != null) {
      look_camera_eye_ = null;
    }
    if (face_control != null) {
      Object.Destroy(face_control);
      face_control = null;
    }
    face_resource_reference = null;

    if (face_tf != null) {
      if ((use_pool_system_ == true) && (pool_system_ != null) && (chara_pool_transform != null)) {
        pool_system_.Despawn(tag_name_, face_tf, 0.0f);
        face_tf.parent = chara_pool_transform;
      } else {
        Object.Destroy(face_tf.gameObject);
      }
      face_tf = null;
    }
  }

  /// <summary>
  /// Runs after animation each frame to hold the look anchor 0.1 above the face. For example, a
  /// face at y 1.5 puts the anchor at y 1.6. This needs `face_tf` whenever the look root exists.
  /// </summary>
  void LateUpdate() {
    if (look_angle_root_ != null) {
      anchor_pos = look_angle_anchor_.position;
      anchor_pos.y = face_tf.position.y + 0.1f;
      look_angle_anchor_.position = anchor_pos;
    }
  }


  /// <summary>
  /// Reuses or adds the initializer, roots it at the body root, and registers every spring bone
  /// setter under the body plus a collider setter on the body itself.
  /// </summary>
  private void SetSpringBone() {
    spring_bone_initializer_ = GetComponent<SpringBoneInitializer>();
    if (spring_bone_initializer_ == null) {
      spring_bone_initializer_ = this.gameObject.AddComponent<SpringBoneInitializer>();
    }

    spring_bone_initializer_.Initialization(body_root_transform_);

    foreach (SpringBoneSetter setter_ in body_tf.GetComponentsInChildren<SpringBoneSetter>()) {
      spring_bone_initializer_.SetSpringBoneSetter(setter_);
      if (spring_bone_setter_dic_.ContainsKey(setter_.transform) == false) {
        spring_bone_setter_dic_.Add(setter_.transform, setter_);
      } 
    }

    {
      SpringColliderSetter setter_ = body_tf.gameObject.GetComponent<SpringColliderSetter>();
      if (setter_ != null) {
        spring_bone_initializer_.SetSpringColliderSetter(setter_);
      }
    }

  }

  /// <summary>
  /// Parents a new shadow at the body origin and targets the body root. Its scale is uniform; for
  /// example, `shadow_scale` 1.2 gives (1.2, 1.2, 1.2).
  /// </summary>
  public void SetShadow() {
    GameObject shadow_obj = Object.Instantiate(Resources.Load(shadow_pass) as GameObject) as GameObject;
    shadow_contorol = shadow_obj.GetComponent<ShadowContorol>();
    shadow_contorol.shadow_scale = Vector3.one * body_avatar.shadow_scale;
    shadow_obj.transform.parent = body_tf;
    shadow_obj.transform.localPosition = Vector3.zero;
    shadow_contorol.Target = body_root_transform_;
  }

  /// <summary>
  /// Relayers the icons already shown. Icons spawned later read `icon_layer` in `SetCharaIconOn`,
  /// and it stays 0 until this is called.
  /// </summary>
  public void SetIconLayer(string layer_name) {
    icon_layer = LayerMask.NameToLayer(layer_name);

    foreach (var icon in icon_list) {
      Utility.SetLayerAll(icon.Value.transform, icon_layer);
    }
  }

  /// <summary>
  /// Stored so icons spawned later also face this target.
  /// </summary>
  public void SetEmotionalIconBillbordTarget(Transform target) {
    icon_target_ = target;

    foreach (var icon in icon_list) {
      icon.Value.SetBillboardTarget(icon_target_);
    }
  }

  /// <summary>
  /// A type already shown is ignored. Otherwise the icon is spawned at the body's "locater_head_0"
  /// child, given the current layer and billboard target, and activated.
  /// </summary>
  public void SetCharaIconOn(int in_icon_type) {
    if (icon_list.ContainsKey(in_icon_type)) {
      return ;
    }

    Transform icon_head = pool_system_.Spawn(tag_name_, 
        GameSystem.instance.emotional_manager.icon_object_list_[in_icon_type].transform,
        Vector3.zero, Quaternion.identity, Utility.GetChildTrans(body_tf, "locater_head_0"));
    icon_head.localPosition = Vector3.zero;

    Utility.SetLayerAll(icon_head, icon_layer);

    icon_list.Add(in_icon_type, icon_head.GetComponent<EmotionalControl>());
    icon_list[in_icon_type].SetBillboardTarget(icon_target_);
    icon_list[in_icon_type].SetActiveEmotional(true);
  }

  /// <summary>
  /// Coroutines cannot start on an inactive object, so the call is dropped then. Otherwise any
  /// running coroutine for this type is replaced by a fade-out.
  /// </summary>
  public void SetCharaIconOff(int in_icon_type) {
    if (!this.gameObject.activeInHierarchy) {
      return ;
    }

    if (icon_coroutine_list.ContainsKey(in_icon_type)) {
      StopCoroutine(icon_coroutine_list[in_icon_type]);
      icon_coroutine_list.Remove(in_icon_type);
    }

    IEnumerator coroutine = IconDeleteCoroutine(in_icon_type);
    icon_coroutine_list.Add(in_icon_type, coroutine);
    StartCoroutine(coroutine);
  }

  /// <summary>
  /// Treats icon types as 0 through the count of `EmotionalKind` values minus 1, and hides each in
  /// turn.
  /// </summary>
  public void SetCharaIconAllOff() {
    int icon_count = System.Enum.GetValues(typeof(EmotionalKind)).Length;
    for (int i = 0; i < icon_count; ++i) {
      SetCharaIconOff(i);
    }
  }

  /// <summary>
  /// Any running coroutine for this type is replaced by one that shows the icon, waits `in_time`
  /// seconds, then hides it.
  /// </summary>
  public void SetCharaIconTime(int in_icon_type, float in_time) {
    if (!this.gameObject.activeInHierarchy) {
      return ;
    }

    IEnumerator coroutine = IconCoroutine(in_icon_type, in_time);
    if (icon_coroutine_list.ContainsKey(in_icon_type)) {
      StopCoroutine(icon_coroutine_list[in_icon_type]);
      icon_coroutine_list.Remove(in_icon_type);
    }
    icon_coroutine_list.Add(in_icon_type, coroutine);
    StartCoroutine(coroutine);
  }

  IEnumerator IconCoroutine(int in_icon_type, float in_time) {
    SetCharaIconOn(in_icon_type);

    yield return new WaitForSeconds(in_time);

    SetCharaIconOff(in_icon_type);
  }

  /// <summary>
  /// The icon leaves `icon_list` at once, so the same type can be shown again while this one fades.
  /// It waits in `despawn_list` until the control reports the end, then returns to the pool.
  /// </summary>
  IEnumerator IconDeleteCoroutine(int in_icon_type) {
    if (!icon_list.ContainsKey(in_icon_type)) {
      yield break;
    }

    EmotionalControl ctrl = icon_list[in_icon_type];
    icon_list.Remove(in_icon_type);
    ctrl.SetActiveEmotional(false);

    despawn_list.Add(ctrl.transform);

    while (!ctrl.is_end) {
      yield return null;
    }

    if (icon_coroutine_list.ContainsKey(in_icon_type)) {
      StopCoroutine(icon_coroutine_list[in_icon_type]);
      icon_coroutine_list.Remove(in_icon_type);
    }
    despawn_list.Remove(ctrl.transform);

    pool_system_.Despawn(tag_name_, ctrl.transform);
  }

  #region Mono API
  /// <summary>
  /// Resolves the pool system and this tag's pool transform, both of which `Spawn` and the despawn
  /// paths need.
  /// </summary>
  void Awake() {
    pool_system_ = GameSystem.instance.pool_system;
    chara_pool_transform = pool_system_.CreateTag(tag_name_).spawn_pool_.transform;
  }

  /// <summary>
  /// Releases loaded equipment data. Only the shared equipment list is also destroyed and cleared;
  /// the body, hair and face fields keep their references.
  /// </summary>
  void Release() {

    if (body_avatar != null) {
      body_avatar.Release();
    }
    if (hair_avatar != null) {
      hair_avatar.Release();
    }
    if (face_avatar != null) {
      face_avatar.Release();
    }
    foreach (AvatarEquipment equipment_ in equipment_list) {
      equipment_.Release();
      Object.Destroy(equipment_);
    }
    equipment_list.Clear();

    if (animators_ctrl != null) {
      animators_ctrl.Release();
    }
  }

  /// <summary>
  /// Stops any running load, then despawns the model and releases its data before dropping the
  /// references.
  /// </summary>
  void OnDestroy() {
    if (load_col != null) {
      StopCoroutine(load_col);
    }
    load_col = null;
    CharacterDespawn();
    Release();

    body_root_transform_ = null;
    animators_ctrl = null;
    body_avatar = null;
    hair_avatar = null;
    face_avatar = null;
    body_ctrl_ = null;
    
  }
  #endregion Mono API
}
