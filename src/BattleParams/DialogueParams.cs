/*
 * A single dialogue line stored as its own asset, with an ID, log type, good-job flag, speaking
 * priority, request order and consent numbers, and the text to show, which starts empty.
 */
using UnityEngine;

namespace BattleParams              //!< BattleParams
{
    [System.Serializable]
    public class DialogueParams : ScriptableObject
    {
        public int id;                                 //!< 識別ID

        [Header("LOG種別")]
        public int log_type_;                          //!< LOG種別

        [Header("イイネフラグ")]
        public int good_job_flag;                      //!< いいねフラグ
        
        [Header("発言優先度")]
        public int talk_priority;                      //!< 発言優先度

        [Header("依頼発注番号")]
        public int request_orde_number;                //!< 依頼発注番号

        [Header("依頼承認番号")]
        public int request_consent_number;             //!< 依頼承認番号

        [Header("表示ログ")]
        public string log_text = string.Empty;         //!< 表示ログ
    }

}       //!< BattleParams
