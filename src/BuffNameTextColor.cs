/*
 * Holds four colours set in the inspector for buff name text: attack, add or miss, removal, and
 * healing or revival.
 */
using UnityEngine;

/// <summary>
/// バフ名テキストの色
/// </summary>
public class BuffNameTextColor : MonoBehaviour
{
	[Header("攻撃系バフ")]
	public Color AttackColor = new Color(1f, 0.45f, 0.2f);
	[Header("付与・ミス")]
	public Color BuffAddMissColor = Color.white;
	[Header("解除")]
	public Color BuffRemoveColor = new Color(0.6f, 0.8f, 1f);
	[Header("回復・蘇生")]
	public Color HealingColor = new Color(0.4f, 1f, 0.5f);
}
