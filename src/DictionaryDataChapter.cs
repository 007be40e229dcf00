/*
 * Turns the server story list into flat chapter records in param_.list_. SetDictionaryData walks
 * every story's chapters, SetChapterData builds one chapter, SetSectionArray adds a section array
 * per difficulty, and SetEnemyList attaches enemies and drop items to each section. The
 * adventure_number field carries a counter across these calls and restarts at 1 for each story.
 * Awake and SetParam fill the same list from inspector objects or clones.
 */
using UnityEngine;
using System.Collections.Generic;

using DIALOG_LOG_TYPE_ID = DictionaryCommon.DIALOG_LOG_TYPE_ID;

public class DictionaryDataChapter : DictionaryDataBase<DictionaryDataChapterObj, DictionaryParamChapterData, DictionaryChapterData> {
    /// <summary>
    /// Running count of type 7 sections within the current story, shared by every chapter and
    /// difficulty converted for that story.
    /// </summary>
    private int adventure_number = 1;
    public DictionaryDataChapter(){}
    public void Awake() {
        param_.list_.Clear();
        foreach (DictionaryDataChapterObj i in list_) {
            param_.list_.Add(i.param_);
        }
    }

    public void Start() {
        Init();
    }
    public void SetDictionaryData(List<WebClient.Struct.StoryData> dic_data) {
    	DictionaryChapterData chapter_data = new DictionaryChapterData();
        param_.list_.Clear();
        foreach (WebClient.Struct.StoryData _story_data in dic_data) {
            // Resetting here makes the numbering restart for each story rather than for each
            // chapter.
            adventure_number = 1;
            foreach (WebClient.Struct.ChapterData data in _story_data.chapter_list) {
                chapter_data = new DictionaryChapterData();
                chapter_data = SetChapterData(data);
                param_.list_.Add(chapter_data);
            }
    	}
    }
    /// <summary>
    /// Story and chapter ids are cut from the decimal text of the first section's mission id in the
    /// first difficulty. For 123456789 that gives story_id "45" (characters 3 and 4) and chapter_id
    /// "67" (characters 5 and 6). Both lists must be non-empty and the id at least seven characters
    /// long, or the indexing or Substring throws. When called on its own, this method continues
    /// from the current counter.
    /// </summary>
    public DictionaryChapterData SetChapterData(WebClient.Struct.ChapterData dic_data) {
    	DictionaryChapterData chapter_data = new DictionaryChapterData();
        string Id = string.Empty;

	      Id = dic_data.difficulty[0].secsion_list[0].mission_id.ToString().Substring(3,2);
	      chapter_data.story_id = Id;

	      Id = dic_data.difficulty[0].secsion_list[0].mission_id.ToString().Substring(5,2);
	      chapter_data.chapter_id = Id;

    	chapter_data.title = dic_data.title;
    	chapter_data.banner = dic_data.banner;

        SetSectionArray(chapter_data, dic_data.difficulty);
    	return chapter_data;
    }

    private void SetSectionArray( DictionaryChapterData chapter_data, List<WebClient.Struct.SectionArray> difficulty ) {
    	DictionarySectionArray dsec_arr = new DictionarySectionArray();
    	DictionarySectionData dsec_data = new DictionarySectionData();

		foreach(WebClient.Struct.SectionArray data in difficulty) {
    		dsec_arr = new DictionarySectionArray();

            foreach (WebClient.Struct.SectionData _data in data.secsion_list) {
            	dsec_data = new DictionarySectionData();

                dsec_data.mission_id = _data.mission_id;
                dsec_data.name = _data.name;
                dsec_data.type = _data.type;
                dsec_data.rank = _data.rank;
                dsec_data.stamina = _data.stamina;
                dsec_data.exp = _data.exp;
                dsec_data.remain_time = _data.remain_time;
                dsec_data.gradation = _data.gradation;
                dsec_data.status = _data.status;

                dsec_data.nodeath_reward.id = _data.nodeath_reward.id;
                dsec_data.nodeath_reward.cnt = _data.nodeath_reward.cnt;

                // Type 7 sections get a two-digit label from the shared counter: 1 gives "01", 9
                // gives "09", and 100 still gives "100".
                if( _data.type == 7 ) {
                    dsec_data.adventure_number = string.Format( "{0:D2}", adventure_number );
                    adventure_number++;
                }

                SetEnemyList(dsec_data, _data.enemy_list);

                dsec_arr.secsion_list.Add(dsec_data);
        	}

            chapter_data.difficulty.Add(dsec_arr);
        }
    }

    /// <summary>
    /// One enemy record per server entry, with drop item ids appended in server order. An enemy
    /// with no drops adds none.
    /// </summary>
    private void SetEnemyList( DictionarySectionData section_data, List<WebClient.Struct.EnemyInfo> data_list) {
    	DictionaryEnemyInfo denemy_info = new DictionaryEnemyInfo();

        foreach (WebClient.Struct.EnemyInfo data in data_list) {
            denemy_info = new DictionaryEnemyInfo();
            denemy_info.enemy_id = data.enemy_id;
            denemy_info.is_boss = data.is_boss;

            foreach (int _item_id in data.drop_item_list) {
                denemy_info.drop_item_list.Add(_item_id);
            }

            section_data.enemy_list.Add(denemy_info);
        }
    }

    public override void SetParam(DictionaryParamChapterData in_param) {
        param_.list_.Clear();
        foreach (DictionaryChapterData _data in in_param.list_) {
            DictionaryChapterData set_data = _data.Clone() as DictionaryChapterData;
            param_.list_.Add(set_data);
        }
    }
}
