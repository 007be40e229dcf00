/*
 * Loads comma-separated text assets into a list of mission events and a list of category parameter
 * tables, and answers lookups on them. loadEvent and loadCategory ask assets_data_load.loadText
 * for a file, wait until it reports is_end, and use the single is_load_ flag for both. SetEvent
 * replaces the event list, but SetCategory appends, so loading the same category twice adds a copy
 * that lookups never reach. Lookups scan the lists and return the first match or null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public partial class QuestEventData : MonoBehaviour
{
	private GameSystem game_system_ = null;
	private bool is_load_ = false;
	[System.Serializable]
	public class Event
	{
		public int index = 0;
		public int mission = 0;
		public string info;
		public int depth = 0;
		public int[] category_id = new int[5];
		public string[] map_name = new string[5] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	}
	[System.Serializable]
	public class CategoryParam
	{
		public int index = 0;
		public string path;
		public string name;
		public int type = 0;
		public int depth = 0;
		public int party = 0;
		public int personal = 0;
		public int chara_id = 0;
	}
	[System.Serializable]
	public class Category
	{
		public string category_id;
		public List<CategoryParam> param_list = new List<CategoryParam>();
	}

	List<QuestEventData.Category> category_list_ = new List<QuestEventData.Category>();
	List<QuestEventData.Event> event_list_ = new List<QuestEventData.Event>();

	public bool is_load
	{
		get
		{
			return is_load_;
		}
	}
	// Use this for initialization
	void Start()
	{
		game_system_ = GameSystem.instance;
	}
	void SetEvent(string text)
	{
		event_list_.Clear();

		string[] contentsLists = text.Split(new char[] { ',' });
		// Skips the first 14 fields and reads 14 fields per event, ignoring the last field. With
		// 43 fields, events come from 14–27 and 28–41, then 42 < 42 stops the loop. A partial
		// group throws IndexOutOfRangeException.
		for (int index = 14; index < contentsLists.Length - 1; )
		{
			QuestEventData.Event event_d = new QuestEventData.Event();
			event_d.index = Utility.intParse(contentsLists[index++]);
			event_d.mission = Utility.intParse(contentsLists[index++]);
			event_d.info = contentsLists[index++];
			event_d.depth = Utility.intParse(contentsLists[index++]);
			event_d.category_id[0] = Utility.intParse(contentsLists[index++]);
			event_d.category_id[1] = Utility.intParse(contentsLists[index++]);
			event_d.category_id[2] = Utility.intParse(contentsLists[index++]);
			event_d.category_id[3] = Utility.intParse(contentsLists[index++]);
			event_d.category_id[4] = Utility.intParse(contentsLists[index++]);
			event_d.map_name[0] = contentsLists[index++];
			event_d.map_name[1] = contentsLists[index++];
			event_d.map_name[2] = contentsLists[index++];
			event_d.map_name[3] = contentsLists[index++];
			event_d.map_name[4] = contentsLists[index++];
			event_list_.Add(event_d);
		}
	}
	void SetCategory(string name, string text)
	{
		QuestEventData.Category category = new QuestEventData.Category();

		category.category_id = name;

		string[] contentsLists = text.Split(new char[] { ',' });
		// Skips the first 8 fields and reads 8 fields per parameter, excluding the last field.
		for (int index = 8;index < contentsLists.Length -1;)
		{
			QuestEventData.CategoryParam param = new QuestEventData.CategoryParam();
			param.index		= Utility.intParse(contentsLists[index++]);
			param.path		= contentsLists[index++];
			param.name		= contentsLists[index++];
			param.type		= Utility.intParse(contentsLists[index++]);
			param.depth		= Utility.intParse(contentsLists[index++]);
			param.party		= Utility.intParse(contentsLists[index++]);
			param.personal	= Utility.intParse(contentsLists[index++]);
			param.chara_id	= Utility.intParse(contentsLists[index++]);
			category.param_list.Add (param);
		}
		// Appended without a duplicate check; GetCategoryData returns the first matching entry.
		category_list_.Add(category);
	}
	public void AssetsDataEvent(AssetsDataLoad.AssetsData in_data)
	{
		SetEvent(in_data.text);
	}
	public void AssetsDataCategory(AssetsDataLoad.AssetsData in_data)
	{
		// The category key is the asset name, which loadCategoryCoroutine sets to the file name
		// plus ".txt".
		SetCategory(in_data.name, in_data.text);
	}
	IEnumerator loadEventCoroutine(string in_file_path, string in_file_name)
	{
		// is_load_ is shared with loadCategoryCoroutine, so it reports only the load started last.
		is_load_ = false;

		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData();
		data.path = in_file_path;
		data.name = in_file_name + ".txt";
		data.is_platform = false;
		data.callback = AssetsDataEvent;
		StartCoroutine(game_system_.assets_data_load.loadText(data));
		while (true)
		{
			if(data.is_end == true)
			{
				break;
			}
			yield return null;
		}
		is_load_ = true;
		yield return null;
	}
	IEnumerator loadCategoryCoroutine(string in_file_path, string in_file_name)
	{
		is_load_ = false;

		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData();
		data.path = in_file_path;
		data.name = in_file_name + ".txt";
		data.is_platform = false;
		data.callback = AssetsDataCategory;
		StartCoroutine(game_system_.assets_data_load.loadText(data));
		while (true)
		{
			if(data.is_end == true)
			{
				break;
			}
			yield return null;
		}
		is_load_ = true;
		yield return null;
	}
	public void loadEvent(string in_file_path, string in_file_name)
	{
		StartCoroutine(loadEventCoroutine(in_file_path, in_file_name));
	}
	public void loadCategory(string in_file_path, string in_file_name)
	{
		StartCoroutine(loadCategoryCoroutine(in_file_path, in_file_name));
	}
	public QuestEventData.Event GetEventData(int in_mission_id)
	{
		foreach (QuestEventData.Event event_d in event_list_)
		{
			if (event_d.mission == in_mission_id)
			{
				return event_d;
			}
		}
		return null;
	}
	public QuestEventData.CategoryParam GetCategoryData(int in_category_id, int in_type, int in_depth, int in_party, int in_personal, int in_charaid)
	{
		// The id is zero-padded to four digits, so 12 becomes "category_0012.txt". Categories must
		// be loaded under matching names, or the lookup returns null.
		string category_name = string.Format("category_{0:D04}.txt", in_category_id);
		foreach (QuestEventData.Category category in category_list_)
		{
			if (category.category_id != category_name)
			{
				continue;
			}
			foreach (QuestEventData.CategoryParam param in category.param_list)
			{
				bool is_hit = true;
				// type and party must match exactly. depth, personal and chara_id match anything
				// when the stored value is 0.
				if (param.type != in_type)
				{
					is_hit = false;
				}
				// Example: a param with depth 0 matches in_depth 3, but a param with depth 2 does
				// not.
				if (param.depth != 0 && param.depth != in_depth)
				{
					is_hit = false;
				}
				if (param.party != in_party)
				{
					is_hit = false;
				}
				if (param.personal != 0 && param.personal != in_personal)
				{
					is_hit = false;
				}
				if (param.chara_id != 0 && param.chara_id != in_charaid)
				{
					is_hit = false;
				}
				if (is_hit == true)
				{
					return param;
				}
			}
		}
		return null;
	}
}
