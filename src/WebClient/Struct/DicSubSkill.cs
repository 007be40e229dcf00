/*
 * Holds the dictionary data for one sub skill as plain properties over private fields, with two
 * nested lists for added parameters and status effects and scalar ints for everything except
 * icon_type. Much of the layout mirrors DicPassiveAction, down to the same list types and HP
 * effect and random hit fields; this class instead carries timing values and two values for AI
 * skill choice. No property computes anything, and every setter stores its input without checks,
 * so codes and rates outside their documented ranges pass through unchanged.
 */
using System.Collections.Generic;
namespace WebClient.Struct
{
    /// <summary>
    /// Derives from ApiStructBase and adds only stored data.
    /// </summary>
    public class DicSubSkill : ApiStructBase
    {
        /// <summary>
        /// Key for the sub skill; the same name appears as a list of ints inside DicSkillSet, and
        /// nothing here confirms an id is listed there.
        /// </summary>
        private int m_skill_id;
        /// <summary>
        /// スキルタイプ
        /// 1:瞬間攻撃
        /// 2:チャージ攻撃
        /// 4:防御
        /// </summary>
        private int m_type;
        /// <summary>
        /// 対象
        /// </summary>
        private int m_target;
        /// <summary>
        /// 属性
        /// </summary>
        private int m_element;
        /// <summary>
        /// 加算パラメータリスト
        /// </summary>
        private List<DicAddParameter> m_add_param_list = new List<DicAddParameter>();
        /// <summary>
        /// 行動待ち時間
        /// </summary>
        private int m_wait_time;
        /// <summary>
        /// チャージ時間
        /// </summary>
        private int m_charge_time;
        /// <summary>
        /// 状態異常リスト
        /// </summary>
        private List<SkillBadStatus> m_state_list = new List<SkillBadStatus>();
        /// <summary>
        /// 貫通率
        /// </summary>
        private int m_through_rate;
        /// <summary>
        /// ガード減衰率
        /// </summary>
        private int m_guard_deduct;
        /// <summary>
        /// 付加効果率
        /// </summary>
        private int m_secondary_effect;
        /// <summary>
        /// HP効果タイプ
        /// </summary>
        private int m_hp_effect_type;
        /// <summary>
        /// HP効果値
        /// </summary>
        private int m_hp_effect_value;
        /// <summary>
        /// ランダム最小攻撃回数
        /// </summary>
        private int m_min_random_hit;
        /// <summary>
        /// ランダム最大攻撃回数
        /// </summary>
        private int m_max_random_hit;
        /// <summary>
        /// Starts as string.Empty like icon_type in DicPassiveAction, so an unset icon reads as
        /// empty text.
        /// </summary>
        private string m_icon_type = string.Empty;
        /// <summary>
        /// AI選択率
        /// </summary>
        private int m_ai_skill_rate;
        /// <summary>
        /// AI連続選択上限数
        /// </summary>
        private int m_ai_cont_use_limit;
        /// <summary>
        /// 成長テーブルID
        /// </summary>
        private int m_skill_growth_id;
        public int skill_id
        {
            get
            {
                return m_skill_id;
            }
            set
            {
                m_skill_id = value;
            }
        }
        /// <summary>
        /// Named type here but skill_type in DicPassiveAction, with the same documented codes; the
        /// setter accepts any int.
        /// </summary>
        public int type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }
        public int target
        {
            get
            {
                return m_target;
            }
            set
            {
                m_target = value;
            }
        }
        /// <summary>
        /// Called element here but element_id in DicPassiveAction.
        /// </summary>
        public int element
        {
            get
            {
                return m_element;
            }
            set
            {
                m_element = value;
            }
        }
        public List<DicAddParameter> add_param_list
        {
            get
            {
                return m_add_param_list;
            }
            set
            {
                m_add_param_list = value;
            }
        }
        /// <summary>
        /// wait_time and charge_time are independent ints; nothing relates them or forbids
        /// negatives, and both read 0 on an unfilled instance.
        /// </summary>
        public int wait_time
        {
            get
            {
                return m_wait_time;
            }
            set
            {
                m_wait_time = value;
            }
        }
        public int charge_time
        {
            get
            {
                return m_charge_time;
            }
            set
            {
                m_charge_time = value;
            }
        }
        /// <summary>
        /// Returns the stored list itself; edits through it persist on this object, and the setter
        /// keeps the caller's reference.
        /// </summary>
        public List<SkillBadStatus> state_list
        {
            get
            {
                return m_state_list;
            }
            set
            {
                m_state_list = value;
            }
        }
        public int through_rate
        {
            get
            {
                return m_through_rate;
            }
            set
            {
                m_through_rate = value;
            }
        }
        public int guard_deduct
        {
            get
            {
                return m_guard_deduct;
            }
            set
            {
                m_guard_deduct = value;
            }
        }
        public int secondary_effect
        {
            get
            {
                return m_secondary_effect;
            }
            set
            {
                m_secondary_effect = value;
            }
        }
        public int hp_effect_type
        {
            get
            {
                return m_hp_effect_type;
            }
            set
            {
                m_hp_effect_type = value;
            }
        }
        public int hp_effect_value
        {
            get
            {
                return m_hp_effect_value;
            }
            set
            {
                m_hp_effect_value = value;
            }
        }
        /// <summary>
        /// As in DicPassiveAction, min and max hit counts are set separately and never compared
        /// here, so a pair like 4 and 2 stays as given.
        /// </summary>
        public int min_random_hit
        {
            get
            {
                return m_min_random_hit;
            }
            set
            {
                m_min_random_hit = value;
            }
        }
        public int max_random_hit
        {
            get
            {
                return m_max_random_hit;
            }
            set
            {
                m_max_random_hit = value;
            }
        }
        public string icon_type
        {
            get
            {
                return m_icon_type;
            }
            set
            {
                m_icon_type = value;
            }
        }
        /// <summary>
        /// Stored as a bare int with no bound; this class performs no random selection with it.
        /// </summary>
        public int ai_skill_rate
        {
            get
            {
                return m_ai_skill_rate;
            }
            set
            {
                m_ai_skill_rate = value;
            }
        }
        /// <summary>
        /// A limit of 0 is just the default int; nothing here distinguishes it from an explicit
        /// zero.
        /// </summary>
        public int ai_cont_use_limit
        {
            get
            {
                return m_ai_cont_use_limit;
            }
            set
            {
                m_ai_cont_use_limit = value;
            }
        }
        /// <summary>
        /// Shares name and type with the key of DicSkillGrowth; no lookup happens in this class.
        /// </summary>
        public int skill_growth_id
        {
            get
            {
                return m_skill_growth_id;
            }
            set
            {
                m_skill_growth_id = value;
            }
        }
	}
}
