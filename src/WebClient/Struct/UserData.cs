/*
 * Bundles one user's data: user_info plus lists of items, stamina, launchers, opened ids,
 * black-board entries, login bonuses, packages, banners and demos, and two max counts. Every list
 * starts empty rather than null, so callers can iterate right after construction. Getters hand out
 * the live list, so adding to it changes this object. A setter swaps in a whole new list and
 * leaves anyone holding the old reference with stale data.
 */
using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>
	/// <para>ユーザデータ</para>
	/// </summary>
	public class UserData : ApiStructBase
	{
		/// <summary>
		/// <para>ユーザ固有情報</para>
		/// </summary>
		private UserInfo m_user_info = new UserInfo();

		/// <summary>
		/// <para>所持アイテム情報リスト</para>
		/// </summary>
        private List<UserItem> m_item_list = new List<UserItem>();

		/// <summary>
		/// <para>スタミナリスト</para>
		/// </summary>
		private List<StaminaInfo> m_stamina_list = new List<StaminaInfo>();

        /// <summary>
        /// <para>発射台</para>
        /// </summary>
        private List<LauncherInfo> m_launcher = new List<LauncherInfo>();

		/// <summary>
		/// <para>開放情報</para>
		/// </summary>
		private List<int> m_open_list = new List<int>();

		/// <summary>
		/// <para>ブラックボード情報リスト</para>
		/// </summary>
		private List<BlackBoardInfo> m_black_board = new List<BlackBoardInfo>();
        
        /// <summary>
        /// <para>ログインボーナス情報</para>
        /// </summary>
        private List<LoginbonusData> m_loginbonus = new List<LoginbonusData>();

        /// <summary>
        /// <para>パッケージ情報</para>
        /// </summary>
        private List<PackageInfo> m_package_list = new List<PackageInfo>();

        /// <summary>
        /// <para>バナー情報</para>
        /// </summary>
        private List<BannerInfo> m_banner_list = new List<BannerInfo>();
        
        /// <summary>
        /// Both caps start at 0, and nothing in this class checks them against any list.
        /// </summary>
        private int m_costume_max = 0;

        private int m_weapon_max = 0;


        /// <summary>
		/// <para>ユーザ固有情報</para>
		/// </summary>
		public UserInfo user_info
		{
			// Returns the stored reference itself, so edits to the returned UserInfo show up in
			// this object.
			get
			{
				return this.m_user_info;
			}
			set
			{
				this.m_user_info = value;
			}
		}

		/// <summary>
		/// <para>アイテム情報リスト</para>
		/// </summary>
        public List<UserItem> item_list
		{
			get
			{
				return this.m_item_list;
			}
			// The setter does not check for null, so after a null assignment item_list reads as
			// null and code that iterates it would throw.
			set
			{
				this.m_item_list = value;
			}
		}

		/// <summary>
		/// <para>スタミナ情報リスト</para>
		/// </summary>
		public List<StaminaInfo> stamina_list
		{
			get
			{
				return this.m_stamina_list;
			}
			set
			{
				this.m_stamina_list = value;
			}
		}

        /// <summary>
        /// <para>発射台情報リスト</para>
        /// </summary>
        public List<LauncherInfo> launcher
        {
            get
            {
                return this.m_launcher;
            }
            set
            {
                this.m_launcher = value;
            }
        }

		/// <summary>
		/// <para>開放情報</para>
		/// </summary>
		public List<int> open_list
		{
			// open_list holds bare ints, so their meaning comes from whatever fills them, and
			// duplicates are not filtered here.
			get
			{
				return this.m_open_list;
			}
			set
			{
				this.m_open_list = value;
			}
		}

		/// <summary>
		/// <para>ブラックボード情報リスト</para>
		/// </summary>
		public List<BlackBoardInfo> black_board
		{
			get
			{
				return this.m_black_board;
			}
			set
			{
				this.m_black_board = value;
			}
		}

        /// <summary>
        /// <para>ログインボーナス情報</para>
        /// </summary>
        public List<LoginbonusData> loginbonus
        {
            get
            {
                return this.m_loginbonus;
            }
            set
            {
                this.m_loginbonus = value;
            }
        }

        /// <summary>
        /// <para>パッケージ情報</para>
        /// </summary>
        public List<PackageInfo> package_list
        {
            get
            {
                return this.m_package_list;
            }
            set
            {
                this.m_package_list = value;
            }
        }

        /// <summary>
        /// <para>バナー情報</para>
        /// </summary>
        public List<BannerInfo> banner_list
        {
            get
            {
                return this.m_banner_list;
            }
            set
            {
                this.m_banner_list = value;
            }
        }

        /// <summary>
        /// Plain int with no bounds check, so a zero or negative value is stored as given.
        /// </summary>
        public int costume_max
        {
            get
            {
                return this.m_costume_max;
            }
            set
            {
                this.m_costume_max = value;
            }
        }

        public int weapon_max
        {
            get
            {
                return this.m_weapon_max;
            }
            set
            {
                this.m_weapon_max = value;
            }
        }
        
		/// <summary>
		/// <para>デモ情報</para>
		/// </summary>
		private List<DemoData> m_demo_list = new List<DemoData>();

		/// <summary>
		/// <para>デモ情報</para>
		/// </summary>
		public List<DemoData> demo_list
		{
			// demo_list follows the same rules as the other lists: empty by default, live on get,
			// replaced whole on set.
			get
			{
				return this.m_demo_list;
			}
			set
			{
				this.m_demo_list = value;
			}
		}
	}
}
