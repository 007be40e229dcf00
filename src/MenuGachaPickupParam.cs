/*
 * Plain field container for one featured pickup item: model placement, background file, stats, two
 * skill ids and two passives, each with text and an id; rare_ defaults to 5.
 */
using UnityEngine;

public class MenuGachaPickupParam
{
	public int model_x_ = 0;
	public int model_y_ = 0;
	public int id_ = 0;
	public int type_ = 0;
	public string bg_filename_ = string.Empty;
	public int rare_ = 5;
	public string name_ = string.Empty;
	public string character_name_ = string.Empty;
	public int attr_ = 0;
	public int hp_ = 0;
	public int atk_ = 0;
	public int def_ = 0;
	public string sub1_ = string.Empty;
	public string sub2_ = string.Empty;
	public int skill1_id_ = 0;
	public int skill2_id_ = 0;
	public string passive1_ = string.Empty;
	public string passive2_ = string.Empty;
	public int passive1_id_ = 0;
	public int passive2_id_ = 0;
}
