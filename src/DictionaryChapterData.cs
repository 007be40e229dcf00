using System.Collections.Generic;

/// <summary>
/// 章: its story and chapter ids (two digits each) and its sections, one list per difficulty.
/// </summary>
[System.Serializable]
public class DictionaryChapterData
{
	public string story_id = string.Empty;
	public string chapter_id = string.Empty;
	public string title = string.Empty;
	public string banner = string.Empty;
	public List<DictionarySectionArray> difficulty = new List<DictionarySectionArray>();

	public DictionaryChapterData Clone()
	{
		DictionaryChapterData temp = (DictionaryChapterData)this.MemberwiseClone();
		temp.difficulty = new List<DictionarySectionArray>();
		foreach (DictionarySectionArray array in difficulty)
		{
			temp.difficulty.Add(array.Clone());
		}
		return temp;
	}
}
