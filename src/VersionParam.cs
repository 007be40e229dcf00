/// <summary>
/// One entry of the resource version list: folder, file name, version, and whether the local copy is
/// up to date.
/// </summary>
[System.Serializable]
public class VersionParam
{
	public string path = string.Empty;
	public string name = string.Empty;
	public string ver = string.Empty;
	public bool is_load = false;
}
