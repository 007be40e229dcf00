using System.Collections.Generic;

/// <summary>
/// アリーナ連勝ボーナス: the status bonuses that apply from win_count consecutive wins on.
/// </summary>
[System.Serializable]
public class ArenaStatusBonusParam
{
	public int win_count;
	public List<BonusParameter> bonus_list = new List<BonusParameter>();
}
