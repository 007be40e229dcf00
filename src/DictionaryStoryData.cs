using System.Collections.Generic;

/// <summary>
/// ストーリー: its two-digit id, the two-digit ids of its chapters and its banner texts.
/// </summary>
[System.Serializable]
public class DictionaryStoryData
{
	public string story_id = string.Empty;
	public List<string> chapter_id = new List<string>();
	public string title = string.Empty;
	public string sub_title = string.Empty;
	public string banner = string.Empty;
	public string gradation = string.Empty;

	public DictionaryStoryData Clone()
	{
		DictionaryStoryData temp = (DictionaryStoryData)this.MemberwiseClone();
		temp.chapter_id = new List<string>(chapter_id);
		return temp;
	}
}
