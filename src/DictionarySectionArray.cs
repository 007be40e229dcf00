using System.Collections.Generic;

/// <summary>
/// The sections (missions) of a chapter at one difficulty.
/// </summary>
[System.Serializable]
public class DictionarySectionArray
{
	public List<DictionarySectionData> secsion_list = new List<DictionarySectionData>();

	public DictionarySectionArray Clone()
	{
		DictionarySectionArray temp = new DictionarySectionArray();
		foreach (DictionarySectionData section in secsion_list)
		{
			temp.secsion_list.Add(section.Clone());
		}
		return temp;
	}
}
