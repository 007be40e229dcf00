/*
 * Plain record of one lineup entry; the lineup window lists only type_ 2 and 3.
 */
using UnityEngine;


public class MenuGachaLineupData
{
	public int id_ = 0;
	public int rare_ = 5;
	public int type_ = 5;	// char cos wep other
	public string name_ = string.Empty;
	public string character_name_ = string.Empty;
	public int attr_ = 0;
	public int hp_ = 0;
	public int atk_ = 0;
	public int def_ = 0;

}
