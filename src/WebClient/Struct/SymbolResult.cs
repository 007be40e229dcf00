/*
 * Carries a level-up result code and its effect payload. result starts at 0, and sub_effect starts
 * as a new SymbolEffect, so it is not null after construction unless a caller sets null.
 */
using UnityEngine;

namespace WebClient.Struct
{
	/// <summary>
	/// <para>シンボルレベル上昇時の仕様ステータス増加量</para>
	/// </summary>
	public class SymbolResult : ApiStructBase
	{
        /// <summary>
        /// <para>LevelUPのタイプ</para>
        /// </summary>
        private int m_result = 0;
        /// <summary>
        /// <para>レベル上昇時の仕様ステータス増加量</para>
        /// </summary>
        private SymbolEffect m_sub_effect = new SymbolEffect();

        /// <summary>
        /// <para>LevelUPのタイプ</para>
        /// </summary>
		public int result
		{
			get
			{
				return this.m_result;
			}
			set
			{
				this.m_result = value;
			}
		}

		/// <summary>
        /// <para>レベル上昇時の仕様ステータス増加量</para>
		/// </summary>
		public SymbolEffect sub_effect
		{
			get
			{
				return this.m_sub_effect;
			}
			set
			{
				this.m_sub_effect = value;
			}
		}
	}
}
