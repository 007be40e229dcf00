/*
 * Dialogue log data for battle: a DialogueParam asset holds a list of TextData entries, and
 * TextData adds nothing to DialogParamBase, whose fields are a log type, a heat gauge increase, an
 * occurrence rate, request order and consent numbers, and the log text.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleParam               //!< BattleParam
{
    [System.Serializable]
    public class DialogueParam : ScriptableObject
    {
        public List<TextData> DebugParamList = new List<TextData>();
    }

    [System.Serializable]
    public class DialogParamBase
    {
        [Header("LOG種別")]
        public int log_type_;            //!< LOG種別

        [Header("HeatGauge上昇量")]
        public int heat_up_num;          //!< HeatGauge上昇量

        [Header("発生率")]
        public int probability;            //!< 発生率

        [Header("依頼発注番号")]
        public int request_orde_number;   //!< 依頼発注番号

        [Header("依頼承認番号")]
        public int request_consent_number;//!< 依頼承認番号

        /// <summary>
        /// New entries start with the text test until edited.
        /// </summary>
        [Header("LOGのテキスト")]
        public string log_text = "test";

    }

    [System.Serializable]
    public class TextData : DialogParamBase
    {
    }
}       //!< BattleParam
