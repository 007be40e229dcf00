using UnityEngine;

namespace Battle.UI
{
	/// <summary>
	/// 「スキルEFF取得ポップアップ」クラス
	/// </summary>
	public class MissionPopupButtle : Map.UI.MissionPopupBase
	{
		//
		// Private Variables
		//
		/// <summary>
		/// 閉じるとき用のコールバック
		/// </summary>
		private Callback close_callback_ = null;

		/// <summary>
		/// コールバック
		/// </summary>
		/// <returns></returns>
		public delegate void Callback();

		/// <summary>
		/// Public Property
		/// </summary>
		/// <returns>閉じる場合のコールバックメソッド</returns>
		public Callback close_callback
		{
			get { return close_callback_; }
			set { close_callback_ = value; }
		}

		///// <summary>
		///// ButtonのPush時の処理(ミッションクリア後の結果画面ではこの処理を利用します。※見送りとかあれば拡張してください
		///// </summary>
		public void OnClosedResult()
		{
			if (close_callback != null)
			{
				// Plays the scale animation in reverse before the callback runs.
				if (scale_anime != null)
				{
					scale_anime.reverse();
				}
				// The callback is cleared after it runs, so a second press does nothing until a
				// new one is set.
				close_callback();
				close_callback = null;
			}
		}


		///// <summary>
		///// Inspectorから操作する
		///// ButtonのPush時の処理(ミッションの失敗後の結果画面ではこの処理を利用します。
		///// </summary>
		public void OnClosed()
		{
			if (close_callback != null)
			{
				close_callback();
				// Clears the callback before push_back so a repeat press is ignored.
				close_callback = null;
				push_back();
			}
		}

		/// <summary>
		/// Awake. 
		/// </summary>
		/// 初期化
		void Awake()
		{

		}
		// Update is called once per frame
		void Update()
		{

		}
		/// <summary>
		/// 開かせる
		/// </summary>
		public override void open()
		{
			base.open();
		}
	}
}
