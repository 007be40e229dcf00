/*
 * Popup that shows a character's name, icons, status values, skill plates and active conditions,
 * with one Open overload each for a battle character, a player's weapon and costume pair, and an
 * enemy id and level. Every Open shows the skill tab and then routes to SetPlayerNameText or
 * SetEnemyNameText. Those two create eight skill plates on first use and fill them: in player mode
 * indexes 0-3 hold weapon skills, 4 the costume passive and 5-7 costume abilities, while enemy
 * mode fills all eight from its own list. Equipment icons and detail popups come from the "Menu"
 * pool. Tapping an icon or a player skill plate opens an equipment or skill detail window, which
 * is despawned again through its close callback. Condition plates are destroyed and rebuilt each
 * time a battle character is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillInformationWindow : PopupBase {

/// <summary>
/// X position that SetWindow gives the name block in battle mode. Y and Z are kept.
/// </summary>
public float icon_pos_x = 45f;
public float icon_pos_interval = 17f;
public float icon_correction_pos = 80f;
[SerializeField]
private UILabel name_label_text_;                   // キャラクター名のラベル
[SerializeField]
private GameObject name_body;
[SerializeField]
private BattleSkillInformationPlate PlatePrefab;
[SerializeField]
private BattleConditionInformationPlate ConditionPlatePrefab;
/// <summary>
/// Built once by SkillInformationInitialize. The code indexes it 0-7 directly, so its order and
/// count of eight must stay as created.
/// </summary>
private List<BattleSkillInformationPlate> skill_plate_list = new List<BattleSkillInformationPlate>();
/// <summary>
/// Rebuilt on every SetNameText call. ResetConditionPlate destroys the old plates first.
/// </summary>
private List<BattleConditionInformationPlate> condition_plate_list = new List<BattleConditionInformationPlate>();
public GameObject information_body;
[SerializeField]
private Transform weapon_skill_parent;
[SerializeField]
private Transform passive_skill_parent;
[SerializeField]
private Transform auto_skill_parent;
[SerializeField]
private Transform condition_parent;
[SerializeField]
private MenuEquipIcon weapon_icon_;
[SerializeField]
private MenuEquipIcon costume_icon_;
[SerializeField]
private Transform weapon_prefab_;
[SerializeField]
private Transform costume_prefab_;
[SerializeField]
private Transform weapon_parent_;
[SerializeField]
private Transform costume_parent_;
[SerializeField]
private MenuCommonIcon enemy_icon_;
[SerializeField]
private List<string> tab_sprite_name_ = new List<string>();
[SerializeField]
private List<UISprite> tab_sprite_list_ = new List<UISprite>();
[SerializeField]
private GameObject player_status_;
[SerializeField]
private GameObject enemy_status_;
[SerializeField]
private GameObject status_button_;
[SerializeField]
private GameObject name_plate_;
[SerializeField]
private GameObject skill_info_;
[SerializeField]
private GameObject condition_info_;
[SerializeField]
private UILabel hp_text_;
[SerializeField]
private UILabel atk_text_;
[SerializeField]
private UILabel def_text_;
[SerializeField]
private UILabel spd_text_;
[SerializeField]
private UILabel crt_rate_text_;
[SerializeField]
private UILabel crt_power_text_;
[SerializeField]
private UILabel en_hp_text_;
[SerializeField]
private UILabel en_atk_text_;
[SerializeField]
private UILabel en_def_text_;
[SerializeField]
private UILabel en_spd_text_;
[SerializeField]
private UILabel en_crt_rate_text_;
[SerializeField]
private UILabel en_crt_power_text_;

// スキル詳細表示
[SerializeField]
private Transform skill_detail_popup_prefab_ = null;    // 生成するスキル詳細用プレハブ
private SkillDetailWindow skill_detail_popup_;          // スキル詳細ウィンドウ

// 装備詳細表示
[SerializeField]
private Transform equip_detail_popup_prefab_ = null;    // 生成する装備詳細用プレハブ
private EquipDetailWindow equip_detail_popup_;          // 装備詳細ウィンドウ
/// <summary>
/// Stored by SetPlayerNameText and read when the weapon or costume icon is tapped, so the detail
/// shows the pair displayed last.
/// </summary>
private UserEquipParam weapon_, costume_;

/// <summary>
/// Set once plates exist. It also tells Start whether an Open call has already run.
/// </summary>
private bool is_start_ = false;

    /// <summary>
    /// When an Open call arrives before Start, plates already exist and the body is visible. The
    /// check keeps Start from hiding the body again in that case.
    /// </summary>
    protected void Start() {
        if (!is_start_) {
            information_body.gameObject.SetActive(false);
            SkillInformationInitialize();
        }
    }

    protected override void OnBackKey() {
        base.OnBackKey();
        Close();
    }

    /// <summary>
    /// Guarded so the eight plates are created only once, however many Open calls lead here.
    /// </summary>
    private void SkillInformationInitialize() {
        if (is_start_) {
            return;
        }

        is_start_ = true;

        // スキルテーブル生成。
        for (int i = 0; i < 4; i++) {
            // Four weapon plates, then one passive and three auto plates, giving indexes 0-3, 4
            // and 5-7.
            CreatePlate(weapon_skill_parent);
        }
        for (int i = 0; i < 1; i++) {
            CreatePlate(passive_skill_parent);
        }
        for (int i = 0; i < 3; i++) {
            CreatePlate(auto_skill_parent);
        }
    }

    /// <summary>
    /// Spawns each equipment icon only when the field is still empty, so icons assigned in the
    /// Inspector or spawned earlier are reused.
    /// </summary>
    private void CreateIcon() {
        //武器アイコン
        if (weapon_icon_ == null) {

            Transform equip = GameSystem.instance.pool_system.Spawn("Menu",weapon_prefab_,Vector3.zero,Quaternion.identity,weapon_parent_);
            equip.localPosition = new Vector3(0, 0, 0);

            weapon_icon_ = equip.GetComponent<MenuEquipIcon>();
            weapon_icon_.select_unit_.SetCallBack(OpenWeaponDetail);
            weapon_icon_.SetBoxColliderEnabled(true);
			// Icons start clickable in popup button state. SetNameText turns their colliders off
			// for battle display.
			weapon_icon_.SetButtonState(ButtonState.Popup);
        }

        //衣装アイコン
        if (costume_icon_ == null) {
            Transform equip = GameSystem.instance.pool_system.Spawn("Menu", costume_prefab_, Vector3.zero, Quaternion.identity, costume_parent_);
            equip.localPosition = new Vector3(0, 0, 0);

            costume_icon_ = equip.GetComponent<MenuEquipIcon>();
            costume_icon_.select_unit_.SetCallBack(OpenCostumeDetail);
            costume_icon_.SetBoxColliderEnabled(true);
			costume_icon_.SetButtonState(ButtonState.Popup);
        }

    }

    /// <summary>
    /// Skill plates are instantiated rather than pooled. Because SetParent keeps world placement,
    /// local position and scale are reset afterwards so the plate sits at the parent's origin at
    /// unit size.
    /// </summary>
    private void CreatePlate(Transform parent) {
        // 子オブジェクト生成・登録
        var create_plate = Instantiate(PlatePrefab, Vector3.zero, Quaternion.identity);
        create_plate.gameObject.transform.SetParent(parent);
        create_plate.gameObject.transform.localPosition = Vector3.zero;
        create_plate.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        skill_plate_list.Add(create_plate);
    }

    /// <summary>
    /// Same placement as skill plates, under the condition parent, then filled with one buff and
    /// its icon type.
    /// </summary>
    private void CreateConditionPlate(BattleParam.BuffParameter param, IconRenderType icon_type){
        // 子オブジェクト生成・登録
        var create_plate = Instantiate(ConditionPlatePrefab, Vector3.zero, Quaternion.identity);
        create_plate.gameObject.transform.SetParent(condition_parent);
        create_plate.gameObject.transform.localPosition = Vector3.zero;
        create_plate.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        create_plate.SetData(param, icon_type);
        condition_plate_list.Add(create_plate);

    }

    /// <summary>
    /// Destroyed plates are dropped from the list, and the grid is flagged to lay out its remaining
    /// children again.
    /// </summary>
    private void ResetConditionPlate()
    {
        foreach (var plate in condition_plate_list)
        {
            Destroy(plate.gameObject);
        }
        condition_plate_list.Clear();
        condition_parent.GetComponent<UIGrid>().repositionNow = true;
    }

	// 戦闘中。.
	public void Open(CharacterControl character)
    {
        // Battle mode: the name plate is hidden and the status button is shown, then SetWindow
        // fills everything from the live character.
        base.Open();

        SetSkillWindow();

        information_body.gameObject.SetActive(true);
        name_plate_.SetActive(false);
        status_button_.SetActive(true);

        SetWindow(character);
    }

	// プレイヤー詳細.
	public void Open(UserEquipParam weapon, UserEquipParam costume){
        // Player detail mode: the name plate is shown and the status button is hidden.
        base.Open();

        SetSkillWindow();

        information_body.gameObject.SetActive(true);
		name_plate_.SetActive (true);
        status_button_.SetActive(false);

		SetPlayerNameText(weapon, costume);
	}

    // 敵詳細.
    public void Open(int enemy_id, int enemy_lv)
    {
        // Enemy detail mode looks the enemy up by id and level instead of reading a live
        // character.
        base.Open();

        SetSkillWindow();
        information_body.gameObject.SetActive(true);
        name_plate_.SetActive(true);
        status_button_.SetActive(false);

        SetEnemyNameText(enemy_id, enemy_lv);
    }

	public void SetWindow(CharacterControl character)
    {
        // Only X changes, to icon_pos_x. Y and Z are copied from the current position.
        name_body.gameObject.transform.localPosition = new Vector3(icon_pos_x, name_body.gameObject.transform.localPosition.y, name_body.gameObject.transform.localPosition.z);
        SetNameText(character);
    }

    /// <summary>
    /// Battle display path. It picks the name, fills status and skills by character kind, then
    /// rebuilds the condition plates from the character's current buffs.
    /// </summary>
    public void SetNameText(CharacterControl character) {
        CreateIcon();

        string full_name = string.Empty;
        // In battle the equipment icons stay visible but cannot be tapped, so no equipment detail
        // opens from here.
        weapon_icon_.SetBoxColliderEnabled(false);
        costume_icon_.SetBoxColliderEnabled(false);
        // Players are named from the costume id, and everyone else from the stored character name.
        if (character.CheckPlayer())
        {
            full_name = Utility.GetCharaFullName(character.CharaParam.costume_user_equip_param_.id);
        }
        else
        {
            full_name = character.CharaParam.CharacterName;
        }
        name_label_text_.text = full_name;

        // Players and PvP enemies show equipment-based status and skills, and other kinds use the
        // enemy table. Both called methods write name_label_text_ again, so their name is the one
        // that remains on screen.
        if (character.CharaParam.kind_ == CharacterKind.kPlayer || (character.CharaParam.kind_ == CharacterKind.kPvpEnemy ))
        {
            SetPlayerNameText(character.CharaParam.weapon_user_equip_param_, character.CharaParam.costume_user_equip_param_);
        }
        else
        {
            SetEnemyNameText(character.CharaParam.instance_id, character.CharaParam.level_);
        }

        ResetConditionPlate();

        // The battle's condition manager decides whether each buff's mark renders as a buff or a
        // debuff icon.
        ConditionManager condition_manager = character.GetManager.battle_main.battle_system_control.condition_manager_;
        foreach (BattleParam.BuffParameter param in character.GetConditionList)
        {
            IconRenderType icon_type = condition_manager.CheckIconTypeBuffDebuff(param.Condition_Mark);
            CreateConditionPlate(param, icon_type);
        }
    }

    /// <summary>
    /// Enemy path: switches the status block to the enemy view, sets the icon and name, and fills
    /// the skill plates from the enemy's sub skill list.
    /// </summary>
    public void SetEnemyNameText(int id, int level) {
        SkillInformationInitialize();

        player_status_.SetActive(false);
        enemy_status_.SetActive(true);

        // エネミーデータ取得。
        BattleParam.CharacterParam cp = GameSystem.instance.data_system.dictionary_data_system.GetEnemyParam(id, level);
        enemy_icon_.SetIcon(cp.OriginalCharacterID);

        // 名前設定。
        string name_id = string.Format("enemy_name_{0:D3}", cp.OriginalCharacterID.ToString().Substring(4, 3));
        // The key uses three characters from index 4 of the original character id, so ids under
        // seven digits throw. The argument is already a string, so the D3 specifier has no effect.
        // For example, 12345678 gives "enemy_name_567".
        name_label_text_.text = GameSystem.instance.text_manager.GetTextData( name_id ).text;

        // スキルリストを生成する。
        for(int i = 0; i < 8; i++){
            // Every plate is cleared first, so plates beyond the list, or holding 80000000, stay
            // empty. Enemy plates get no detail callback.
            skill_plate_list[i].SetEmpty();

            if(i < cp.sub_skill_id_list.Count && cp.sub_skill_id_list[i] != 80000000){
                skill_plate_list[i].SetText(cp.sub_skill_id_list[i]);
            }
        }
    }

    /// <summary>
    /// スキル詳細を開く
    /// </summary>
    private void OpenSkillDetail(int id, int level) {
        // Spawns a skill detail window from the pool under this popup. The field keeps only the
        // latest window.
        PoolSystem pool_system = GameSystem.instance.pool_system;

        Transform skill = pool_system.Spawn(
                            "Menu",
                            skill_detail_popup_prefab_,
                            Vector3.zero,
                            Quaternion.identity,
                            this.transform
                            );
        // The window starts with zero Y scale and full X and Z.
        skill.localScale = new Vector3(1.0f, 0.0f, 1f);
        skill.localPosition = Vector3.zero;

        skill_detail_popup_ = skill.GetComponent<SkillDetailWindow>();
        skill_detail_popup_.Open(id, level);
        // The close callback is attached after Open and returns the window to the pool.
        skill_detail_popup_.close_callback += new WindowCallBack(CloseSkillDetail);
    }

    /// <summary>
    /// スキル詳細を閉じる
    /// </summary>
    private void CloseSkillDetail() {
        // The null check makes a second close call do nothing.
        var pool_system = GameSystem.instance.pool_system;

        // スキル詳細
        if (skill_detail_popup_ != null) {
            pool_system.Despawn("Menu", skill_detail_popup_.transform);
            skill_detail_popup_ = null;
        }

    }

    /// <summary>
    /// Tap handler for the weapon icon. The unit argument is ignored and the stored weapon is
    /// shown.
    /// </summary>
    private void OpenWeaponDetail(MenuSelectUnit unit)
    {
        OpenEquipDetail(weapon_);
    }

    private void OpenCostumeDetail(MenuSelectUnit unit)
    {
        OpenEquipDetail(costume_);
    }

    /// <summary>
    /// Same pooled spawn as the skill detail, but at full scale. Closing it runs CloseEquipDetail.
    /// </summary>
    private void OpenEquipDetail(UserEquipParam param)
    {
        PoolSystem pool_system = GameSystem.instance.pool_system;

        Transform skill = pool_system.Spawn(
                            "Menu",
                            equip_detail_popup_prefab_,
                            Vector3.zero,
                            Quaternion.identity,
                            this.transform
                            );
        skill.localScale = new Vector3(1.0f, 1f, 1f);
        skill.localPosition = Vector3.zero;

        equip_detail_popup_ = skill.GetComponent<EquipDetailWindow>();
        // Closing this window runs the equipment detail cleanup path.
        equip_detail_popup_.Open(param, CloseEquipDetail);
    }

    private void CloseEquipDetail()
    {
        var pool_system = GameSystem.instance.pool_system;

        // 装備詳細
        if (equip_detail_popup_ != null)
        {
            pool_system.Despawn("Menu", equip_detail_popup_.transform);
            equip_detail_popup_ = null;
        }

    }

    /// <summary>
    /// Player path. Icons and plates are ensured first, because the icon and plate fields are used
    /// below.
    /// </summary>
    public void SetPlayerNameText(UserEquipParam weapon, UserEquipParam costume) {
        CreateIcon();

        SkillInformationInitialize();
        
        weapon_ = weapon;
        costume_ = costume;
        var dictionary_data_system = GameSystem.instance.data_system.dictionary_data_system;
        DictionaryWeapon weapon_data = dictionary_data_system.GetWeaponDictionary(weapon.id);
        DictionaryCostume costume_data = dictionary_data_system.GetCostumeDictionary(costume.id);

        // 名前設定。
        string full_name = "character_full_name_" + costume_data.character_id_.ToString().Substring(6);
        // Key built from the costume's character id from index 6 on. For example, 12345678 gives
        // "character_full_name_78", and ids under six digits throw.
        name_label_text_.text = GameSystem.instance.text_manager.GetTextData( full_name ).text;

        player_status_.SetActive(true);
        enemy_status_.SetActive(false);

        // 装備アイコン設定
        weapon_icon_.InitIcon(weapon);
        costume_icon_.InitIcon(costume);

        // キャラクターステータスセット
        CalculatedEquipParam player_param = new CalculatedEquipParam(weapon, CalculatedEquipParam.CalculationType.Rack);
        // Each stat is the weapon value plus the costume value. Rack results fill the main labels,
        // and RackSymbol results fill the en_ labels below.
        CalculatedEquipParam costume_param = new CalculatedEquipParam(costume, CalculatedEquipParam.CalculationType.Rack);

        var hp = player_param.hp + costume_param.hp;
        hp_text_.text = hp.ToString();

        var attack = player_param.attack + costume_param.attack;
        atk_text_.text = attack.ToString();

        var defense = player_param.defence + costume_param.defence;
        def_text_.text = defense.ToString();

        var speed = player_param.speed + costume_param.speed;
        spd_text_.text = speed.ToString();

        var critical_rate = player_param.critical_rate + costume_param.critical_rate;
        crt_rate_text_.text = critical_rate.ToString();

        var critical_power = player_param.critical_power + costume_param.critical_power;
        crt_power_text_.text = critical_power.ToString();

        CalculatedEquipParam player_en_param = new CalculatedEquipParam(weapon, CalculatedEquipParam.CalculationType.RackSymbol);
        CalculatedEquipParam costume_en_param = new CalculatedEquipParam(costume, CalculatedEquipParam.CalculationType.RackSymbol);

        var en_hp = player_en_param.hp + costume_en_param.hp;
        en_hp_text_.text = en_hp.ToString();

        var en_attack = player_en_param.attack + costume_en_param.attack;
        en_atk_text_.text = en_attack.ToString();

        var en_defense = player_en_param.defence + costume_en_param.defence;
        en_def_text_.text = en_defense.ToString();

        var en_speed = player_en_param.speed + costume_en_param.speed;
        en_spd_text_.text = en_speed.ToString();

        var en_critical_rate = player_en_param.critical_rate + costume_en_param.critical_rate;
        en_crt_rate_text_.text = en_critical_rate.ToString();

        var en_critical_power = player_en_param.critical_power + costume_en_param.critical_power;
        en_crt_power_text_.text = en_critical_power.ToString();
        
        // スキルリストを生成する。
        int weapon_skill = weapon_data.GetUseSubSkillList(weapon.rare).Count;
        List<int> skill_list = weapon_data.GetUseSubSkillList(weapon.rare);
        // Weapon plates 0-3 take the sub skills allowed at the weapon's rarity, with the matching
        // skill_level entry. Extra plates are emptied.
        for (int i = 0; i < 4; i++)
        {
            if (i < weapon_skill)
            {
                Debug.Log(skill_list[i].ToString());
			    skill_plate_list[i].SetText(weapon_data.GetUseSubSkillList(weapon.rare)[i], weapon.skill_level[i], OpenSkillDetail);
            }
            else
            {
                skill_plate_list[i].SetEmpty();
            }

        }

        int costume_skill = costume_data.GetUsePassiveActionList(costume.rare).Count;
        for (int i = 4; i < 5; i++)
        {
            // The single passive plate is filled when the costume has at least one passive. It
            // uses list entry 0 and skill_level[0].
            if(i - 3 <= costume_skill)
            {
			    skill_plate_list[i].SetText(costume_data.GetUsePassiveActionList(costume.rare)[i - 4], costume.skill_level[i - 4], OpenSkillDetail);
            }
            else
            {
                skill_plate_list[i].SetEmpty();
            }
        }

        int costume_auto = costume_data.GetUseAbilityList(costume.rare).Count;
        for (int i = 5; i < 8; i++)
        {
            // Plates 5-7 map to list and skill_level entries 0-2. For example, two abilities fill
            // plates 5 and 6 and empty plate 7.
            if (i - 4 <= costume_auto)
            {
                skill_plate_list[i].SetText(costume_data.GetUseAbilityList(costume.rare)[i - 5], costume.skill_level[i - 5], OpenSkillDetail);
            }
            else
            {
                skill_plate_list[i].SetEmpty();
            }
        }
    }

    /// <summary>
    /// Shows the condition tab. Tab sprites swap, and only the tab not showing, here tab 0, keeps
    /// its collider so it can be tapped to switch back.
    /// </summary>
    private void SetConditionWindow()
    {
        skill_info_.SetActive(false);
        condition_info_.SetActive(true);
        tab_sprite_list_[0].spriteName = tab_sprite_name_[1];
        tab_sprite_list_[1].spriteName = tab_sprite_name_[0];
        tab_sprite_list_[0].gameObject.GetComponent<BoxCollider>().enabled = true;
        tab_sprite_list_[1].gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Default tab set by every Open. Tab 0 is the current one and loses its collider, and tab 1
    /// stays clickable.
    /// </summary>
    private void SetSkillWindow()
    {
        skill_info_.SetActive(true);
        condition_info_.SetActive(false);
        tab_sprite_list_[0].spriteName = tab_sprite_name_[0];
        tab_sprite_list_[1].spriteName = tab_sprite_name_[1];
        tab_sprite_list_[0].gameObject.GetComponent<BoxCollider>().enabled = false;
        tab_sprite_list_[1].gameObject.GetComponent<BoxCollider>().enabled = true;
    }
}
