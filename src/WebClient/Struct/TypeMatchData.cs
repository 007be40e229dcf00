namespace WebClient.Struct
{
    /// <summary>
    /// <para>相性情報</para>
    /// </summary>
    public class TypeMatchData : ApiStructBase
	{
        /// <summary>
        /// <para>攻撃対象の座席(0オリジン)</para>
        /// <para>値は相性管理の場合、属性情報が入る</para>
        /// </summary>
		private int m_type;

        /// <summary>
        /// <para>ダメージ値</para>
        /// </summary>
		private int m_value;

        /// <summary>
        /// <para>攻撃対象の座席(0オリジン)</para>
        /// <para>値は相性管理の場合、属性情報が入る</para>
        /// </summary>
		public int type
		{
			get
			{
				// Per the field comment this holds a zero-based seat index, or an attribute value
				// when the record is used for type matching.
				return this.m_type;
			}
			set
			{
				this.m_type = value;
			}
		}

        /// <summary>
        /// <para>ダメージ値</para>
        /// </summary>
		public int value
		{
			get
			{
				return this.m_value;
			}
			set
			{
				this.m_value = value;
			}
		}
	}
}
