/*
 * Per-character action-order entry holding wait time, charge turns, and counts of same-kind
 * neighbours before and after it.
 */
using UnityEngine;
using static BackupSystem;

/// <summary>
/// 行動順制御クラス
/// </summary>
[System.Serializable]
public class OrderControl
{
	public string name = string.Empty;		///< 名前
	public int wait_time;					///< 待機時間
	public int chage_turn;
	public int behind_chain_count;
	public int front_chain_count;
	
	public CharacterControl character_control;	/// キャラ
}
