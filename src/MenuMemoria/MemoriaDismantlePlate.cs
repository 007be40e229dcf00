/*
 * Fills one dismantle-material plate: SetPlate spawns a pooled icon for the item's master id under
 * icon_parent_ and shows its count.
 */
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// Memoria解体素材プレート
	/// </summary>
	public class MemoriaDismantlePlate : MenuPrefabBase
	{
		[SerializeField] private Transform icon_prefab_ = null;
		[SerializeField] private Transform icon_parent_ = null;
		private MenuCommonIcon icon_ = null;

		[SerializeField] private UILabel num_ = null;

		public void SetPlate(WebClient.Struct.DicEvolutionCost item)
		{
			SetIcon(item.master_id);
			SetNum(item.num);
		}

		private void SetIcon(int id)
		{
			PoolSystem pool_system = GameSystem.instance.pool_system;

			//前回削除
			if (icon_ != null)
			{
				pool_system.Despawn("Memoria", icon_.transform, 0f);
			}

			//生成
			Transform spawn_trs = pool_system.Spawn("Memoria", icon_prefab_, Vector3.zero, Quaternion.identity, icon_parent_);
			spawn_trs.localPosition = Vector3.zero;
			spawn_trs.localScale = Vector3.one;
			icon_ = spawn_trs.GetComponent<MenuCommonIcon>();

			//アイコンセット
			icon_.SetIcon(id, false);
		}

		private void SetNum(int num)
		{
			// "#,0" adds group separators and drops decimals, e.g. 12345 shows as 12,345 with the
			// current culture's separator.
			num_.text = num.ToString("#,0");
		}
	}
}
