/*
 * Battle data for one character, whether player, friend or enemy. CharacterParam keeps current HP
 * only in encrypted form behind curHP, and writes go through hp_, which clamps the value, applies
 * debug and stage protection, sets the death flags and raises onHPChange. Model ID, name key and
 * icon name are derived from kind_, character_id_ and one digit of instance_id. Clone goes through
 * the copy constructor, which gives the copy its own lists and cloned equipment and bonus
 * parameters. The other classes are serializable containers for conditions, weaknesses, parties
 * and target priorities.
 */
namespace BattleParam               //!< BattleParam
{
    /// <summary>
    /// キャラパラメータ
    /// </summary>
    [System.Serializable]
    public class CharacterParam : CharacterParameterBase
    {
        public CharacterParam() { }

        /// <summary>
        /// Copies each field declared here after the base constructor handles the inherited part;
        /// onHPChange is not copied, so the new object starts with no subscribers.
        /// </summary>
        public CharacterParam(CharacterParam in_data) : base(in_data)
        {
            // Each list is rebuilt as a new List with the same entries, so adding or removing
            // entries on the copy leaves the source's list unchanged.
            this.sub_skill_id_list = new System.Collections.Generic.List<int>(in_data.sub_skill_id_list);
            this.drop_item = new System.Collections.Generic.List<DropItem>(in_data.drop_item);

            this.kind_                  = in_data.kind_;
            this.instance_id            = in_data.instance_id;
            this.character_id_          = in_data.character_id_;
            // Equipment parameters go through Clone instead of sharing the source's reference.
            this.weapon_user_equip_param_     = in_data.weapon_user_equip_param_.Clone();
            this.costume_user_equip_param_       = in_data.costume_user_equip_param_.Clone();
            this.enemy_anim_kind_id     = in_data.enemy_anim_kind_id;
            this.identifier             = in_data.identifier;
            this.icon_sprite_           = in_data.icon_sprite_;
            this.level_                 = in_data.level_;
            this.weapon_kind            = in_data.weapon_kind;
            this.autoskill_id_list      = new System.Collections.Generic.List<SkillStatus>(in_data.autoskill_id_list);
            this.weakness               = new System.Collections.Generic.List<WeaknessParam>(in_data.weakness);
            this.attack_weakness        = new System.Collections.Generic.List<AttackAttribyute>(in_data.attack_weakness);
            this.drop_strength_stone    = in_data.drop_strength_stone;
            this.attribute_attack_      = in_data.attribute_attack_;
            this.attribute_defense_     = in_data.attribute_defense_;
            // The cast uses as, so if Clone returned an object of another type this field would
            // become null rather than throw.
            this.memoria_basic_param    = in_data.memoria_basic_param.Clone() as CharacterParameterBase;
            this.ability_basic_param    = in_data.ability_basic_param.Clone() as AbilityParameterBase;
            this.ability_list           = new System.Collections.Generic.List<DictionaryAbility>(in_data.ability_list);
            this.ability_lvup_param_list = new System.Collections.Generic.List<SkillLvupParameter>(in_data.ability_lvup_param_list);
            this.enemy_size             = in_data.enemy_size;
            this.enemy_parameter_type   = in_data.enemy_parameter_type;
            this.enemy_variable_parameter = in_data.enemy_variable_parameter;
            this.variable_param_flag    = in_data.variable_param_flag;
            this.priority               = new System.Collections.Generic.List<TargetPriority>(in_data.priority);
            // Copies the stored encrypted value as is, bypassing hp_, so no clamping, death check
            // or onHPChange happens during a copy.
            this.current_hp_              = in_data.current_hp_;

            // Death flags carry over, so a copy of a dead character is also dead and ignores hp_
            // writes.
            this.is_dead                = in_data.is_dead;                     //!< 死亡フラグ
            this.kizuna_drive_dead      = in_data.kizuna_drive_dead;           //!< 絆ドライブ死亡フラグ
            this.suicide_dead           = in_data.suicide_dead;                //!< 自爆死亡フラグ
            this.not_dead_flag_unison   = in_data.not_dead_flag_unison;
        }

        /// <summary>
        /// Raised from the hp_ setter after every write to a living character, even when the value
        /// did not change.
        /// </summary>
        public event System.Action<int> onHPChange;

        /// <summary>
        /// 人間のモデルを出すか
        /// </summary>
        public bool CheckHumanModel
        {
            get
            {
                // Player, friend and PvP enemy kinds, and any character whose instance_id has 3 as
                // its seventh digit, count as human; this choice drives CharacterModelID and
                // character_name_key.
                return kind_ == CharacterKind.kPlayer ||
                       kind_ == CharacterKind.kFriend ||
                       kind_ == CharacterKind.kPvpEnemy ||
                       GetKindGroup() == 3;
            }
        }

        private int curHP
        {
            get
            {
                // Reads decrypt current_hp_ and writes encrypt into it; unlike hp_, this skips
                // clamping, death checks and the event.
                return EncryptionMethods.Encryption.decrypt(current_hp_);
            }

            set
            {
                current_hp_ = EncryptionMethods.Encryption.encrypt(value);
            }
        }

        /// <summary>
        /// キャラクターのID
        /// </summary>
        public int OriginalCharacterID
        {
            // Changing this also changes CharacterModelID, character_name_key and icon_sprite.
            set
            {
                character_id_ = value;
            }

            get
            {
                return character_id_;
            }
        }

        /// <summary>
        /// キャラクターモデルのID
        /// 
        /// 人間はキャラクターIDの下2桁から
        /// その他は百の位から上の2桁をとる
        /// </summary>
        public int CharacterModelID
        {
            get

            {
                // Humans take the last two digits, others the hundreds and thousands digits: with
                // character_id_ 1234 a human gives 34 and a non-human gives (1234 / 100) % 100 =
                // 12.
                if(CheckHumanModel)
                {
                    return character_id_ % 100;
                }
                else
                {
                    return (character_id_ / 100) % 100;
                }
            }
        }

        /// <summary>
        /// キャラクターの名前
        /// </summary>
        public string CharacterName
        {
            get
            {
                // Looks up the text through character_name_key; a key with no entry yields an
                // empty string instead of null.
                TextManager.TextData data = GameSystem.instance.text_manager.GetTextData(character_name_key);
                if (data == null)
                {
                    return string.Empty;
                }
                return data.text;
            }
        }

        public string character_name_key
        {
            get
            {
                // Human IDs are padded to two digits and others to three, so model 7 gives
                // character_name_07 and model 12 gives enemy_name_012.
                return CheckHumanModel ? "character_name_" + CharacterModelID.ToString("D2") : "enemy_name_" + CharacterModelID.ToString("D3");
            }
        }
        
        public string icon_sprite
        {
            get
            {
                // Branch order matters: player and friend first, then PvP enemy or group 3, then
                // any kind at or after kEnemy in enum order, and only the rest fall back to
                // icon_sprite_.
                if (kind_ == CharacterKind.kPlayer ||
                    kind_ == CharacterKind.kFriend)
                { 
                    // The 0 is plain text, not padding: ID 5 gives ch_action_icon_05 but ID 12
                    // gives ch_action_icon_012.
                    return "ch_action_icon_0" + OriginalCharacterID;
                }

                if (kind_ == CharacterKind.kPvpEnemy || GetKindGroup() == 3)
                {
                    return "enemy_action_icon_0" + OriginalCharacterID; 
                }
                
                if (kind_ >= CharacterKind.kEnemy)
                {
                    // Keeps the ID's digits from the fourth on: 291045 gives
                    // enemy_action_icon_291045; exactly three digits leave only the prefix, and
                    // fewer make Substring throw ArgumentOutOfRangeException.
                    return "enemy_action_icon_291" + OriginalCharacterID.ToString().Substring(3);
                }

                return icon_sprite_;
            }
        }

        /// <summary>
        /// instance_id_からKindを取得
        /// </summary>
        public int GetKindGroup()
        {
            // Six divisions by 10 drop the last six digits and % 10 keeps the next one:
            // instance_id 13012345 becomes 13, giving 3; negative IDs give zero or a negative
            // digit since C# division truncates toward zero.
            int kindGroup = instance_id;
            for (int i = 0; i < 6; i++)
            {
                kindGroup /= 10;
            }
            return kindGroup % 10;
        }


        #region 基本ステータスに渡す用

        /// <summary>
        /// HPレート
        /// </summary>
        public int hp_rate_
        {
            get
            {
                // Percent of max HP, truncated: 37 of 120 is 30.83, returned as 30.
                return (int)((float)hp_ / (float)max_hp_ * 100);
            }
        }

        /// <summary>
        /// HP
        /// </summary>
        public int hp_
        {
            get
            {
                return curHP;
            }

            set
            {
                // Writes are ignored while is_dead is set, so reviving means clearing dead first
                // and then assigning hp_.
                if (is_dead == false)
                {
                    //!< テスト用　味方の死亡保護
                    bool not_dead = false;
                    // Debug flag [03] protects only player and friend kinds, while [04] below
                    // protects enemy, boss and PvP enemy kinds.
                    bool state = GameSystem.instance.debug_input_system.GetDebugFlag("[03]NOT_PLAYER_DEAD");
                    if ( (state == true) && (kind_ == CharacterKind.kPlayer || kind_ == CharacterKind.kFriend) )
                    {
                        not_dead = true;
                    }
                    
                    //!< テスト用　敵の死亡保護
                    state = GameSystem.instance.debug_input_system.GetDebugFlag("[04]NOT_ENEMY_DEAD");
                    if ( (state == true) && (kind_ == CharacterKind.kEnemy || kind_ == CharacterKind.kBoss || kind_ == CharacterKind.kPvpEnemy) )
                    {
                        not_dead = true;
                    }

                    // A protected character is clamped to at least 1 and cannot die from this
                    // write: with max_hp_ 200, -50 becomes 1 when protected and 0 otherwise, and
                    // 250 becomes 200 either way.
                    if (not_dead == true || not_dead_flag_unison == true)
                    {
                        curHP = UnityEngine.Mathf.Clamp(value, 1, max_hp_);
                    }
                    else
                    {
                        curHP = UnityEngine.Mathf.Clamp(value, 0, max_hp_);
                    }

                    // Reads back the clamped value; nothing here clears is_dead, so a dead
                    // character stays dead until dead is set to false.
                    if (curHP <= 0)
                    {
                        is_dead = true;

                        //!< 死亡時に絆フェーバー中の場合に絆ドライブ死亡フラグを有効化
                        if (GameSystem.instance.data_system.battle_data_system.kizuna_gauge[0].fever_flag == true)
                        {
                            // Only the first kizuna gauge's fever_flag is checked, and only at the
                            // moment of death.
                            kizuna_drive_dead = true;
                        }
                    }

                    //戦闘画面にメッセージを送る
                    if (onHPChange != null)
                    {
                        // Listeners get the stored HP after clamping, not the value that was
                        // assigned.
                        onHPChange(curHP);
                    }
                }
            }
        }

        /// <summary>
        /// 死亡フラグ
        /// </summary>
        public bool dead
        {
            get
            {
                return is_dead;
            }

            set
            {
                // Changes only the flag: HP, kizuna_drive_dead and suicide_dead stay as they are
                // and onHPChange is not raised.
                is_dead = value;
            }
        }

        [UnityEngine.HeaderAttribute("--------死亡用フラグ--------")]
        public bool is_dead;                    //!< 死亡フラグ
        public bool kizuna_drive_dead;          //!< 絆ドライブ死亡フラグ
        public bool suicide_dead;               //!< 自爆死亡フラグ
        /// <summary>
        /// When true, the hp_ setter keeps HP at 1 or more, just as the debug protection flags do.
        /// </summary>
        public bool not_dead_flag_unison;       //!< ステージパラメーターのフラグの為の退避用
        #endregion

        public override object Clone()
        {
            // Goes through the copy constructor, so a field added to this class is lost on Clone
            // unless the constructor copies it.
            return new CharacterParam(this);
        }

        /// <summary>
        /// Drives the human-model choice, icon naming and debug death protection; icon_sprite also
        /// compares it with kEnemy by enum order.
        /// </summary>
        [UnityEngine.HeaderAttribute("キャラ種別")]
        public CharacterKind kind_;

        /// <summary>
        /// Its seventh digit from the right is the group read by GetKindGroup; group 3 is treated
        /// as human for models and icons.
        /// </summary>
        public int instance_id;

        /// <summary>
        /// Serialized though private; exposed through OriginalCharacterID and split into model
        /// digits by CharacterModelID.
        /// </summary>
        [UnityEngine.SerializeField]
        private int character_id_;

        [UnityEngine.HeaderAttribute("武器種")]
        public Weapon weapon_kind = Weapon.Katana;

        public string identifier = string.Empty;                //!< 識別子

        public int enemy_anim_kind_id;

        [UnityEngine.SerializeField]
        public UserEquipParam weapon_user_equip_param_ = new UserEquipParam();   //キャラクター個別の装備武器パラメーター

        [UnityEngine.SerializeField]
        public UserEquipParam costume_user_equip_param_ = new UserEquipParam();   //キャラクター個別の装備コスチュームパラメーター

        public string icon_sprite_ = string.Empty;              //!< ステータス画面の顔アイコン
        public int level_;                                      //!< レベル

        [UnityEngine.HeaderAttribute("オートスキル")]
        public System.Collections.Generic.List<SkillStatus> autoskill_id_list = new System.Collections.Generic.List<SkillStatus>();                        //!< 自動発動スキルのID

        [UnityEngine.HeaderAttribute("弱点武器マスク")]
        public System.Collections.Generic.List<WeaknessParam> weakness = new System.Collections.Generic.List<WeaknessParam>();                                     //!< 弱点武器

        public System.Collections.Generic.List<AttackAttribyute> attack_weakness = new System.Collections.Generic.List<AttackAttribyute>();                                     //!< 弱点攻撃属性

        public System.Collections.Generic.List<DropItem> drop_item = new System.Collections.Generic.List<DropItem>();

        [UnityEngine.HeaderAttribute("サブスキルID　1と2")]
        public System.Collections.Generic.List<int> sub_skill_id_list = new System.Collections.Generic.List<int>();       //!< サブスキルのリスト

        [UnityEngine.HeaderAttribute("--------以下ドロップアイテム関連--------")]
        public int drop_strength_stone;                         //!< ドロップ強化石

        [UnityEngine.HeaderAttribute("--------以下属性--------")]
        public Attribute attribute_attack_;                          //!< 攻撃属性
        public Attribute attribute_defense_;                         //!< 防御属性

        [UnityEngine.HeaderAttribute("--------基礎パラメーターリスト--------")]
        public CharacterParameterBase memoria_basic_param = new CharacterParameterBase();//!< 装備メモによるパラメーター上昇値

        public AbilityParameterBase ability_basic_param = new AbilityParameterBase();   //!< アビリティによるパラメーター上昇値

        public System.Collections.Generic.List<DictionaryAbility> ability_list = new System.Collections.Generic.List<DictionaryAbility>();              //!< 所持アビリティリスト

        public System.Collections.Generic.List<SkillLvupParameter> ability_lvup_param_list = new System.Collections.Generic.List<SkillLvupParameter>();     //!< アビリティのレベルアップパラメーター

        [UnityEngine.HeaderAttribute("--------以下は敵用のパラメータ--------")]
        public EnemySize enemy_size;                    //!< キャラサイズ
        public ENEMY_PARAMETER_TYPE enemy_parameter_type;   //敵のパラメータ種別
        public EnemyVariableParamData enemy_variable_parameter = new EnemyVariableParamData();  //敵の変動パラメータ
        public bool variable_param_flag;                   //変動パラメータ使ったフラグ true使ってる false使ってない

        [UnityEngine.HeaderAttribute("ターゲット優先順位")]
        public System.Collections.Generic.List<TargetPriority> priority = new System.Collections.Generic.List<TargetPriority>();                            //!< ターゲットの優先順位用のレート

        /// <summary>
        /// After any HP write this holds the encrypted value; change it through hp_ so clamping and
        /// death handling run.
        /// </summary>
        [UnityEngine.SerializeField]
        private int current_hp_ = 10;
    }

    [System.Serializable]
    /// <summary>
    /// 付加条件構造体
    /// </summary>
    public class ConditionParam
    {
        [UnityEngine.HeaderAttribute("バフデバフマークid")]
        public ConditionKind condition_id;                   //!< 状態異常のID（atkup mgcupとか

        [UnityEngine.HeaderAttribute("用途")]
        public UsePurposeType use_purpose;                   //!< 用途

        [UnityEngine.HeaderAttribute("効果量")]
        public int condition_power;                 //!< 効果量

        [UnityEngine.HeaderAttribute("状態異常、バフデバフのターン数")]
        public int condition_turn;                  //!< 状態異常、バフデバフのターン数

        /// <summary>
        /// The success rate starts at 100 unless set otherwise.
        /// </summary>
        [UnityEngine.HeaderAttribute("成功率")]
        public int condition_rate = 100;                  //!< 成功率　初期値100
    }

    /// <summary>
    /// 弱点パラメーター
    /// </summary>
    [System.Serializable]
    public class WeaknessParam
    {
        [UnityEngine.HeaderAttribute("弱点属性")]
        public AttackAttribyute weaknes;

        [UnityEngine.HeaderAttribute("弱点係数")]
        public int waknes_power = 0;

    }
    public class SkillParameterBase
    {
    }

    /// <summary>
    /// キャラパーティ
    /// </summary>
    [System.Serializable]
    public class CharacterParty
    {
        /// <summary>
        /// The auto-heal percentage is a float that defaults to 5; param_list holds the party's
        /// CharacterParam entries.
        /// </summary>
        [UnityEngine.HeaderAttribute("自動回復パーセント")]
        public float AutoHealingPercent = 5f;

        public System.Collections.Generic.List<CharacterParam> param_list = new System.Collections.Generic.List<CharacterParam>();
    }

}       //!< BattleParam

/// <summary>
/// A target-priority entry; rate starts at 0 and HighState at true, and CharacterParam keeps a list
/// of these in priority.
/// </summary>
[System.Serializable]
public class TargetPriority
{
    public int rate = 0;
    public TargetPriorityState pri_state;
    public bool HighState = true;
}
