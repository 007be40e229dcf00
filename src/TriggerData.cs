/// <summary>
/// One start condition of an ability: its kind (cond of the master data) and the threshold.
/// </summary>
[System.Serializable]
public class TriggerData
{
	public int type;
	public int value;
}
