/*
 * Fetches event mission data and turns the server's story → chapter → difficulty → section → enemy
 * tree into dictionary objects on the mission system. Success walks each story, building one story
 * entry and one entry per chapter. The fields story_id and adventure_number are running counters
 * shared with the helper methods, so those helpers number correctly only when called from inside
 * Success's loops. Story ids are zero-based positions in the response, not values sent by the
 * server. The received time is stored with the data.
 */
using System.Collections.Generic;
using UnityEngine;

using tm;
using WebClient.API.system;
using WebClient.API.mission;
using WebClient.Struct;

public class getEventMissionAPI : MenuAPIBase<getEventResponse, getEventAPI>
{
	/// <summary>
	/// Zero-based index of the story being converted. SetStoryData and SetChapterData format it as
	/// two digits, so the third story becomes "02".
	/// </summary>
	private int story_id = 0;
	/// <summary>
	/// Counter for type 7 sections within one story. Success resets it per story and
	/// SetSectionArray advances it, so these sections are numbered "01", "02", ... across all
	/// chapters and difficulties of that story.
	/// </summary>
	private int adventure_number = 1;

    public void Request()
	{
		Initialize();
		API_.Request(session_id);
	}

	protected override void Success(getEventResponse res)
	{
		base.Success(res);

		// An empty list is only logged; processing continues and empty lists are stored.
		if (res.story_list.Count == 0)
		{
			Debug.Log("データにエラーがありそうです");
		}

		MissionSystem m_mission_system = GameSystem.instance.data_system.mission_system;
		DictionaryStoryData dic_data = new DictionaryStoryData();
		DictionaryChapterData d_data = new DictionaryChapterData();
		List<DictionaryStoryData> story_data_list = new List<DictionaryStoryData>();
		List<DictionaryChapterData> chapter_data_list = new List<DictionaryChapterData>();
		story_id = 0;

		foreach (StoryData s_data in res.story_list)
		{
			dic_data = new DictionaryStoryData();
			dic_data = SetStoryData(s_data);
			story_data_list.Add(dic_data);

			adventure_number = 1;
			foreach (ChapterData c_data in s_data.chapter_list)
			{
				d_data = new DictionaryChapterData();
				d_data = SetChapterData(c_data);
				chapter_data_list.Add(d_data);
			}

			// Incremented only after the story and all its chapters are built, so they share the
			// same index.
			story_id++;
		}

		// Replaces the previous lists wholesale rather than merging into them.
		m_mission_system.event_story_data = story_data_list;	// データをセット
		m_mission_system.event_chapter_data = chapter_data_list;
		m_mission_system.get_event_data_time_ = this.recieved_time;
	}

	public DictionaryStoryData SetStoryData(StoryData dic_data)
	{
		DictionaryStoryData new_data = new DictionaryStoryData();
		string str = string.Empty;
		new_data.story_id = string.Format("{0:D2}", story_id);

		foreach (ChapterData chap_data in dic_data.chapter_list)
		{
			// The chapter id is the two characters at positions 5 and 6 of the first section's
			// mission id in decimal, so 1234567890 gives "67". Each chapter needs at least one
			// difficulty with one section and a mission id of at least seven digits, or this
			// throws.
			str = chap_data.difficulty[0].secsion_list[0].mission_id.ToString().Substring(5, 2);
			new_data.chapter_id.Add(str);
		}
		
		new_data.title = dic_data.title;
		new_data.sub_title = dic_data.sub_title;
		new_data.banner = dic_data.banner;
		new_data.gradation = dic_data.gradation;

		return new_data;
	}

	public DictionaryChapterData SetChapterData(ChapterData dic_data)
	{
		DictionaryChapterData new_data = new DictionaryChapterData();
		string str = string.Empty;

		new_data.story_id = string.Format("{0:D2}", story_id);

		// 2015/9/3.ここでIDの切り方が変わっているので、表示変更時要注意.
		str = dic_data.difficulty[0].secsion_list[0].mission_id.ToString().Substring(5, 2);
		new_data.chapter_id = str;

		new_data.title = dic_data.title;

		new_data.banner = dic_data.banner;

		SetSectionArray(new_data, dic_data.difficulty);

		return new_data;
	}

	private void SetSectionArray(DictionaryChapterData chapter_data, List<SectionArray> difficulty)
	{
		DictionarySectionArray new_data = new DictionarySectionArray();
		DictionarySectionData section_data = new DictionarySectionData();
		foreach(SectionArray tmp_data in difficulty)
		{
			new_data = new DictionarySectionArray();
			foreach(SectionData sec_data in tmp_data.secsion_list)
			{
				section_data = new DictionarySectionData();

				section_data.mission_id = sec_data.mission_id;
				section_data.name = sec_data.name;
				section_data.type = sec_data.type;
				section_data.rank = sec_data.rank;
				section_data.stamina = sec_data.stamina;
				section_data.exp = sec_data.exp;
				section_data.remain_time = sec_data.remain_time;
				section_data.gradation = sec_data.gradation;
				section_data.status = sec_data.status;
				section_data.nodeath_reward.id = sec_data.nodeath_reward.id;
				section_data.nodeath_reward.cnt = sec_data.nodeath_reward.cnt;
				if (sec_data.type == 7)
				{
					section_data.adventure_number = string.Format("{0:D2}", adventure_number);
					adventure_number++;
				}

				SetEnemyList(section_data, sec_data.enemy_list);

				new_data.secsion_list.Add(section_data);
			}

			chapter_data.difficulty.Add(new_data);
		}
	}
	
	private void SetEnemyList(DictionarySectionData section_data, List<EnemyInfo> data_list)
	{
		DictionaryEnemyInfo dic_enemy_data = new DictionaryEnemyInfo();
		foreach (EnemyInfo re_data in data_list)
		{
			dic_enemy_data = new DictionaryEnemyInfo();
			dic_enemy_data.enemy_id = re_data.enemy_id;
			dic_enemy_data.is_boss = re_data.is_boss;

			foreach (int item in re_data.drop_item_list)
			{
				dic_enemy_data.drop_item_list.Add(item);
			}

			section_data.enemy_list.Add(dic_enemy_data); // データをセット
		}
    }
}
