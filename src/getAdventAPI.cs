/*
 * Fetches adventure stories and flattens them into dictionary-style story and chapter lists for
 * the mission system. Success walks every story and, inside it, every chapter. SetStoryData,
 * SetChapterData and SetSectionArray all read the story_id and adventure_number fields, which
 * Success resets and advances as it goes. These helpers therefore give correct ids only when
 * called in that loop order. The finished lists replace the mission system's previous ones, along
 * with the receive time.
 */
using System.Collections.Generic;
using WebClient.API.mission;
using WebClient.Struct;
using UnityEngine;

public class getAdventAPI : MenuAPIBase<getAdventResponse, WebClient.API.mission.getAdventAPI>
{
    /// <summary>
    /// Zero-based index of the story being converted, written out as two digits.
    /// </summary>
    private int story_id;
    /// <summary>
    /// Running number for type 7 sections, reset to 1 for each story.
    /// </summary>
    private int adventure_number = 1;

    //-----------------------------------
    //リクエスト
    //-----------------------------------
    public void Request()
    {
        Initialize();

        API_.Request(session_id);
    }
    //-----------------------------------
    // 返答を受けた
    //-----------------------------------
    protected override void Success(getAdventResponse res)
    {
        //common処理
        base.Success(res);
        // An empty list only logs; the loop then does nothing and empty lists are stored below.
        if (res.story_list.Count == 0)
        {
            Debug.Log("データにエラーがありそうです");
        }
        var mission_data = GameSystem.instance.data_system.mission_system;
        DictionaryStoryData dic_story_data = new DictionaryStoryData();
        DictionaryChapterData dic_chapter_data = new DictionaryChapterData();
        List<DictionaryStoryData> story_data = new List<DictionaryStoryData>();
        List<DictionaryChapterData> chapter_data = new List<DictionaryChapterData>();

        // Reset so each response numbers its stories from 00.
        this.story_id = 0;
        foreach (var story in res.story_list)
        {
            dic_story_data = new DictionaryStoryData();
            dic_story_data = this.SetStoryData(story);
            story_data.Add(dic_story_data);
            // Type 7 sections are counted across all chapters and difficulties of one story, so
            // the count restarts here rather than per chapter.
            this.adventure_number = 1;
            foreach (var chapter in story.chapter_list)
            {
                dic_chapter_data = new DictionaryChapterData();
                dic_chapter_data = this.SetChapterData(chapter);
                chapter_data.Add(dic_chapter_data);
            }
            // Advanced only after the story's chapters are done, so the story and all its chapters
            // share one id.
            this.story_id++;
        }
        mission_data.advent_story_data = story_data;
        mission_data.advent_chapter_data = chapter_data;
        // recieved_time comes from the base class.
        mission_data.get_advent_data_time_ = base.recieved_time;
    }

    public DictionaryStoryData SetStoryData(StoryData dic_data)
    {
        DictionaryStoryData data = new DictionaryStoryData();
        var temp_str = string.Empty;
        // D2 pads to two digits: story index 3 becomes "03", and 12 stays "12".
        data.story_id = string.Format("{0:D2}", this.story_id);
        foreach (var chapter in dic_data.chapter_list)
        {
            // The chapter id is two characters starting at index 5 of the first mission id in the
            // first section of the first difficulty; a mission id of 12345678 gives "67". Each
            // chapter needs at least one difficulty with one section, and a mission id of seven or
            // more digits, or this throws.
            temp_str = chapter.difficulty[0].secsion_list[0].mission_id.ToString().Substring(5, 2);
            data.chapter_id.Add(temp_str);
        }
        data.title = dic_data.title;
        data.sub_title = dic_data.sub_title;
        data.banner = dic_data.banner;
        data.gradation = dic_data.gradation;
        return data;
    }

    public DictionaryChapterData SetChapterData(ChapterData dic_data)
    {

        DictionaryChapterData data = new DictionaryChapterData();
        var temp_str = string.Empty;
        data.story_id = string.Format("{0:D2}", this.story_id);
        // Uses the same derivation as SetStoryData, so a chapter's id matches the entry its story
        // lists.
        temp_str = dic_data.difficulty[0].secsion_list[0].mission_id.ToString().Substring(5, 2);
        data.chapter_id = temp_str;
        data.title = dic_data.title;
        data.banner = dic_data.banner;
        // Sections are appended to data.difficulty as one group per difficulty, in order.
        this.SetSectionArray(data, dic_data.difficulty);
        return data;
    }

    private void SetSectionArray(DictionaryChapterData chapter_data, List<SectionArray> difficulty)
    {
        var dic_section_array = new DictionarySectionArray();
        var dic_section_data = new DictionarySectionData();
        foreach (var data in difficulty)
        {
            // One new group per difficulty; sections keep their server order within it.
            dic_section_array = new DictionarySectionArray();
            foreach (var section_data in data.secsion_list)
            {
                dic_section_data = new DictionarySectionData();
                dic_section_data.mission_id = section_data.mission_id;
                dic_section_data.name = section_data.name;
                dic_section_data.type = section_data.type;
                dic_section_data.rank = section_data.rank;
                dic_section_data.stamina = section_data.stamina;
                dic_section_data.exp = section_data.exp;
                dic_section_data.remain_time = section_data.remain_time;
                dic_section_data.gradation = section_data.gradation;
                dic_section_data.status = section_data.status;
                dic_section_data.nodeath_reward.id = section_data.nodeath_reward.id;
                dic_section_data.nodeath_reward.cnt = section_data.nodeath_reward.cnt;
                // Only type 7 sections get an adventure number; for example, the third such
                // section in a story gets "03".
                if (section_data.type == 7)
                {
                    dic_section_data.adventure_number = string.Format("{0:D2}", this.adventure_number);
                    this.adventure_number++;
                }
                // Enemies are copied into the section before the section is added to its group.
                this.SetEnemyList(dic_section_data, section_data.enemy_list);
                dic_section_array.secsion_list.Add(dic_section_data);
            }
            chapter_data.difficulty.Add(dic_section_array);
        }
    }

    private void SetEnemyList(DictionarySectionData section_data, List<EnemyInfo> data_list)
    {
        DictionaryEnemyInfo dic_data = new DictionaryEnemyInfo();
        foreach (var data in data_list)
        {
            dic_data = new DictionaryEnemyInfo();
            dic_data.enemy_id = data.enemy_id;
            dic_data.is_boss = data.is_boss;
            // Drop items are added one at a time into the new entry's list.
            foreach(var drop_data in data.drop_item_list)
            {
                dic_data.drop_item_list.Add(drop_data);
            }
            section_data.enemy_list.Add(dic_data);
        }
    }
}
