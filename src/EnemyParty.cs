/*
 * Serializable data for one enemy encounter that Unity can store with its owner asset or
 * component. Every list field starts as an empty list rather than null, so code can add entries or
 * loop over a fresh instance without creating the lists first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using BattleParam;

[System.Serializable]
public class EnemyParty
{
	// エネミー発見エリアID
	public int id;

	// PvPか否か
	public bool pvp;

	// ボス群(バトルBGM用)
	public List<int> boss_id = new List<int>();
	// 敵ID
	public List<int> enemy_id_list = new List<int>();
	// 敵番号
	public List<int> enemy_number_list = new List<int>();
	// 敵レベル
	public List<int> enemy_level_list = new List<int>();
	// 敵属性
	public List<Attribute> enemy_attribute_list = new List<Attribute>();
	// ドロップ石
	public List<int> drop_stone_list = new List<int> ();
	// ドロップアイテムリスト
	[SerializeField]
	public List<DropItem> drop_item_list = new List<DropItem> ();
	// バトル開始時に各エネミーのパラメーターをバトルデータに格納しておく
	[SerializeField]
	public List<CharacterParam> EnemysParamList = new List<CharacterParam>();
}
