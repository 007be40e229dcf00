namespace MenuMemoria
{
	/// <summary>
	/// メモリア画面のタブ. The values are the tab button positions.
	/// </summary>
	public enum TabType
	{
		kNone = -1,
		kTraining = 0,
		kSkill = 1,
		kArousal = 2,
		kDismantle = 3,
	}
}
