/*
 * Pairs a master data id with a count. Neither field has an initializer, so a new UserItem reads 0
 * for both, and the setters store any int, negatives included, with no check.
 */
namespace WebClient.Struct
{
    /// <summary>
    /// <para>UserItem情報のアイテム情報</para>
    /// <para>ゲーム内の与えられたアイテムを保持する</para>
    /// </summary>
    public class UserItem : ApiStructBase
    {
        /// <summary>
        /// <para>マスタ情報ＩＤ</para>
        /// </summary>
        private int m_master_id;

        /// <summary>
        /// <para>個数</para>
        /// </summary>
        private int m_num;

		
        /// <summary>
        /// <para>マスタ情報ＩＤ</para>
        /// </summary>
        public int master_id
        {
            get
            {
                return this.m_master_id;
            }
            set
            {
                this.m_master_id = value;
            }
        }

        /// <summary>
        /// <para>個数</para>
        /// </summary>
        public int num
        {
            get
            {
                return this.m_num;
            }
            set
            {
                this.m_num = value;
            }
        }
    }
}
