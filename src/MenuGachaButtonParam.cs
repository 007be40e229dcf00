/*
 * Plain field container for one purchase button's price and label text; every number defaults to
 * zero.
 */
using UnityEngine;

public class MenuGachaButtonParam
{
	public int index_ = 0;
	public int price_id_ = 0;
	public int price_type_ = 0;
	public int price_cost_ = 0;
	public int get_item_num_ = 0;
	public bool price_down_ = false;
	public string button_text_ = string.Empty;
	public string event_text_ = string.Empty;
}
