/// <summary>
/// スキル成長テーブルの1段 (one entry of the server's growth_table): reaching the next level adds
/// value to the stat named by growth_type (a GameDefine.MASTER_SKILL_GROWTH).
/// </summary>
[System.Serializable]
public class SkillGrowth
{
	public int growth_type;
	public int value;
}
