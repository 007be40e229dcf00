using System.Collections.Generic;

/// <summary>
/// バージョンデータ. The resource version list read from the server's list file (VersionDataCtrl).
/// VersionDataCtrl names its save file after ToString, the type name.
/// </summary>
[System.Serializable]
public class VersionData
{
	/// <summary>Name of the list file the entries came from.</summary>
	public string name = string.Empty;

	public List<VersionParam> list = new List<VersionParam>();

	/// <summary>Forgets every entry.</summary>
	public void Clear()
	{
		list.Clear();
	}

}
