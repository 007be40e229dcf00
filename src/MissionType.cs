/// <summary>
/// クエストの種類（クエスト選択画面で選ばれている一覧）
/// </summary>
public enum MissionType
{
	None = 0,
	MissionSelect = 1,
	/// <summary>The main story: the same list as MissionSelect (MissionSelectStory shows it under that name).</summary>
	StoryMission = MissionSelect,
	SpecialMission = 3,
	AdventMission = 4,
	SpeedrunMission = 5,
}
