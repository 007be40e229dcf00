/*
 * Holds one wave's event type as a bare int, which starts at 0 as the C# default for an
 * uninitialized int field, and any value is stored without a check.
 */
using UnityEngine;

namespace WebClient.Struct
{
    /// <summary>
    /// <para>ウェーブ情報</para>
    /// </summary>
    public class WaveData : ApiStructBase
    {
		/// <summary>
		/// <para>イベント種別</para>
		/// </summary>
        private int m_event_type;
        /// <summary>
        /// <para>イベント種別</para>
        /// </summary>
        public int event_type
        {
            get
            {
                return this.m_event_type;
            }
            set
            {
                this.m_event_type = value;
            }
        }
    }
}
