/*
 * A shop tile that holds one pooled common icon. SetIcon creates the icon from the "Menu" pool on
 * first use and sets its id. Dummy shows the price and discount objects with empty labels.
 */
using UnityEngine;

public class ShopIcon : MonoBehaviour
{
	[SerializeField]
	private Transform common_icon_;

	[SerializeField]
	private GameObject price_obj_;

	[SerializeField]
	private UILabel price_label_;

	[SerializeField]
	private GameObject discount_obj_;

	[SerializeField]
	private UILabel discount_origin_label_;

	[SerializeField]
	private UILabel discount_sale_label_;

	private Transform create_icon_;

	private MenuCommonIcon script_;

	/// <summary>
	/// Only the first call has any effect. Once create_icon_ exists, later calls with a different
	/// id leave the icon unchanged.
	/// </summary>
	public void SetIcon(int id)
	{
		PoolSystem pool_system = GameSystem.instance.pool_system;
		if (create_icon_ == null)
		{
			// Spawned without a parent and then reparented, so the local position and scale are
			// reset after SetParent.
			create_icon_ = pool_system.Spawn("Menu", common_icon_, Vector3.zero, Quaternion.identity);
			create_icon_.SetParent(base.transform);
			create_icon_.localPosition = Vector3.zero;
			create_icon_.localScale = Vector3.one;
			script_ = create_icon_.GetComponent<MenuCommonIcon>();
			script_.SetIcon(id);
		}
	}

	private void Dummy()
	{
		price_obj_.SetActive(true);
		discount_obj_.SetActive(true);
		price_label_.text = string.Empty;
		discount_origin_label_.text = string.Empty;
		discount_sale_label_.text = string.Empty;
	}
}
