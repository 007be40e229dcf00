/*
 * Base for memoria screens that own a row of tab buttons and one window per prefab. Init sets each
 * tab's index and texts, starts a released-quest request that later locks tabs whose need_id_ is
 * missing, spawns and initializes every window hidden, and spawns a hidden info button. Tapping a
 * tab only records tab_type and sets button_tap. SetWindowActive then shows the window whose list
 * index equals tab_type and hides the rest.
 */
using System.Collections;
using System.Collections.Generic;
using WebClient.Struct;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// 各ウィンドウで継承させるクラス
	/// </summary>
	public class MemoriaTabManager : MonoBehaviour
	{
		protected MemoriaMain main_ = null; //親取得用

		[SerializeField]
		private List<MemoriaTabButton> tab_button_ = null;
		private List<ReleaseStatus> mission_info_;

		[SerializeField]
		private List<Transform> window_prefab_list_ = null;
		public List<GameObject> window_object_list { get; private set; }
		public List<MemoriaWindowBase> window_base_list { get; private set; }

		[SerializeField]
		private Transform info_button_prefab_ = null;
		public MemoriaInfoButton info_button { get; private set; }

		//--------------------
		// 新しいやつ(情報は上記で管理)
		//--------------------
		public TabType tab_type { get; private set; }
		public bool button_tap { get; set; }

		//初期化
		public virtual void Init(MemoriaMain main)
		{
			main_ = main;

			//タブボタン(TabController継承)の初期化
			InitTabList();

			// Runs in the background, so the windows and info button are set up before the quest
			// data arrives, and Check locks tabs only later.
			base.StartCoroutine(InitOpenCheckData());

			//ウィンドウ(MemoriaPrefabBase継承)の初期化
			InitWindowList();

			//情報ボタンの生成
			InitInfoButton();
		}

		//--------------------
		// 開放情報確認
		//--------------------

		private IEnumerator InitOpenCheckData()
		{
			getOpenedQuestAPI api = new getOpenedQuestAPI();
			api.Request();
			// Polls once per frame until the API reports it has ended.
			while (true)
			{
				if (api.is_end)
				{
					break;
				}
				yield return null;
			}

			mission_info_ = api.mission_status;
			Check();
		}

		/// <summary>
		/// Tabs open by default are never locked; the others lock unless some released_id equals
		/// need_id_. It only sets is_open_ to false, never true, and needs mission_info_ filled
		/// first.
		/// </summary>
		public void Check()
		{
			for (int i = 0; i < tab_button_.Count; i++)
			{
				MemoriaTabButton button = tab_button_[i];
				if (button.is_default_open_ == false)
				{
					bool check_flag = false;
					for (int k = 0; k < mission_info_.Count; k++)
					{
						if (mission_info_[k].released_id == button.need_id_)
						{
							check_flag = true;
							break;
						}
					}

					//受信したMissionインフォから開放制限ボタンのニードIDが見つからなかったら開放制限状態にする(元はバージョン更新で保護者制限がかかっていたせいでバグっていた)
					if (check_flag == false)
					{
						button.is_open_ = false;
					}
				}

			}
		}

		private void InitTabList()
		{
			for (int i = 0; i < tab_button_.Count; i++)
			{
				MemoriaTabButton button = tab_button_[i];
				// The list position becomes the tab index, and OnTabTap casts the index it
				// receives to TabType.
				button.tab_index_ = i;
				button.callback_tap = OnTabTap;

				//テキスト設定
				string key = button.name.ToLower();
				button.SetName(key);
				button.SetFlavor(key + "_info");
			}
		}

		//--------------------
		// ウィンドウ系
		//--------------------
		private void InitWindowList()
		{
			//前回の分を削除
			window_object_list = new List<GameObject>();
			window_object_list.Clear();

			//ウィンドウクラスの初期化
			window_base_list = new List<MemoriaWindowBase>();
			window_base_list.Clear();

			//プレハブ取得と生成
			foreach (Transform prefab in window_prefab_list_)
			{
				Transform trans = main_.Spawn("Memoria", prefab, this.transform);
				// Window names drop "Memoria" and are lower-cased, e.g. MemoriaSkillWindow becomes
				// skillwindow.
				trans.name = prefab.name.Replace("Memoria", string.Empty).ToLower();
				// Windows start hidden until SetWindowActive shows one.
				trans.gameObject.SetActive(false);
				window_object_list.Add(trans.gameObject);
			}

			//スクリプト取得と初期化
			foreach (GameObject window in window_object_list)
			{
				MemoriaWindowBase script = window.GetComponent<MemoriaWindowBase>();
				//初期化(窓作成時にスクリプトとり同時にInitも取らなければならない現状
				script.Init(main_);
				// window_base_list keeps the same order as window_object_list, so one index picks
				// both the object and its script.
				window_base_list.Add(script);
			}
		}

		private void InitInfoButton()
		{
			Transform trans = main_.Spawn("Memoria", info_button_prefab_, this.transform);
			trans.gameObject.SetActive(false);
			info_button = trans.GetComponent<MemoriaInfoButton>();
		}

		//--------------------
		// イベント系
		//--------------------

		//タブ変更時指定されたウィンドウを表示する
		protected void OnTabTap(int button_index)
		{
			tab_type = (TabType)button_index;
			button_tap = true; //ボタン動作開始防止を解除
		}

		public void SetTabActive(bool flag)
		{
			//タブ非表示(上記で開く処理に置き換え)
			for (int t = 0; t < tab_button_.Count; t++)
			{
				// Tabs at positions 1 and 4 are always hidden, whatever the flag.
				if (t == 1 || t == 4)
				{
					tab_button_[t].gameObject.SetActive(false);
					continue;
				}
				tab_button_[t].gameObject.SetActive(flag);
			}
		}

		public void SetWindowActive(bool flag)
		{
			//ウィンドウ非表示
			for (int i = 0; i < window_object_list.Count; i++)
			{
				GameObject window = window_object_list[i];

				//タブ側の情報を元に必要なウィンドウを開く
				if (i == (int)tab_type)
				{
					window.SetActive(flag);
					if (flag)
					{
						window_base_list[i].SetMemoria(main_.memoria_param);
					}
				}
				else
				{
					window.SetActive(false);
				}
			}
		}

		//--------------------
		// 情報ボタン
		//--------------------
		public void SetInfoButtonActive(bool flag)
		{
			info_button.gameObject.SetActive(flag);
		}

		public void SetInfoWindowActive(bool flag)
		{
			//ウィンドウ非表示
			int window_index = 5;
			window_object_list[window_index].SetActive(flag);
			if (flag)
			{
				window_base_list[window_index].SetMemoria(main_.memoria_param);
			}
		}
	}
}
