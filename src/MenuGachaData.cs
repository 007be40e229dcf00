/*
 * Plain data record for one gacha entry: identifiers, banner and help text, a start and end time,
 * and three lists that start empty rather than null, so they can be iterated without checks.
 */
using UnityEngine;
using System.Collections.Generic;

using GachaList;

public class MenuGachaData
{
	public int id_ = 0;
	public int lottery_id_ = 0;
	public string banner_b_url_ = string.Empty;
	public string banner_s_url_ = string.Empty;
	public string title_ = string.Empty;
	public GachaCategory category_ = GachaCategory.Null_;
	public string help_ = string.Empty;
	public string step_help_ = string.Empty;
	public int start_time = 0;
	public int end_time = 0;
	public int step_rank = 0;
	public List<MenuGachaPickupParam> pickup_param_ = new List<MenuGachaPickupParam>();
	public List<MenuGachaButtonParam> button_param_ = new List<MenuGachaButtonParam>();
	/// <summary>
	/// MenuGachaLineupWindow sorts this list in place by rare_, so its order changes once the
	/// lineup window opens.
	/// </summary>
	public List<MenuGachaLineupData> lineup_ = new List<MenuGachaLineupData>();
}
