/// <summary>
/// The release status the server sends for a speed run area (AreaData.status), as the area list
/// shows it: the same codes as WebClient.Enum.ReleaseType (cleared 0, locked 1, released and not
/// cleared 2).
/// </summary>
public enum MissionStatus
{
	/// <summary>Cleared: shown as safe.</summary>
	Safe = WebClient.Enum.ReleaseType.CLEAR,
	/// <summary>Not released: the area cannot be entered.</summary>
	Close = WebClient.Enum.ReleaseType.NONE,
	/// <summary>Released and not cleared yet: shown as dangerous.</summary>
	Danger = WebClient.Enum.ReleaseType.NEW,
}
