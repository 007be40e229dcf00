/*
 * Menu state that fetches the opened mission list, stores its mission status on the scene's
 * MissionMain and chooses the next menu state. With a selected mission id, it reads kind, story,
 * chapter and section from the id's digits. After the last section of a story chapter, the
 * selection moves to the first section of the next chapter or story, when that section is opened
 * with a status other than 2 or 3. Kind 3 leads to "Success", kinds 2 and 4 wait on a further
 * request, and the others lead to "SelectChapter".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

public class MenuGetOpenedListAPI : MenuPrefabBase
{
    getOpenedQuestAPI getOpenedQuestAPI_ = new getOpenedQuestAPI();


    void Start()
    {
        StartCoroutine(GetOpenMissionCoroutine());
    }

    //--------------------------------------------------
    // 解放状態を取得するリクエスト
    //--------------------------------------------------
    public void Request()
    {
        // API通信開始
        getOpenedQuestAPI_.Request();
    }
    //--------------------------------------------------

    //--------------------------------------------------
    // 解放状態のリクエストを受け取る関数
    //--------------------------------------------------
    private IEnumerator GetOpenMissionCoroutine()
    {
        Request();

        // 結果がくるまで待つ
        while (true)
        {
            // Polls once per frame until the opened-quest request reports its end.
            if (getOpenedQuestAPI_.is_end == true)
            {
                break;
            }

            yield return null;
        }

        // Looks up the root object named MissionMain; its mission status is overwritten before
        // is_error is checked.
        MissionMain main = null;
        main = GameObject.Find("/MissionMain").GetComponent<MissionMain>();
        main.mission_system.mission_status = getOpenedQuestAPI_.mission_status;
        
        // 正常に通信が行われた
        if (!getOpenedQuestAPI_.is_error)
        {
            DataSystem system_ = GameSystem.instance.data_system;

            //0の場合はスルー
            if (system_.quest_data_system.mission_id != 0)
            {
                //クエストIDにて判別
                int mission_id = system_.quest_data_system.mission_id;
                // Digits are read by position from the decimal text, so the id needs at least nine
                // digits: 101020304 gives kind 1, story 2, chapter 3 and section 4.
                int kind_id = int.Parse(mission_id.ToString().Substring(2, 1));
                int story_id = int.Parse(mission_id.ToString().Substring(3, 2));
                int chapter_id = int.Parse(mission_id.ToString().Substring(5, 2));
                int section_id = int.Parse(mission_id.ToString().Substring(7, 2));


                //【ストーリー】
                //内部ストーリーデータを更新
                if (kind_id == 1)
                {
                    //セクション数取得
                    DictionaryStoryData dic_story = system_.dictionary_data_system.GetStoryDataDictionary(story_id);
                    // chapter_id serves as a 1-based position in the story's chapter list, and the
                    // entry at that position is the chapter key passed to the dictionary.
                    DictionaryChapterData dic_chapter = system_.dictionary_data_system.GetChapterDataDictionary(story_id, int.Parse(dic_story.chapter_id[chapter_id - 1]));
                    // Only the first difficulty's section list is used to find the chapter's last
                    // section.
                    List<DictionarySectionData> dic_section_list = dic_chapter.difficulty[0].secsion_list;

                    //次のストーリー更新
                    //章最終セクションのとき
                    if (section_id == int.Parse(dic_section_list[dic_section_list.Count - 1].mission_id.ToString().Substring(7, 2)))
                    {
                        //最大ChapterIdではないとき
                        if (chapter_id != int.Parse(dic_story.chapter_id[dic_story.chapter_id.Count - 1]))
                        {
                            //次のChapter取得
                            chapter_id++;
                            // The next chapter is the next position in the story's list, and its
                            // first section is the candidate for the new selection.
                            dic_chapter = system_.dictionary_data_system.GetChapterDataDictionary(story_id, int.Parse(dic_story.chapter_id[chapter_id - 1]));
                            dic_section_list = dic_chapter.difficulty[0].secsion_list;

                            // Each listed mission is checked; one whose id equals that first
                            // section and whose status is neither 2 nor 3 becomes the selected
                            // mission, and the main's kind, story, chapter and section selections
                            // are derived from its id.
                            foreach (ReleaseStatus open_mission in getOpenedQuestAPI_.response.mission_ids)
                            {
                                //次も開放済み
                                if (open_mission.released_id == dic_section_list[0].mission_id
                                    && open_mission.status != 2
                                    && open_mission.status != 3)
                                {
                                    system_.quest_data_system.mission_id = open_mission.released_id;

                                    main.select_mission_kind = main.ReturnTypeNumber(open_mission.released_id);
                                    main.select_story_id = main.ReturnStoryNumber(open_mission.released_id);
                                    main.select_chapter_id = main.ReturnChapterNumber(open_mission.released_id);
                                    main.select_mission_id = main.ReturnSectionNumber(open_mission.released_id);
                                }
                            }
                        }
                        //MAXのとき
                        else
                        {
                            // After a story's last chapter, the selection moves to the first
                            // chapter of the next story, but only while the incremented story
                            // number is below GetStoryCount.
                            story_id++;

                            //次がストーリーマックスまできていないとき
                            int count = system_.dictionary_data_system.GetStoryCount();
                            if (story_id < count)
                            {
                                //次のストーリー取得Script
                                dic_story = system_.dictionary_data_system.GetStoryDataDictionary(story_id);
                                dic_chapter = system_.dictionary_data_system.GetChapterDataDictionary(story_id, int.Parse(dic_story.chapter_id[0]));
                                dic_section_list = dic_chapter.difficulty[0].secsion_list;
								
                                foreach (ReleaseStatus open_mission in getOpenedQuestAPI_.response.mission_ids)
                                {
                                    //次も開放済み
                                    if (open_mission.released_id == dic_section_list[0].mission_id
                                        && open_mission.status != 2
                                        && open_mission.status != 3)
                                    {
                                        system_.quest_data_system.mission_id = open_mission.released_id;

                                        main.select_mission_kind = main.ReturnTypeNumber(open_mission.released_id);
                                        main.select_story_id = main.ReturnStoryNumber(open_mission.released_id);
                                        main.select_chapter_id = main.ReturnChapterNumber(open_mission.released_id);
                                        main.select_mission_id = main.ReturnSectionNumber(open_mission.released_id);

                                        // In this branch the first matching mission ends the
                                        // search.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }   //if (kind_id == 1) ここまで

                //【イベント】
                if (kind_id == 3)
                {
                    // Kind 3 goes straight to "Success" without a further request.
                    NextState("Success");
                }
                else
                {
                    // Kinds 2 and 4 run their wait coroutine through the game's coroutine manager,
                    // and that coroutine changes the state; kind 1 and any other value take the
                    // story branch.
                    switch (kind_id)
                    {
                        case 2:
                            main.mission_type = MissionType.SpecialMission;
                            GameSystem.instance.coroutine_manager.Run(WaitGetEventAPI(), null, null);
                            break;
                        case 4:
                            main.mission_type = MissionType.AdventMission;
                            GameSystem.instance.coroutine_manager.Run(WaitGetAdventAPI(), null, null);
                            break;
                        default:
                            main.mission_type = MissionType.StoryMission;
                            NextState("SelectChapter");
                            break;
                    }
                }
            }   //if (system_.quest_data_system.mission_id != 0) ここまで
            else
            {
                NextState("Success");
            }
        }
        // おかしくなった
        else
        {
            NextState("Failure");
        }

        yield return null;
    }
    //--------------------------------------------------

    //------------------------------------------------------------------------------
    private IEnumerator WaitGetAdventAPI()
    {
        // Sends the advent request and moves to "SelectChapter" once its is_end flag is set.
        getAdventAPI api = new getAdventAPI();

        api.Request();
        while (true)
        {
            if (api.is_end == true)
            {
                break;
            }
            yield return null;
        }

        NextState("SelectChapter");
    }

    //------------------------------------------------------------------------------
    private IEnumerator WaitGetEventAPI()
    {
        // Same wait as WaitGetAdventAPI, but for the event mission request.
        getEventMissionAPI api = new getEventMissionAPI();

        api.Request();
        while (true)
        {
            if (api.is_end == true)
            {
                break;
            }
            yield return null;
        }

        NextState("SelectChapter");
    }
}
