/*
 * Holds mission data shared across menus: boost entries, release statuses, stamina, and story and
 * chapter dictionaries for event and advent missions, each kept as a pair of lists. Lookups match
 * ids as two-digit zero-padded strings against story and chapter entries, or walk chapter
 * difficulties to find sections by mission id. Most lookups log an error when nothing is found.
 * The event and advent methods do the same work over their own lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionSystem : MonoBehaviour 
{
	public	float	        get_event_data_time_;
	public	float	        get_advent_data_time_;

	private	int		        mission_stamina_;

	List<WebClient.Struct.BoostData>		boost_data_ = new List<WebClient.Struct.BoostData>();
	List<WebClient.Struct.ReleaseStatus>	mission_status_ = new List<WebClient.Struct.ReleaseStatus>();

	[SerializeField]
	private List<DictionaryStoryData>	event_story_data_ = new List<DictionaryStoryData>();
	[SerializeField]
	private List<DictionaryChapterData>	event_chapter_data_ = new List<DictionaryChapterData>();
	[SerializeField]
	private List<DictionaryStoryData>	advent_story_data_ = new List<DictionaryStoryData>();
	[SerializeField]
	private List<DictionaryChapterData>	advent_chapter_data_ = new List<DictionaryChapterData>();

	/// ブーストデータ
	public List<WebClient.Struct.BoostData> boost_data 
	{
		get { return boost_data_; }
		set { boost_data_ = value; }
	}
	public List<WebClient.Struct.BoostData> GetKindBoost( 
		string mission_kind )
	{
		// ブーストデータ
		List<WebClient.Struct.BoostData> boost_list = new List<WebClient.Struct.BoostData>();

		// 分かりやすいように確保
		string boost_mission_kind_ = string.Empty;

		// Only ids with at least three decimal digits count, so ids below 100 are skipped; e.g.
		// target_id 12345 yields "3" and is kept only when mission_kind is "3".
		foreach( WebClient.Struct.BoostData boost in boost_data_ )
		{
			// ミッションID取得.3桁あったらミッションだと思われる(たぶん).
			if ( boost.target_id.ToString().Length >= 3 )
			{
				// システム上,3桁目がミッション種類なのでそのように使用
				boost_mission_kind_ = boost.target_id.ToString().Substring ( 2, 1 );

				// 種類が違うものはスキップ
				if ( mission_kind != boost_mission_kind_ )
				{
					continue;
				}
				
				// リストに追加
				boost_list.Add ( boost );
			}
		}


		// A new list, empty when nothing matches; adding or removing entries does not change
		// boost_data_.
		return boost_list;
	}

	/// ミッション状態
	public List<WebClient.Struct.ReleaseStatus> mission_status 
	{
		get { return mission_status_; }
		set { mission_status_ = value; }
	}

	/// ストーリーパネル情報
	public List<DictionaryStoryData> event_story_data 
	{
		get { return event_story_data_; }
		set { event_story_data_ = value; }
	}

	public List<DictionaryChapterData> event_chapter_data
	{
		get { return event_chapter_data_; }
		set { event_chapter_data_ = value; }
	}

	public DictionaryStoryData GetEventStoryDataDictionary(int in_id)
	{
		// in_id is zero-padded to two digits, so 7 matches story_id "07" and 12 matches "12"; a
		// missing story is logged and null is returned.
		DictionaryStoryData event_story = event_story_data_.Find((DictionaryStoryData _s) => _s.story_id == string.Format("{0:D2}", in_id));
		if (event_story == null) Debug.LogError("GetEventStoryData Find Error!! " + in_id.ToString());
		return event_story;
	}

	/// <summary> イベント数取得 </summary>
	/// <returns> イベント数 </returns>
	public int GetEventStoryCount()
	{
		return event_story_data_.Count;
	}

	public DictionaryChapterData GetEventChapterDataDictionary(int story_id , int chapter_id)
	{
		DictionaryChapterData event_chapter = null;

		foreach (DictionaryChapterData chapter in event_chapter_data_)
		{
			// The scan does not stop on a match, so when several chapters match both ids, the last
			// one in the list is returned; none gives a logged null.
			if (chapter.story_id == string.Format( "{0:D2}" , story_id) && chapter.chapter_id == string.Format( "{0:D2}" , chapter_id) )
			{
				event_chapter = chapter;
			}
		}

		if (event_chapter == null) Debug.LogError( "GetEventChapterData Find Error!! storyID :" + story_id.ToString() + " , chapterID :" + chapter_id.ToString() );

		return event_chapter;
	}

	/// <summary> チャプター数取得 </summary>
	/// <returns> チャプター数 </returns>
	public int GetEventChapterCount()
	{
		return event_chapter_data_.Count;
	}

	public DictionarySectionData GetEventSectionDataDictionary(int in_id)
	{
		DictionarySectionData event_section = null;;
		foreach(DictionaryChapterData chapter in event_chapter_data_)
		{
			foreach(DictionarySectionArray secsion in chapter.difficulty)
			{
				foreach(DictionarySectionData mission in secsion.secsion_list)
				{
					if(mission.mission_id == in_id)
					{
						event_section = mission;
						// This break leaves only the innermost loop; the outer loops keep
						// scanning, so a later section with the same mission id replaces this one.
						break;
					}
				}
			}
		}

		if (event_section == null) Debug.LogError("GetEventSectionData Find Error!! " + in_id.ToString());
		return event_section;
	}

	public int GetEventStoryId(int section_id)
	{
		foreach(DictionaryChapterData chapter in event_chapter_data_)
		{
			foreach(DictionarySectionArray secsion in chapter.difficulty)
			{
				foreach(DictionarySectionData mission in secsion.secsion_list)
				{
					if(mission.mission_id == section_id)
					{
						// Returns the owning chapter's story id as an int, e.g. "07" gives 7;
						// int.Parse throws if story_id is not numeric.
						return int.Parse(chapter.story_id);
					}
				}
			}
		}
		// 0 means no chapter holds a section with that mission id, and unlike the dictionary
		// lookups nothing is logged.
		return 0;
	}

	public List<DictionaryStoryData> advent_story_data 
	{
		get { return advent_story_data_; }
		set { advent_story_data_ = value; }
	}
	
	public List<DictionaryChapterData> advent_chapter_data
	{
		get { return advent_chapter_data_; }
		set { advent_chapter_data_ = value; }
	}
	
	public DictionaryStoryData GetAdventStoryDataDictionary(int in_id)
	{
		// Same two-digit matching as the event story lookup, over the advent story list.
		DictionaryStoryData advent_story = advent_story_data_.Find((DictionaryStoryData _s) => _s.story_id == string.Format("{0:D2}", in_id));
		if (advent_story == null) Debug.LogError("GetAdventStoryData Find Error!! " + in_id.ToString());
		return advent_story;
	}

	/// <summary> イベント数取得 </summary>
	/// <returns> イベント数 </returns>
	public int GetAdventStoryCount()
	{
		return advent_story_data_.Count;
	}
	
	public DictionaryChapterData GetAdventChapterDataDictionary(int story_id , int chapter_id)
	{
		DictionaryChapterData advent_chapter = null;
		foreach (DictionaryChapterData chapter in advent_chapter_data_)
		{
			// As in the event version, the last matching advent chapter wins.
			if ( chapter.story_id == string.Format( "{0:D2}" , story_id)&& chapter.chapter_id == string.Format("{0:D2}" , chapter_id) )
			{
				advent_chapter = chapter;
			}
		}
		if (advent_chapter == null) Debug.LogError( "GetAdventChapterData Find Error!! storyID :" + story_id.ToString() + " , chapterID :" + chapter_id.ToString() );
		
		return advent_chapter;
	}
	
	/// <summary> チャプター数取得 </summary>
	/// <returns> チャプター数 </returns>
	public int GetAdventChapterCount()
	{
		return advent_chapter_data_.Count;
	}
	
	public DictionarySectionData GetAdventSectionDataDictionary(int in_id)
	{
		DictionarySectionData advent_section = null;;
		foreach(DictionaryChapterData chapter in advent_chapter_data_)
		{
			foreach(DictionarySectionArray secsion in chapter.difficulty)
			{
				foreach(DictionarySectionData mission in secsion.secsion_list)
				{
					if(mission.mission_id == in_id)
					{
						advent_section = mission;
						// Leaves only the innermost loop, so a later duplicate mission id
						// overrides this match.
						break;
					}
				}
			}
		}
		
		if (advent_section == null) Debug.LogError("GetAdventSectionData Find Error!! " + in_id.ToString());
		return advent_section;
	}
	
	public int GetAdventStoryId(int section_id)
	{
		foreach(DictionaryChapterData chapter in advent_chapter_data_)
		{
			foreach(DictionarySectionArray secsion in chapter.difficulty)
			{
				foreach(DictionarySectionData mission in secsion.secsion_list)
				{
					if(mission.mission_id == section_id)
					{
						// The first matching section decides; 0 is returned when none matches.
						return int.Parse(chapter.story_id);
					}
				}
			}
		}
		return 0;
	}

	public int mission_stamina
	{
		get { return mission_stamina_; }
		set { mission_stamina_ = value; }
	}

}
