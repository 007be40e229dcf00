namespace Tutorial
{
	/// <summary>
	/// One guidance (a screen's first-time explanation) and whether the player has seen it; kept in
	/// the saved user data (UserParam.guidance_data_list, TutorialSystem.SetGuidanceEnd).
	/// </summary>
	[System.Serializable]
	public class GuidanceData
	{
		public int id;
		public bool is_end;
	}
}
