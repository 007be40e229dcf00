/*
 * ScriptableObject asset listing the conditions the battle debug tool can apply, each with the
 * turn count and power used when BattleDebugSystem adds it as a buff.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/* バトルデバック用 付与可能効果パラメータ */
public class BattleDebugConditionParameter : ScriptableObject 
{
	/* デバック用条件付与効果パラメータクラス */
	[Serializable]
	public class DebugConditionParam
	{
		public string condition_name = string.Empty;
		public ConditionKind condition_kind_ = ConditionKind.kNONE;
		public int buff_turn_ = 0;
		public int condition_power_ = 0;

	}

	/* 設定するデバック情報 */
	public List<DebugConditionParam> condition_list_ = new List<DebugConditionParam>();
}
