/*
 * Fills one selectable mission banner plate and reacts to taps on it. One of the two SetData
 * overloads is called after Awake has cached the GameSystem services. Each overload clears the
 * plate through ResetData and scans the chapters of the given story to set the status banner. The
 * same scan collects boost entries whose target id is a prefix of a section's mission id, then the
 * overload fills the labels and starts the FlashBoost coroutine, which cycles through those
 * boosts. The overload for event and advent stories also derives story_id_, a countdown and a lock
 * state; PushPlate reports taps through callBack_tap, and PushAdventButton opens a web view whose
 * close callback returns the button system to its normal state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WebClient.Struct;

/// 各選択ボタンへ渡すデータ
public class MissionSelectPlate : MonoBehaviour
{
    /// <summary>
    /// Index passed to callBack_tap on tap; it stays -1 until SetData sets it, to the story_id
    /// argument in the first overload and to the parsed story_id of the data in the second.
    /// </summary>
    public int plte_index_ = -1;
    /// <summary>
    /// Receives plte_index_ when the plate is open, or -1 when it is locked; PushPlate invokes it
    /// directly, so it must be assigned before taps can arrive.
    /// </summary>
    public System.Action<int> callBack_tap;

    [SerializeField]
    private AssetBundleSprite asset;
    [SerializeField]
    private UILabel story_index_;
    [SerializeField]
    private UILabel story_name_label_;
    [SerializeField]
    private LocalizeUILabel story_name_localize_;
    [SerializeField]
    private GameObject close_sprite_;
    [SerializeField]
    private GameObject time;
    [SerializeField]
    private MenuCountDown menu_count_down_;
    [SerializeField]
    private GameObject mission_detail_object_;
    [SerializeField]
    private List<GameObject> status_back_ = new List<GameObject>();
    [SerializeField]
    private UILabel boost_label_;
    [SerializeField]
    private MenuAlphaAnimationLabel alpha_animation_;
    [SerializeField]
    private UITexture texture_;

    /// <summary>
    /// Decides whether PushPlate forwards plte_index_ or -1.
    /// </summary>
    private bool open_ = false;
    /// <summary>
    /// FlashBoost waits for this before writing boost text; SetData sets it as its last step and
    /// nothing here clears it again.
    /// </summary>
    private bool set_end_ = false;
    /// <summary>
    /// Boosts matched to the current story, holding at most one entry per boost type.
    /// </summary>
    private List<BoostData> boost_list_ = new List<BoostData>();
    /// <summary>
    /// Handle of the running FlashBoost; being non-null marks that a boost cycle was started, which
    /// OnEnable and OnDisable check.
    /// </summary>
    private ManagedCoroutine boost_coroutine_ = null;

    /// <summary>
    /// Set only by the event/advent overload, to the first five digits of a mission id.
    /// </summary>
    public int story_id_;
    private WebViewSystem web_view_;
    private ButtonSystem button_system_;
    private GameSystem system_;
    private DictionaryStoryData story_data_;
    
    public UITexture texture
    {
        get
        {
            return texture_;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Awake()
    {
        // SetData, ResetData and the button handlers all use these cached services, so Awake must
        // have run before any of them.
        system_ = GameSystem.instance;
        web_view_ = system_.web_view_system;
        button_system_ = system_.button_system;
    }

    private void OnEnable()
    {
        // Restarts the boost cycle after reactivation only if one had been started before; the new
        // run begins again from the first boost.
        if(boost_coroutine_ != null)
        {
            boost_coroutine_ = system_.coroutine_manager.Run(FlashBoost());
        }
    }
    
    private void OnDisable()
    {
        if (boost_coroutine_ != null)
        {
            // The label is cleared so no stale boost text shows while inactive; stopping is
            // skipped when GameSystem.instance is null.
            boost_label_.text = string.Empty;
            if (GameSystem.instance != null)
            {
                system_.coroutine_manager.Stop(boost_coroutine_);
            }
        }
    }
    
    // ボタンの情報セット
    public void SetData(List<ReleaseStatus> mission_status,int story_id, DictionaryStoryData story_data)
    {
        List<BoostData> boost_list = new List<BoostData>();
        BoostData find_boost = null;
        DictionaryDataSystem dictionary_system = system_.data_system.dictionary_data_system;
        DictionaryChapterData chapterdata = null;
        
        // One flag per status value 0 to 3; only flag 0 changes what the plate shows.
        bool[] bannerflag = new bool[4] { false, false, false, false };
        
        // The plate is marked closed and then reopened below after clearing, so this overload
        // always leaves the plate open.
        close_sprite_.SetActive(true);
        open_ = false;

        // ResetData stops any previous boost cycle before the new data is loaded.
        ResetData();
        story_data_ = story_data;

        // すべてのステータスバナーをOFFに
        foreach (GameObject mission_status_back in status_back_)
        {
            mission_status_back.SetActive(false);
        }

        close_sprite_.SetActive(false);
        open_ = true;

        // The kind is the third digit of the story id: 10301 gives "3"; ids with fewer than three
        // digits throw here.
        string kind_id = story_id.ToString().Substring(2,1);
        string substringText = string.Empty;
            
        // Boost candidates for this kind; boost_list_ is emptied and rebuilt from them by the scan
        // below.
        boost_list = system_.data_system.mission_system.GetKindBoost(kind_id);
        boost_list_.Clear();
        
        foreach (string chapter in story_data.chapter_id)
        {
            chapterdata = dictionary_system.GetChapterDataDictionary(int.Parse(story_data.story_id), int.Parse(chapter));
            
            foreach (DictionarySectionArray difficulty in chapterdata.difficulty)
            {
                foreach (DictionarySectionData section in difficulty.secsion_list)
                {
                    // Status flags come from the mission_status entries whose released_id equals
                    // the section's mission id; status values outside 0 to 3 set no flag.
                    foreach (ReleaseStatus status in mission_status)
                    {
                        if (status.released_id == section.mission_id)
                        {
                            if (status.status == 0)
                            {
                                bannerflag[0] = true;
                                
                            }
                            else if (status.status == 1)
                            {
                                bannerflag[1] = true;
                            }
                            else if (status.status == 2)
                            {
                                bannerflag[2] = true;
                            }
                            else if (status.status == 3)
                            {
                                bannerflag[3] = true;
                            }
                        }
                    }

                    foreach (BoostData data in boost_list)
                    {
                        find_boost = null;

                        // The digit count of target_id picks how many leading digits of the
                        // mission id must match: target 103 matches mission 1030102 because its
                        // first three digits are "103". Other lengths never match in this
                        // overload.
                        switch (data.target_id.ToString().Length)
                        {
                            case 3:
                                substringText = data.target_id.ToString();

                                if (substringText.Equals(section.mission_id.ToString().Substring(0,3)))
                                {
                                    // Deduplicates by type: a later boost with the same type is
                                    // skipped even if its values differ, so the first one in
                                    // GetKindBoost order wins.
                                    find_boost = boost_list_.Find(_type => _type.type == data.type);
                                    if (find_boost == null)
                                    {
                                        boost_list_.Add(data);
                                    }
                                }
                                break;

                            case 5:
                                substringText = data.target_id.ToString();

                                if (substringText.Equals(section.mission_id.ToString().Substring(0, 5)))
                                {
                                    find_boost = boost_list_.Find(_type => _type.type == data.type);
                                    if (find_boost == null)
                                    {
                                        boost_list_.Add(data);
                                    }
                                }
                                break;

                            case 7:
                                substringText = data.target_id.ToString();

                                if (substringText.Equals(section.mission_id.ToString().Substring(0,7)))
                                {
                                    find_boost = boost_list_.Find(_type => _type.type == data.type);
                                    if (find_boost == null)
                                    {
                                        boost_list_.Add(data);
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }


        // open_ is always true at this point, so banner 0 depends only on whether some matched
        // section had status 0.
        if (open_)
        {
            if (bannerflag[0])
            {
                status_back_[0].SetActive(true);
            }
        }
        
        // The cycle is started before set_end_ is set; FlashBoost holds back its text loop until
        // set_end_ is true.
        boost_coroutine_ = system_.coroutine_manager.Run(FlashBoost());
        plte_index_ = story_id;
        story_index_.text = story_data.title;
        // The literal "none" marks a story without a subtitle.
        if (story_data.sub_title != "none")
        {
            story_name_label_.text = story_data.sub_title;
        }
        else
        {
            story_name_label_.text = string.Empty;
        }

        set_end_ = true;
    }

    // ボタンの情報セット
    public void SetData(List<ReleaseStatus> mission_status, int index_, DictionaryStoryData info, float get_event_time, MissionSystem system)
    {
        List<BoostData> boost_list = new List<BoostData>();
        BoostData find_boost = null;
        bool[] bannerflag = new bool[4] { false, false, false, false };
        DictionaryChapterData chapterdata = null;
        
        close_sprite_.SetActive(true);
        open_ = false;

        // Smallest remaining time found so far; 0 means none has been found yet.
        int time = 0;
        ResetData();
        story_data_ = info;

        // すべてのステータスバナーをOFFに
        foreach (GameObject mission_status_back in status_back_)
        {
            mission_status_back.SetActive(false);
        }

        // Same third-digit kind rule: kind 2 reads event chapter data and kind 4 advent chapter
        // data through the passed MissionSystem.
        string kind_id = index_.ToString().Substring(2, 1);
        close_sprite_.SetActive(false);
        open_ = true;
        
        foreach (string chapter in info.chapter_id)
        {
            if ( int.Parse(kind_id) == 2)
            {
                chapterdata = system.GetEventChapterDataDictionary(int.Parse(info.story_id), int.Parse(chapter));
            }
            else if(int.Parse(kind_id) == 4)
            {
                chapterdata = system.GetAdventChapterDataDictionary(int.Parse(info.story_id), int.Parse(chapter));
            }

            // Only the first difficulty is scanned for status and time, unlike the boost scan
            // below, which covers every difficulty.
            foreach (DictionarySectionData section in chapterdata.difficulty[0].secsion_list)
            {
                if (section.status == 0)
                {
                    bannerflag[0] = true;

                }
                else if (section.status == 1)
                {
                    bannerflag[1] = true;
                }
                else if (section.status == 2)
                {
                    bannerflag[2] = true;
                }
                else if (section.status == 3)
                {
                    bannerflag[3] = true;
                }

                // -1 means the section has no time limit; remaining times 300, -1 and 120 give
                // time = 120.
                if (section.remain_time == -1)
                {
                    continue;
                }
                else if (time == 0)
                {
                    time = section.remain_time;
                }
                else if (time > section.remain_time)
                {
                    time = section.remain_time;
                }
            }
        }

        if (open_)
        {
            if (bannerflag[0])
            {
                status_back_[0].SetActive(true);
            }
        }

        // story_id_ comes from the first section of the first chapter: mission 1040201 gives
        // 10402. The detail object is shown only for kind 4.
        if ( int.Parse(kind_id) == 2)
        {
            chapterdata = system.GetEventChapterDataDictionary(int.Parse(info.story_id), int.Parse(info.chapter_id[0]));
            mission_detail_object_.SetActive(false);
            story_id_ = int.Parse(chapterdata.difficulty[0].secsion_list[0].mission_id.ToString().Substring(0,5));
        }
        else if(int.Parse(kind_id) == 4)
        {
            chapterdata = system.GetAdventChapterDataDictionary(int.Parse(info.story_id), int.Parse(info.chapter_id[0]));
            mission_detail_object_.SetActive(true);
            story_id_ = int.Parse(chapterdata.difficulty[0].secsion_list[0].mission_id.ToString().Substring(0, 5));
        }

        // The countdown appears only when a limit was found and it is below
        // menu_system.display_time_; get_event_time is handed over with it.
        if (time > 0 && system_.data_system.menu_system.display_time_ > time){
            this.time.SetActive(true);
            menu_count_down_.SetStartCountDown(time, get_event_time);
        }
        else
        {
            this.time.SetActive(false);
        }

        string substringText = string.Empty; 

        boost_list = system_.data_system.mission_system.GetKindBoost(kind_id);
        boost_list_.Clear();

        foreach (string chapter in info.chapter_id)
        {
            if (int.Parse(kind_id) == 2)
            {
                chapterdata = system.GetEventChapterDataDictionary(int.Parse(info.story_id), int.Parse(chapter));
            }
            else if (int.Parse(kind_id) == 4)
            {
                chapterdata = system.GetAdventChapterDataDictionary(int.Parse(info.story_id), int.Parse(chapter));
            }

            foreach (DictionarySectionArray difficulty in chapterdata.difficulty)
            {
                foreach (DictionarySectionData section in difficulty.secsion_list)
                {
                    foreach (BoostData data in boost_list)
                    {
                        find_boost = null;

                        substringText = data.target_id.ToString();

                        // Unlike the first overload, 9-digit targets also match here, besides 3, 5
                        // and 7.
                        List<int> taiou_list_ = new List<int>
                        {
                            3,
                            5,
                            7,
                            9
                        };

                        // The prefix length follows the target length, so target 10402 matches
                        // mission 1040201; the rule that the first boost of each type wins applies
                        // here too.
                        if (taiou_list_.Contains(substringText.Length) && substringText.Equals(section.mission_id.ToString().Substring(0, substringText.Length)))
                        {
                            find_boost = boost_list_.Find(_type => _type.type == data.type);
                            if (find_boost == null)
                            {
                                boost_list_.Add(data);
                            }
                        }
                    }
                }
            }
        }

        boost_coroutine_ = system_.coroutine_manager.Run(FlashBoost());
        // Here the index is the story id from the data, not the index_ argument.
        plte_index_ = int.Parse(info.story_id);
        story_index_.text = info.title;
        if (info.sub_title != "none")
        {
            story_name_label_.text = info.sub_title;
        }
        else
        {
            story_name_label_.text = string.Empty;
        }

        // Chapter "05" of a kind 2 story is gated by content_open_status[2]; when it is 0 the
        // plate is locked, banners 0 to 2 are hidden and taps report -1. The boost banner at index
        // 3 is left as FlashBoost set it.
        if ((info.chapter_id[0] == "05") && int.Parse(kind_id) == 2)
        {
            if (GameSystem.instance.data_system.user_param.content_open_status[2] == 0)
            {
                close_sprite_.SetActive(true);
                open_ = false;
                status_back_[0].SetActive(false);
                status_back_[1].SetActive(false);
                status_back_[2].SetActive(false);
            }
            else
            {
                close_sprite_.SetActive(false);
                open_ = true;
            }
        }
        set_end_ = true;
    }
    
    /// <summary>
    /// Expects comma-separated 0 to 255 values, at least three: "255,128,0" gives a bottom gradient
    /// of (1, about 0.502, 0) under a white top.
    /// </summary>
    public void SetGradation(string gradations)
    {
        story_index_.applyGradient = true;
        string[] gradation = gradations.Split(',');
        float[] rgb = new float[gradation.Length];
        for (int j = 0; j < gradation.Length; ++j)
        {
            rgb[j] = Utility.intParse(gradation[j]) / 255.0f;
        }
        int k = 0;
        story_index_.gradientTop = Color.white;
        // Each k++ reads the next element, so the components are rgb[0], rgb[1] and rgb[2] in
        // order.
        story_index_.gradientBottom = new Color(rgb[k++], rgb[k++], rgb[k++]);
        story_index_.effectColor = Color.black;
        story_index_.color = Color.white;
    }

    public void SetExplain(int mission_id)
    {
        // Mission 1030102 yields the key "mission_explain_1030102".
        story_name_localize_.Key = "mission_explain_" + mission_id;
    }

    /// 本編
    public void SetMainMissionAssetBundle(DictionaryStoryData data)
    {
        // The three loaders share this folder and differ only in the bundle name; the asset name
        // comes from data.banner.
        asset.LoadTexture("AssetBundle/Banner/", "mainmission", data.banner);
    }
    
    /// イベント
    public void SetEventMissionAssetBundle(DictionaryStoryData data)
    {
        asset.LoadTexture("AssetBundle/Banner/", "eventmission", data.banner);
    }
    
    /// 超全力
    public void SetAdventMissionAssetBundle(DictionaryStoryData data)
    {
        asset.LoadTexture("AssetBundle/Banner/", "adventmission", data.banner);
    }

    /// ボタンの情報リセット
    public void ResetData()
    {
        // Stops the cycle but keeps the handle, so OnEnable can still restart a cycle after a
        // reset. Banners and the close sprite are left for SetData to set.
        if(boost_coroutine_ != null)
        {
            system_.coroutine_manager.Stop(boost_coroutine_);
        }

        mission_detail_object_.SetActive(false);
        story_index_.text = string.Empty;
        story_name_label_.text = string.Empty;
        story_name_localize_.Key = string.Empty;
        boost_label_.text = string.Empty;
        texture_.mainTexture = null;
    }
    
    /// ボタン生成の選択
    public void PushPlate()
    {
        // Taps are ignored unless the button state is Normal, which PushAdventButton changes to
        // Popup while its web view is open.
        if (system_.button_system.isButtonState(ButtonState.Normal))
        {
            if (open_)
            {
                system_.sound_ctrl.PlaySE("se_co_0001");
                callBack_tap(plte_index_);
            }
            else
            {
                callBack_tap(-1);
            }
        }
    }

    public void PushAdventButton()
    {
        DictionaryChapterData chapterdata = GameSystem.instance.data_system.mission_system.GetAdventChapterDataDictionary(int.Parse(story_data_.story_id), int.Parse(story_data_.chapter_id[0]));
        // Integer division by 100 drops the last two digits: mission 1040201 gives detail_id
        // 10402. It reads the story stored by SetData, so SetData must have run first.
        string advank_path = "mission/detail/?detail_id=" + (chapterdata.difficulty[0].secsion_list[0].mission_id/100).ToString();

        web_view_.url_ = Utility.MakeWebViewURL(advank_path);
        web_view_.close_call_back = CloseAdventWindow;
        // The Popup state blocks PushPlate until CloseAdventWindow, registered as the close
        // callback, restores Normal.
        button_system_.state = ButtonState.Popup;
        web_view_.Open(true);
    }

    public void CloseAdventWindow()
    {
        button_system_.state = ButtonState.Normal;
    }
    
    private IEnumerator FlashBoost()
    {
        int count = 0;
        string word = string.Empty;
        TextManager manager = system_.text_manager;

        // With no boosts the label is cleared and the coroutine ends at once, leaving banner 3 as
        // it was.
        if (boost_list_.Count != 0)
        {
            status_back_[3].SetActive(true);
            boost_label_.alpha = 1.0f;
            alpha_animation_.reset();

            while (true)
            {
                if (set_end_)
                {
                    break;
                }
                yield return null;
            }

            // Each round shows one boost for two seconds, plays the fade, moves to the next boost,
            // waits one second and then reverses the fade.
            while (true)
            {
                word = "boost_type_";
                word += boost_list_[count].type;
                int boost_rate = 0;
                // effect_value maps to the number inserted as {0} in the "boost_type_<type>" text
                // from "menu_mission": 100 gives 2, 200 gives 3, and any other value gives 1.
                if (boost_list_[count].effect_value == 100)
                {
                    boost_rate = 2;
                }
                else if (boost_list_[count].effect_value == 200)
                {
                    boost_rate = 3;
                }
                else
                {
                    boost_rate = 1;
                }
                boost_label_.text = string.Format(manager.GetTextData("menu_mission", word).text, boost_rate);


                yield return new WaitForSeconds(2.0f);
                alpha_animation_.play();
                // The index wraps, so with three boosts it runs 0, 1, 2, 0.
                count++;
                if (boost_list_.Count <= count)
                {
                    count = 0;
                }
                yield return new WaitForSeconds(1.0f);



                alpha_animation_.reverse();
                while (true)
                {
                    if (!alpha_animation_.isEnd())
                    {
                        break;
                    }
                }

                yield return null;
            }
        }
        else
        {
            boost_label_.text = string.Empty;
        }
    }
}
