/*
 * Popup confirming a dismantle. SetDismantleWindow sorts the chosen equipment into costume and
 * weapon instance-id lists shared with MemoriaMain, spawns an icon per item into the grid, and
 * sums each item's sell value per reward id. It then lists the non-zero totals and opens. Each
 * button closes the window with an index; after closing, the spawned icons return to the pool and
 * call_back_ receives that index. The back key closes with index 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MenuMemoria
{
	//解体確認ウィンドウ
	public class MemoriaDismantleWindow : PopupBase
	{
		private MemoriaMain main_ = null;
		private List<int> costume_id_list_;
		private List<int> weapon_id_list_;
		private int index_; //コールバック用

		[SerializeField, Header("Dismantle")] private Transform spawn_prefab_ = null;
		[SerializeField] private UIGrid grid_ = null;
		[SerializeField] private UILabel item_label_ = null;
		[SerializeField] private List<MemoriaExeButton> button_list_ = null;
		private List<Transform> spawn_list_ = new List<Transform>();

		public DismantleCallBack call_back_;

		public void Init(MemoriaMain main)
		{
			main_ = main;
		}

		public void SetDismantleWindow(List<UserEquipParam> equip_list)
		{
			costume_id_list_ = new List<int>();
			weapon_id_list_ = new List<int>();
			Dictionary<int, int> total_num = new Dictionary<int, int>();
			// The strengthen stone id is seeded with 0 so it always has an entry, but it stays out
			// of the text while its total is 0.
			total_num.Add(CommonCostUI.CostKindUtility.kStrengthenStoneItemId, 0);

			//ボタン登録
			foreach (var button in button_list_.Select((param, index) => new { param, index }))
			{
				button.param.tab_index_ = button.index;
				button.param.callback_tap = Close;
			}

			foreach (UserEquipParam value in equip_list)
			{
				int kind = Utility.GetDictionaryKind(value.id);
				// Items of any other kind still get an icon and count toward totals, but enter
				// neither id list.
				if (kind == 2)
				{
					costume_id_list_.Add(value.instance_id);
				}
				else if (kind == 3)
				{
					weapon_id_list_.Add(value.instance_id);
				}
				//API用リスト
				main_.costume_id_ = costume_id_list_;
				main_.weapon_id_ = weapon_id_list_;

				Transform trans = main_.Spawn("Memoria", spawn_prefab_, grid_.transform);
				MenuCommonIcon icon = trans.GetComponent<MenuCommonIcon>();
				icon.SetIcon(value.id, false);
				spawn_list_.Add(trans);

				//擬似的に報酬ポップアップを作る
				Dictionary<int, int> param = value.CalcSellValue();
				foreach (KeyValuePair<int, int> pair in param)
				{
					//メダル数に追加
					if (!GenericUtility.AddIfNoKey(total_num, pair.Key, pair.Value))
					{
						total_num[pair.Key] += pair.Value;
					}
				}
			}

			//一通り回し終わった時点で表示
			string text = string.Empty;
			//0のものは表示しない
			foreach (KeyValuePair<int, int> pair in from pair in total_num where pair.Value > 0 select pair)
			{
				//あまりキレイじゃない
				text += "[02010c]●" + Utility.GetName(pair.Key) + ": [-]";
				text += "[00a0ec]+" + pair.Value + "[-]";
				text += " ";
			}
			item_label_.text = text;

			//再配置
			grid_.Reposition();

			//表示
			base.Open();
		}

		public void Close(int index)
		{
			index_ = index;
			// The lambda reads index_ when the close finishes, so a second Close before then
			// changes the index call_back_ gets.
			WindowCallBack function = () => call_back_(index_);
			// Combined delegates run in order, so the icons are despawned before call_back_ runs.
			base.Close(new WindowCallBack(DespawnedIcon) + function);
		}

		private void DespawnedIcon()
		{
			foreach (Transform trans in spawn_list_)
			{
				//作られた先ではなくgridの親に戻し、作られた場所に戻す
				trans.SetParent(grid_.transform.parent);
				game_system.pool_system.Despawn("Memoria", trans, 0f);
			}
			// Emptying the list lets the next SetDismantleWindow start fresh.
			spawn_list_.Clear();
		}

		protected override void OnBackKey()
		{
			Close(0);
		}

		protected override ButtonState state_on_completely_opened
		{
			get
			{
				return ButtonState.Window;
			}
		}
	}
}
