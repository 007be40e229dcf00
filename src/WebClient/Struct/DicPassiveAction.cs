/*
 * Holds the dictionary data for one passive action as plain properties: scalar ints for targeting,
 * trigger chance, through and guard values and the HP effect, two nested lists for added
 * parameters and status effects, and a skill_growth_id that shares its name and type with the key
 * of DicSkillGrowth. Its field set overlaps heavily with DicSubSkill; this one has invocation
 * range, incidence and production values, while DicSubSkill has target, wait and charge times and
 * AI selection values. No property derives from another, and no setter checks its input.
 */
using System.Collections.Generic;
namespace WebClient.Struct
{
    /// <summary>
    /// Derives from ApiStructBase and adds only stored data, no behavior.
    /// </summary>
    public class DicPassiveAction : ApiStructBase
    {
        /// <summary>
        /// パッシブID
        /// </summary>
        private int m_passive_id;
        /// <summary>
        /// Holds an element code as a bare int; DicSubSkill names the matching slot element rather
        /// than element_id.
        /// </summary>
        private int m_element_id;
        /// <summary>
        /// 加算パラメータリスト
        /// </summary>
        private List<DicAddParameter> m_add_param_list = new List<DicAddParameter>();
        /// <summary>
        /// スキルタイプ
        /// 1:瞬間攻撃
        /// 2:チャージ攻撃
        /// 4:防御
        /// </summary>
        private int m_skill_type;
        /// <summary>
        /// 効果範囲指定
        /// </summary>
        private int m_invocation_range;
        /// <summary>
        /// 効果範囲内の効果を受けるキャラ数
        /// </summary>
        private int m_invocation_range_num;
        /// <summary>
        /// 発動確率
        /// </summary>
        private int m_skill_incidence;
        /// <summary>
        /// 行動待ちゲージ増減率
        /// </summary>
        private int m_production;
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
        /// Starts as string.Empty, so an entry with no icon set reads as empty text, not null.
        /// </summary>
        private string m_icon_type = string.Empty;
        /// <summary>
        /// 成長テーブルID
        /// </summary>
        private int m_skill_growth_id;
        public int passive_id
        {
            get
            {
                return m_passive_id;
            }
            set
            {
                m_passive_id = value;
            }
        }
        public int element_id
        {
            get
            {
                return m_element_id;
            }
            set
            {
                m_element_id = value;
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
        /// The setter stores any int; it does not restrict the value to the listed skill type
        /// codes, and this class never tests it as bit flags or otherwise.
        /// </summary>
        public int skill_type
        {
            get
            {
                return m_skill_type;
            }
            set
            {
                m_skill_type = value;
            }
        }
        public int invocation_range
        {
            get
            {
                return m_invocation_range;
            }
            set
            {
                m_invocation_range = value;
            }
        }
        /// <summary>
        /// Stored independently of invocation_range; nothing here checks that it is positive or
        /// fits that range.
        /// </summary>
        public int invocation_range_num
        {
            get
            {
                return m_invocation_range_num;
            }
            set
            {
                m_invocation_range_num = value;
            }
        }
        /// <summary>
        /// A bare int with no clamp, so values outside any percentage range are kept as given.
        /// </summary>
        public int skill_incidence
        {
            get
            {
                return m_skill_incidence;
            }
            set
            {
                m_skill_incidence = value;
            }
        }
        /// <summary>
        /// Can be negative or positive as an int; no sign or bound is enforced.
        /// </summary>
        public int production
        {
            get
            {
                return m_production;
            }
            set
            {
                m_production = value;
            }
        }
        /// <summary>
        /// Returns the live list of SkillBadStatus entries; it starts empty, and assigning through
        /// the setter replaces the reference rather than copying the incoming list.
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
        /// <summary>
        /// Read together with hp_effect_type; the class does not combine them or apply the value.
        /// </summary>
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
        /// min_random_hit and max_random_hit are set separately, so nothing here keeps min at or
        /// below max; for example min 3 with max 1 is stored as is.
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
        /// Shares its name and int type with DicSkillGrowth.skill_growth_id; no lookup into that
        /// table happens here.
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
