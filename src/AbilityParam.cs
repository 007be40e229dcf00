/// <summary>
/// One parameter an ability changes: which one, its value at level 1 and the growth per level.
/// </summary>
[System.Serializable]
public class AbilityParam
{
	public ABILITY_PARAM_ID_KIND param_id;
	public int value;
	public int growth_value;
}
