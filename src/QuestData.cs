/*
 * Builds a list of Param entries and an ordered list of scene names in the shared QuestDataSystem,
 * from either a comma-separated text asset or server floor data. Text loading runs load, then
 * loadCoroutine, then the asset loader's loadText coroutine, then the loadText callback, then
 * SetParam; SetWaveData fills the same param_ list directly from a FloorData record and also
 * builds enemy parties in BattleDataSystem. The remaining helpers turn digits of
 * quest_data_system.mission_id into depth, camera, map and event file names. Every method reaches
 * the other systems through game_system_, which is only set in Start, so none of them may run
 * before Start.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/**
 * @file	QuestData.cs
 * @brief	クエストデータ
 */
[System.Serializable] /*<! メンバをInspector上で表示させるためつける */
public partial class QuestData : MonoBehaviour
{
    /// <summary>
    /// One character placement read from a text record: a name plus position, rotation and scale
    /// vectors. Only SetParam creates these; SetWaveData leaves chara_param_ empty.
    /// </summary>
    [System.Serializable] /*<! メンバをInspector上で表示させるためつける */
    public class CharaParam
    {
        /// <summary>
        /// Filled in this order from ten consecutive comma-separated fields: the name, then x, y, z
        /// for position, rotation and scale.
        /// </summary>
        public string      chara_name_;
        public Vector3     chara_pos_;
        public Vector3     chara_rot_;
        public Vector3     chara_scl_;
    }

    /// <summary>
    /// One entry of param_. SetParam creates one per text record. SetWaveData creates one per wave,
    /// plus a NORMAL entry before and after them.
    /// </summary>
    [System.Serializable] /*<! メンバをInspector上で表示させるためつける */
    public class Param
    {
        /// <summary>
        /// Position of the entry. SetParam takes it from the text; SetWaveData numbers the entries
        /// 0, 1, 2 in creation order.
        /// </summary>
        public int         index_;
        /// <summary>
        /// Holds a QuestEventData.TYPE value as an int. SetWaveData stores the wave's original
        /// event_type here even when it handles an INTRODUCE wave as THANKS.
        /// </summary>
        public int         type_;
        /// <summary>
        /// Indices into the selected party's member_id list. SetWaveData rotates them for event
        /// waves; otherwise they keep the 0, 1, 2, 3 order.
        /// </summary>
        public int[]       member_   = new int[4] { 0, 1, 2, 3 };
        /// <summary>
        /// SetWaveData stores here the index of the matched event category, not a random draw.
        /// </summary>
        public int         cam_rand_ = 0;
        public int         party_num_ = 0;
        public string      map_name_;
        public string      adv_name_;
        /// <summary>
        /// Created empty for each Param, so entries from SetWaveData always have zero characters.
        /// </summary>
        public List<CharaParam> chara_param_ = new List<CharaParam>();
        public string      event_path_ = string.Empty;
        public string      event_name_ = string.Empty;
        public Vector3     camera_pos_;
        public Vector3     camera_rot_;
        public float       camera_field_;
        public int         category_id_ = 0; //!< カテゴリ
        /// <summary>
        /// SetWaveData points every event wave at the same Event object returned by GetEventData;
        /// it stays null for other waves and for text-loaded entries.
        /// </summary>
        public QuestEventData.Event
                           event_data_ = null;
        /// <summary>
        /// Set to false when each entry is created; nothing in this class sets it to true.
        /// </summary>
        public bool        is_load_;
    }

    /// <summary>
    /// Assigned in Start from GameSystem.instance; every method below dereferences it.
    /// </summary>
    private GameSystem game_system_;
    /// <summary>
    /// False while a text load started by load is in progress; loadCoroutine and loadEnd set it to
    /// true when parsing is done.
    /// </summary>
    private bool is_load_;
    /// <summary>
    /// The one list rebuilt by SetParam and SetWaveData; both clear it first, so entries from an
    /// earlier load do not survive.
    /// </summary>
    private List<Param> param_ = new List<Param>();

    /// <summary>
    /// Poll this after calling load; it turns true only once the loader reports is_end.
    /// </summary>
    public bool is_load
    {
        get { return is_load_; }
    }

    /// <summary>
    /// Returns the list object itself, not a copy, so callers see later rebuilds and any change
    /// they make affects this component.
    /// </summary>
    public List<Param> param
    {
        get { return param_; }
    }

    /// <summary>
    /// Caches the global GameSystem so later calls avoid a lookup; it must run before any other
    /// method here.
    /// </summary>
    void Start()
    {
        game_system_ = GameSystem.instance;
    }

    /// <summary>
    /// Sets up the episode flow: resets scene_count to 0 and makes the scene list exactly Adventure
    /// then Menu_Episode. param_ is left unchanged.
    /// </summary>
    public void SetEpisode() //!< エピソードデータ
    {
        QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;
        quest_data_system.scene_count = 0;
        quest_data_system.scene_list.Clear();
        quest_data_system.scene_list.Add("Adventure");
        quest_data_system.scene_list.Add("Menu_Episode");
    }

    /*<! テキストデータロード */
    IEnumerator loadCoroutine(string in_file_path, string in_file_name)
    {
        // Cleared first so a caller polling is_load cannot mistake the end of an earlier load for
        // this one.
        is_load_ = false;

        // Describes the asset to read; the given name gets ".txt" appended, so "quest01" asks for
        // "quest01.txt". The loader hands the result to loadText, which parses it into param_.
        var data = new AssetsDataLoad.AssetsData
        {
            path        = in_file_path,
            name        = in_file_name + ".txt",
            is_platform = false,
            callback    = loadText,
        };

        // Runs the loader as a separate coroutine; this coroutine only waits on the shared data
        // object's is_end flag.
        StartCoroutine(game_system_.assets_data_load.loadText(data));

        /*<! テキストロード待ち */
        while (true)
        {
            // Checked once per frame; if the loader never sets is_end, this loop never exits and
            // is_load stays false.
            if (data.is_end == true)
            {
                break;
            }
            yield return null;
        }

        // Reached at least one frame after the loader starts, in the frame where is_end is first
        // seen true.
        is_load_ = true;

        yield return null;

    }

    /// <summary>
    /// Callback given to the asset loader; it passes the loaded text straight to SetParam.
    /// </summary>
    public void loadText(AssetsDataLoad.AssetsData in_data)
    {
        SetParam(in_data.text);
    }

    /// <summary>
    /// Another completion path that takes an AssetsParam: it parses the text and sets is_load_ at
    /// once, with no is_end wait.
    /// </summary>
    public void loadEnd(AssetsDataLoad.AssetsParam in_param)
    {
        SetParam(in_param.text);
        is_load_ = true;
    }

    /// <summary>
    /// Rebuilds param_ from flat comma-separated text, then rebuilds the quest scene list and marks
    /// the quest as active. Each record has 15 fixed fields: index, type, map name, adv name, event
    /// path, event name, camera position x y z, camera rotation x y z, camera field, and a
    /// character count. Ten fields follow for each character.
    /// </summary>
    private void SetParam(string text)
    {
        /*<! パラメータクリア */
        param_.Clear();

        // Only commas separate fields, so any line breaks stay inside the text of the neighbouring
        // field.
        string[] datas = text.Split(',');
        int idx = 0;
        // Stops one element before the end, which skips the empty element left by a trailing
        // comma. Example: one record with one character is 25 fields; "…,last," splits into 26
        // elements, idx reaches 25 after the record, and 25 < 25 ends the loop. Input shorter than
        // a full record throws IndexOutOfRangeException from the array access.
        while (idx < (datas.Length - 1))
        {
            var param = new Param();
            param.index_        = Utility.intParse(datas[idx++]);
            param.type_         = Utility.intParse(datas[idx++]);
            // Resets the member order because text records do not carry one.
            param.member_       = new int[4] { 0, 1, 2, 3 };
            param.map_name_     = datas[idx++];
            param.adv_name_     = datas[idx++];
            param.event_path_   = datas[idx++];
            param.event_name_   = datas[idx++];
            param.camera_pos_   = new Vector3(Utility.floatParse(datas[idx++]),
                                            Utility.floatParse(datas[idx++]),
                                            Utility.floatParse(datas[idx++]));
            param.camera_rot_   = new Vector3(Utility.floatParse(datas[idx++]),
                                            Utility.floatParse(datas[idx++]),
                                            Utility.floatParse(datas[idx++]));

            param.camera_field_ = Utility.floatParse(datas[idx++]);

            // Number of character blocks that follow. Zero or a negative count reads no character
            // fields.
            var chara_num = Utility.intParse(datas[idx++]);
            for (var i = 0; i < chara_num; i++)
            {
                var chara_param = new CharaParam
                {
                    chara_name_ = datas[idx++],
                    chara_pos_ = new Vector3(Utility.floatParse(datas[idx++]),
                                            Utility.floatParse(datas[idx++]),
                                            Utility.floatParse(datas[idx++])),
                    chara_rot_ = new Vector3(Utility.floatParse(datas[idx++]),
                                            Utility.floatParse(datas[idx++]),
                                            Utility.floatParse(datas[idx++])),

                    chara_scl_ = new Vector3(Utility.floatParse(datas[idx++]),
                                            Utility.floatParse(datas[idx++]),
                                            Utility.floatParse(datas[idx++]))
                };
                param.chara_param_.Add(chara_param);
            }

            // Each parsed record is appended in file order, so param_ indices follow the record
            // order, not the index_ values read from the text.
            param.is_load_ = false;
            param_.Add(param);
        }

        // The scene list is rebuilt from scratch with scene_count reset to 0, so the flow starts
        // again from the first scene.
        QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;
        quest_data_system.is_quest = true;

        quest_data_system.scene_count = 0;
        quest_data_system.scene_list.Clear();

        // With records present, the flow starts in Quest, and each BATTLE or BOSS record adds
        // Battle followed by Quest. Example: types NORMAL, BATTLE, BOSS give Quest, Battle, Quest,
        // Battle, Quest, then the result scene.
        if (param_.Count > 0)
        {
            quest_data_system.scene_list.Add("Quest");
            foreach (var param in param_)
            {
                // 敵と戦っている時
                if (param.type_ == (int)QuestEventData.TYPE.BATTLE)
                {
                    quest_data_system.scene_list.Add("Battle");
                    quest_data_system.scene_list.Add("Quest");
                }
                // ボス戦の時
                if (param.type_ == (int)QuestEventData.TYPE.BOSS)
                {
                    quest_data_system.scene_list.Add("Battle");
                    quest_data_system.scene_list.Add("Quest");
                }
            }
            quest_data_system.is_result = true;
        }
        else
        {
            // With no records, no Quest scene is added and the list holds at most the result scene
            // chosen below.
            quest_data_system.is_result = false;
        }


        /*<! バトルなどの設定 */
        BattleDataSystem battle_data_system = game_system_.data_system.battle_data_system;
        // Appends the scene that follows the quest, chosen by battle type; any other battle type
        // adds nothing, so the list ends on the last Quest.
        switch (battle_data_system.battle_type)
        {
            case BattleDataSystem.BATTLE_TYPE.NORMAL:
                quest_data_system.scene_list.Add("QuestResult");
                break;

            case BattleDataSystem.BATTLE_TYPE.SPEED_RUN:
                quest_data_system.scene_list.Add("SpeedrunResult");
                break;

            case BattleDataSystem.BATTLE_TYPE.ARENA:
                quest_data_system.scene_list.Add("Menu_Arena");
                break;
        }
    }

    /// <summary>
    /// Returns at once; parsing finishes frames later, and is_load signals when param_ is ready.
    /// </summary>
    public void load(string in_file_path, string in_file_name)
    {
        StartCoroutine(loadCoroutine(in_file_path, in_file_name));
    }

    /// <summary>
    /// Prepares a battle without quest waves: it empties enemy_param_org, then runs Init on the
    /// battle data. The scene list becomes just Battle, with scene_count set to 0.
    /// </summary>
    public void SetBattleData()
    {
        BattleDataSystem battle_data_system = game_system_.data_system.battle_data_system;
        battle_data_system.enemy_param_org.Clear();
        battle_data_system.Init();

        int count = 0;
        QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;
        quest_data_system.scene_count = count;
        quest_data_system.scene_list.Clear();
        quest_data_system.scene_list.Add("Battle");
    }

    /// <summary>
    /// Returns "03" when characters 4–6 of mission_id's decimal text are one of 105, 205, 305, 405,
    /// 505, 605 or 705, and "01" for every other value. Example: a mission_id printing as
    /// "1000105001" gives "105" and so "03". Text shorter than seven characters makes Substring
    /// throw ArgumentOutOfRangeException.
    /// </summary>
    public string GetDepth()
    {
        string str_depth = "01";

        QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;

        // The same three-character key, taken from mission_id's decimal text, drives
        // GetEventCamera, GetCamera and GetCameraType.
        string world_str = quest_data_system.mission_id.ToString().Substring(4, 3);

        // The tests are separate ifs rather than else-ifs; at most one key can match, so at most
        // one assignment runs.
        if (world_str == "101") { str_depth = "01"; }
        if (world_str == "102") { str_depth = "01"; }
        if (world_str == "103") { str_depth = "01"; }
        if (world_str == "104") { str_depth = "01"; }
        if (world_str == "105") { str_depth = "03"; }

        if (world_str == "201") { str_depth = "01"; }
        if (world_str == "202") { str_depth = "01"; }
        if (world_str == "203") { str_depth = "01"; }
        if (world_str == "204") { str_depth = "01"; }
        if (world_str == "205") { str_depth = "03"; }

        if (world_str == "301") { str_depth = "01"; }
        if (world_str == "302") { str_depth = "01"; }
        if (world_str == "303") { str_depth = "01"; }
        if (world_str == "304") { str_depth = "01"; }
        if (world_str == "305") { str_depth = "03"; }

        if (world_str == "401") { str_depth = "01"; }
        if (world_str == "402") { str_depth = "01"; }
        if (world_str == "403") { str_depth = "01"; }
        if (world_str == "404") { str_depth = "01"; }
        if (world_str == "405") { str_depth = "03"; }

        if (world_str == "501") { str_depth = "01"; }
        if (world_str == "502") { str_depth = "01"; }
        if (world_str == "503") { str_depth = "01"; }
        if (world_str == "504") { str_depth = "01"; }
        if (world_str == "505") { str_depth = "03"; }

        if (world_str == "601") { str_depth = "01"; }
        if (world_str == "602") { str_depth = "01"; }
        if (world_str == "603") { str_depth = "01"; }
        if (world_str == "604") { str_depth = "01"; }
        if (world_str == "605") { str_depth = "03"; }

        if (world_str == "701") { str_depth = "01"; }
        if (world_str == "702") { str_depth = "01"; }
        if (world_str == "703") { str_depth = "01"; }
        if (world_str == "704") { str_depth = "01"; }
        if (world_str == "705") { str_depth = "03"; }

        return str_depth;
    }

    /// <summary>
    /// Picks the camera number for event scenes: a cam_rand of 0 takes the first value of the key's
    /// row, and any other value, including a negative one, takes the second. Keys 403 and 404
    /// always give "06" whatever cam_rand is. Keys not listed keep "03". Example: key 205 with
    /// cam_rand 1 gives "05".
    /// </summary>
    public string GetEventCamera(int cam_rand)
    {
        string camrera_file_num = "03";

        QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;

        string world_str = quest_data_system.mission_id.ToString().Substring(4, 3);

        if (world_str == "101"){ if (cam_rand == 0) { camrera_file_num = "05"; } else {camrera_file_num = "06";}}
        if (world_str == "102"){ if (cam_rand == 0) { camrera_file_num = "05"; } else {camrera_file_num = "06";}}
        if (world_str == "103"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "104"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "105"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}

        if (world_str == "201"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "202"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "203"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "204"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "205"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "05";}}
        if (world_str == "301"){ if (cam_rand == 0) { camrera_file_num = "05"; } else {camrera_file_num = "06";}}
        if (world_str == "302"){ if (cam_rand == 0) { camrera_file_num = "05"; } else {camrera_file_num = "06";}}
        if (world_str == "303"){ if (cam_rand == 0) { camrera_file_num = "05"; } else {camrera_file_num = "06";}}
        if (world_str == "304"){ if (cam_rand == 0) { camrera_file_num = "05"; } else {camrera_file_num = "06";}}
        if (world_str == "305"){ if (cam_rand == 0) { camrera_file_num = "05"; } else {camrera_file_num = "06";}}
        if (world_str == "401"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "402"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "403"){                       camrera_file_num = "06";}
        if (world_str == "404"){                       camrera_file_num = "06";}
        if (world_str == "405"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}

        if (world_str == "501"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "502"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "503"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "504"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "505"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "601"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "602"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "603"){ if (cam_rand == 0) { camrera_file_num = "05"; } else {camrera_file_num = "06";}}
        if (world_str == "604"){ if (cam_rand == 0) { camrera_file_num = "05"; } else {camrera_file_num = "06";}}
        if (world_str == "605"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "05";}}
        if (world_str == "701"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "702"){ if (cam_rand == 0) { camrera_file_num = "03"; } else {camrera_file_num = "06";}}
        if (world_str == "703"){ if (cam_rand == 0) { camrera_file_num = "05"; } else {camrera_file_num = "03";}}
        if (world_str == "704"){ if (cam_rand == 0) { camrera_file_num = "05"; } else {camrera_file_num = "03";}}
        if (world_str == "705"){ if (cam_rand == 0) { camrera_file_num = "05"; } else {camrera_file_num = "06";}}

        return camrera_file_num;
    }

    /// <summary>
    /// Three-way camera number table: cam_rand 0 selects the first value, 1 the second, and
    /// anything else the third. Keys not listed return "03". Example: key 203 with cam_rand 2 gives
    /// "04"; key 703 with cam_rand 1 gives "03". GetMapName uses this table outside events.
    /// </summary>
    public string GetCamera(int cam_rand)
    {
        string camrera_file_num = "03";

        QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;

        string world_str = quest_data_system.mission_id.ToString().Substring(4, 3);

        if (world_str == "101"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "102"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "103"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "104"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "105"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}

        if (world_str == "201") { if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "202") { if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "203") { if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}
        if (world_str == "204") { if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}
        if (world_str == "205") { if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "05";} else {camrera_file_num = "01";}}

        if (world_str == "301"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "302"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "303"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}
        if (world_str == "304"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}
        if (world_str == "305"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}

        if (world_str == "401"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "402"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "403"){ if (cam_rand == 0) { camrera_file_num = "04"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "404"){ if (cam_rand == 0) { camrera_file_num = "04"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "405"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}

        if (world_str == "501"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "502"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "503"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "504"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "505"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}
        if (world_str == "601"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "602"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "603"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "604"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "605"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "05";} else {camrera_file_num = "04";}}
        if (world_str == "701"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "702"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "703"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "03";} else {camrera_file_num = "02";}}
        if (world_str == "704"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "03";} else {camrera_file_num = "02";}}
        if (world_str == "705"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}

        return camrera_file_num;
    }

    /// <summary>
    /// Has the same rows as GetCamera entry for entry, so it returns the same string for every key
    /// and cam_rand.
    /// </summary>
    public string GetCameraType(int cam_rand)
    {
        string camrera_file_num = "03";

        QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;

        string world_str = quest_data_system.mission_id.ToString().Substring(4, 3);

        if (world_str == "101"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "102"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "103"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "104"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "105"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}

        if (world_str == "201"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "202"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "203"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}
        if (world_str == "204"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}
        if (world_str == "205"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "05";} else {camrera_file_num = "01";}}

        if (world_str == "301"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "302"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "303"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}
        if (world_str == "304"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}
        if (world_str == "305"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}

        if (world_str == "401"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "402"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "403"){ if (cam_rand == 0) { camrera_file_num = "04"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "404"){ if (cam_rand == 0) { camrera_file_num = "04"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "405"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}

        if (world_str == "501"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "502"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "503"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "504"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "505"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}
        if (world_str == "601"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "602"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "01";}}
        if (world_str == "603"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "604"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "605"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "05";} else {camrera_file_num = "04";}}
        if (world_str == "701"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "702"){ if (cam_rand == 0) { camrera_file_num = "03"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "02";}}
        if (world_str == "703"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "03";} else {camrera_file_num = "02";}}
        if (world_str == "704"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "03";} else {camrera_file_num = "02";}}
        if (world_str == "705"){ if (cam_rand == 0) { camrera_file_num = "05"; } else if(cam_rand == 1) {camrera_file_num = "06";} else {camrera_file_num = "04";}}

        return camrera_file_num;
    }

    /// <summary>
    /// Builds the directory for a party event from four parts: the personality of the chosen
    /// member, the party size, the event camera number and the depth. Example: personality 2, three
    /// members, camera "05", depth "01" give
    /// "data/quest/event/personality02/party03/camera05/depth01/". member_rand must be a valid
    /// index into the selected party's member_id list.
    /// </summary>
    public string GetEventPath(int cam_rand, int member_rand)
    {
        UserParam user_param = game_system_.data_system.user_param;
        int member_num = user_param.party_data[user_param.select_party_id].member_id.Count;
        int member_id = user_param.party_data[user_param.select_party_id].member_id[member_rand];
        DictionaryCharacter dictionary_character = game_system_.data_system.dictionary_data_system.GetCharacterDictionary(member_id);
        // The personality enum value is formatted with at least two digits, so 2 becomes "02".
        string personality_path = ((int)dictionary_character.personality).ToString("D02");

        string camrera_file_num = GetEventCamera(cam_rand);
        string str_depth = GetDepth();
        string event_path = "data/quest/event/personality" + personality_path +"/party" + member_num.ToString("D02") + "/camera" + camrera_file_num + "/depth" + str_depth + "/";

        return event_path;
    }

    /// <summary>
    /// Builds an event file name in the same camera, depth and personality space as GetEventPath,
    /// plus a random numbered variant. A matching path and name need the same cam_rand and
    /// member_rand in both calls.
    /// </summary>
    public string GetEventName(int cam_rand, int member_rand)
    {
        UserParam user_param = game_system_.data_system.user_param;
        int member_num = user_param.party_data[user_param.select_party_id].member_id.Count;
        int member_id = user_param.party_data[user_param.select_party_id].member_id[member_rand];
        DictionaryCharacter dictionary_character = game_system_.data_system.dictionary_data_system.GetCharacterDictionary(member_id);

        string personality_path = ((int)dictionary_character.personality).ToString("D02");
        string camrera_file_num = GetEventCamera(cam_rand);
        string str_depth = GetDepth();

        // Sets the exclusive upper bound of the variant draw. With three members and depth "01"
        // the variant is 1–4; with any other party size and depth "01" it is 1–7; with depth "03"
        // Range(1, 2) always gives 1.
        int num_count = 2;
        if(member_num == 3)
        {
            if(str_depth == "01")
            {
                num_count = 5;
            }
            else
            {
                num_count = 2;
            }

        }
        else
        {
            if(str_depth == "01")
            {
                num_count = 8;
            }
            else
            {
                num_count = 2;
            }
        }

        // Drawn again on every call, so two calls with the same arguments can return different
        // names.
        string event_path_num = UnityEngine.Random.Range(1,num_count).ToString("D02");

        // Example: three members, camera "05", depth "01", personality "02", variant 3 give
        // "quest_event_03_05_01_02_03".
        var event_path = "quest_event_" + member_num.ToString("D02") + "_" + camrera_file_num + "_" + str_depth + "_" + personality_path + "_" + event_path_num;

        return event_path;
    }

    /// <summary>
    /// Builds a map name of the form "sh_" + world + "_" + rank + "_" + camera. Example: mission_id
    /// text "1000105001" gives world "01" (characters 3–4) and rank "05" (characters 5–6). Rank
    /// "05" maps to "03", and GetCamera for key 105 with cam_rand 0 gives "03", so the result is
    /// "sh_01_03_03". in_event switches to the two-way event camera table.
    /// </summary>
    public string GetMapName(int cam_rand, bool in_event = false)
    {
        string map_name = string.Empty;

        QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;

        // Uses different character offsets than GetDepth and the camera helpers, which read
        // characters 4–6. The D02 format pads only numbers shorter than two digits, so mission_id
        // still needs seven characters for both Substring calls.
        string world_str = quest_data_system.mission_id.ToString("D02").Substring(3, 2);
        string rank_str  = quest_data_system.mission_id.ToString("D02").Substring(5, 2);
        string caram_map_str = string.Empty;

        //  イベント中か
        if(in_event)
        {
            caram_map_str = GetEventCamera(cam_rand);
        }
        else
        {
            caram_map_str = GetCamera(cam_rand);
        }

        // Pairs rank digits into three groups: 01–02 give "01", 03–04 give "02", and 05 or
        // anything else gives "03".
        if (rank_str  == "01") { rank_str  = "01"; }
        else if (rank_str  == "02") { rank_str  = "01"; }
        else if (rank_str  == "03") { rank_str  = "02"; }
        else if (rank_str  == "04") { rank_str  = "02"; }
        else if (rank_str  == "05") { rank_str  = "03"; }
        else                        { rank_str  = "03"; }

        map_name = "sh_" + world_str + "_" + rank_str + "_" + caram_map_str;

        return map_name;
    }

    /// <summary>
    /// Turns one server floor into quest state. It copies the floor settings into the data systems,
    /// rebuilds param_ with event assignments for the waves, and builds the enemy parties. It then
    /// rebuilds the scene list, adding optional Adventure scenes around the waves and the boss.
    /// </summary>
    public void SetWaveData(WebClient.Struct.FloorData in_floor_data)
    {
        var quest_data_system = game_system_.data_system.quest_data_system;

        game_system_.data_system.battle_data_system.battle_floor_id = in_floor_data.bg_id;
        game_system_.data_system.data_param.seed = in_floor_data.seed;
        game_system_.data_system.data_param.chain_bonus_package_id_normal = in_floor_data.chainbonus_id;
        game_system_.data_system.data_param.chain_bonus_package_id_boss = in_floor_data.boss_chainbonus_id;
        game_system_.data_system.data_param.battle_limited_turn = in_floor_data.limit_turn;

        //  フロアのBGMID
        game_system_.data_system.data_param.quest_bgm_id = 0;
        game_system_.data_system.data_param.battle_bgm_id = 0;
        game_system_.data_system.data_param.battle_boss_bgm_id = 0;


        if (in_floor_data.floor_bgm != 0)
        {
            game_system_.data_system.data_param.quest_bgm_id = in_floor_data.floor_bgm;
        }
        else if (in_floor_data.battle_bgm != 0)
        {
            game_system_.data_system.data_param.quest_bgm_id = in_floor_data.battle_bgm;
        }
        else if (in_floor_data.boss_bgm != 0)
        {
            game_system_.data_system.data_param.quest_bgm_id = in_floor_data.boss_bgm;
        }

        // Cleared even when the floor has no waves, which leaves param_ empty in that case.
        param_.Clear();

        // With N waves, param_ ends up with N + 2 entries: a NORMAL entry at index 0, one entry
        // per wave, and a closing NORMAL entry. Example: three waves give indices 0–4.
        if (in_floor_data.wavedata_list.Count > 0)
        {
            // ゲームデータを初期化
            game_system_.data_system.QuestDataInit();

            int count = 0;
            var param = new Param();
            param.index_    = count++;
            param.type_     = (int)QuestEventData.TYPE.NORMAL;
            param.member_   = new int[4] { 0, 1, 2, 3 };
            param.map_name_ = string.Empty;
            param.adv_name_ = string.Empty;
            param.event_path_ = string.Empty;
            param.event_name_ = string.Empty;
            param.camera_pos_ = new Vector3(0.0f, 0.0f, 0.0f);
            param.camera_rot_ = new Vector3(0.0f, 0.0f, 0.0f);
            param.camera_field_ = 0.0f;
            param.is_load_ = false;
            param_.Add(param);

            // One Event is shared by all event waves. The category search starts at a random index
            // and then walks forward, so consecutive event waves tend to use different categories.
            QuestEventData.Event event_data = quest_data_system.GetEventData();
            int category_start = 0;
            if (event_data != null)
            {
                category_start = UnityEngine.Random.Range(0, event_data.category_id.Length); 
            }

            // Counts all waves. quest_battle_wave_max below is only incremented here, never reset.
            quest_data_system.quest_wave_max = in_floor_data.wavedata_list.Count;
            foreach (WebClient.Struct.WaveData wavedata in in_floor_data.wavedata_list)
            {
                param = new Param();
                param.index_     = count++;
                param.type_      = wavedata.event_type;
                param.member_    = new int[4] { 0, 1, 2, 3 };
                param.map_name_  = string.Empty;
                param.adv_name_  = string.Empty;
                param.event_path_= string.Empty;
                param.event_name_= string.Empty;
                param.camera_pos_= new Vector3(0.0f, 0.0f, 0.0f);
                param.camera_rot_= new Vector3(0.0f, 0.0f, 0.0f);
                param.camera_field_ = 0.0f;
                param.is_load_ = false;
                

                // A local copy of the type, so the INTRODUCE-to-THANKS substitution changes which
                // branch runs but not the stored type_.
                int type = param.type_;
                var user_param = game_system_.data_system.user_param;
                int member_num = user_param.party_data[user_param.select_party_id].member_id.Count;
                // Introductions need at least three party members; smaller parties get a thanks
                // event instead.
                if (type == (int)QuestEventData.TYPE.INTRODUCE && member_num < 3)
                {
                    type = (int)QuestEventData.TYPE.THANKS;
                }
                switch (type)
                {
                    // depth 3 below is passed to GetCategoryParam as its type argument.
                    case (int)QuestEventData.TYPE.INTRODUCE: //!< 紹介        (パーティ3人以上の場合のみで、パーティ２人以下の場合はお礼)
                        if (event_data != null)
                        {
                            // A random speaker goes first and the next three slots follow around
                            // the party. Example: three members with a first pick of 2 give [2, 0,
                            // 1, 2]. An empty party makes Range(0, 0) return 0 and the modulo
                            // throw DivideByZeroException.
                            param.member_[0] = UnityEngine.Random.Range(0, member_num);
                            param.member_[1] = (param.member_[0] + 1) % member_num;
                            param.member_[2] = (param.member_[0] + 2) % member_num;
                            param.member_[3] = (param.member_[0] + 3) % member_num;
                            param.event_data_ = event_data;

                            var set_member_id = user_param.party_data[user_param.select_party_id].member_id[param.member_[0]];
                            var category_end = category_start;
                            var depth = 3;
                            // category_end receives the index of the category actually used, which
                            // may lie past category_start when earlier categories are 0 or have no
                            // data.
                            var category_param = GetCategoryParam(event_data, category_start, member_num, set_member_id, depth, out category_end);
                            if (category_param != null)
                            {
                                // Stores the used index, copies that category's id and map, then
                                // moves one step forward with wrap-around. Example: four
                                // categories with a match at 3 make the next event wave start
                                // searching at 0.
                                category_start = category_end;
                                param.category_id_ = event_data.category_id[category_start];
                                param.map_name_    = event_data.map_name[category_start];
                                param.cam_rand_    = category_start;
                                param.party_num_   = member_num;
                                param.event_path_  = category_param.path;
                                param.event_name_  = category_param.name;
                                category_start++;
                                category_start %= event_data.category_id.Length;
                            }
                            else
                            {
                                Debug.Log("Not Event Data Category Param Error!!");
                                // Retries the same wave as a thanks event: a new speaker is drawn
                                // and the search runs again with type 1 from the unchanged
                                // category_start. If that also finds nothing, the entry keeps
                                // empty event strings but still has event_data_ set.
                                goto case (int)QuestEventData.TYPE.THANKS;
                            }
                        }
                        else
                        {
                            Debug.Log("Not Event Data Error!!");
                        }
                        break;

                    // Same steps as INTRODUCE with type 2, but if no category matches, the wave
                    // keeps empty event strings and nothing is logged.
                    case (int)QuestEventData.TYPE.DIVERGENCE: //!< 雑談        (カットインのみ)
                        if (event_data != null)
                        {
                            param.member_[0] = UnityEngine.Random.Range(0, member_num);
                            param.member_[1] = (param.member_[0] + 1) % member_num;
                            param.member_[2] = (param.member_[0] + 2) % member_num;
                            param.member_[3] = (param.member_[0] + 3) % member_num;
                            param.event_data_ = event_data;

                            var set_member_id = user_param.party_data[user_param.select_party_id].member_id[param.member_[0]];
                            var category_end = category_start;
                            var depth = 2;
                            var category_param = GetCategoryParam(event_data, category_start, member_num, set_member_id, depth, out category_end);
                            if (category_param != null)
                            {
                                category_start = category_end;
                                param.category_id_ = event_data.category_id[category_start];
                                param.map_name_    = event_data.map_name[category_start];
                                param.cam_rand_    = category_start;
                                param.party_num_   = member_num;
                                param.event_path_  = category_param.path;
                                param.event_name_  = category_param.name;
                                category_start++;
                                category_start %= event_data.category_id.Length;
                            }
                        }
                        else
                        {
                            Debug.Log("Not Event Data Error!!");
                        }
                        break;

                    // Type 1 is used both for real thanks waves and as the fallback of INTRODUCE.
                    case (int)QuestEventData.TYPE.THANKS: //!< お礼  (両方)
                        if (event_data != null)
                        {
                            param.member_[0] = UnityEngine.Random.Range(0, member_num);
                            param.member_[1] = (param.member_[0] + 1) % member_num;
                            param.member_[2] = (param.member_[0] + 2) % member_num;
                            param.member_[3] = (param.member_[0] + 3) % member_num;
                            param.event_data_ = event_data;

                            var set_member_id = user_param.party_data[user_param.select_party_id].member_id[param.member_[0]];
                            var category_end  = category_start;
                            var depth    = 1;
                            var category_param = GetCategoryParam(event_data, category_start, member_num, set_member_id, depth, out category_end);
                            if (category_param != null)
                            {
                                category_start     = category_end;
                                param.category_id_ = event_data.category_id[category_start];
                                param.map_name_    = event_data.map_name[category_start];
                                param.cam_rand_    = category_start;
                                param.party_num_   = member_num;
                                param.event_path_  = category_param.path;
                                param.event_name_  = category_param.name;
                                category_start++;
                                category_start %= event_data.category_id.Length;
                            }
                        }
                        else
                        {
                            Debug.Log("Not Event Data Error!!");
                        }
                        break;

                    // These wave types only add to the battle wave count and keep default event
                    // fields. Types not listed, such as NORMAL, are added unchanged.
                    case (int)QuestEventData.TYPE.BATTLE:
                    case (int)QuestEventData.TYPE.BOSS:
                    case (int)QuestEventData.TYPE.GET_ITEM:
                    case (int)QuestEventData.TYPE.FORDUN:
                        quest_data_system.quest_battle_wave_max++;
                        break;
                }
                param_.Add(param);
            }

            // Closing entry after the last wave, built like the opening one.
            param = new Param();
            param.index_     = count++;
            param.type_      = (int)QuestEventData.TYPE.NORMAL;
            param.member_    = new int[4] { 0, 1, 2, 3 };
            param.map_name_  = string.Empty;
            param.adv_name_  = string.Empty;
            param.event_path_= string.Empty;
            param.event_name_= string.Empty;
            param.camera_pos_= new Vector3(0.0f, 0.0f, 0.0f);
            param.camera_rot_= new Vector3(0.0f, 0.0f, 0.0f);
            param.camera_field_ = 0.0f;
            param.is_load_ = false;
            param_.Add(param);
        }

        // Logs every entry; it runs even when param_ is empty.
        for (int idx = 0; idx < param_.Count; idx++)
        {
            var param = param_[idx];
            string log = string.Empty;
            log += " wave_id:" + idx + "\n";
            log += " type_:" + param.type_ + "\n";
            log += " cam_rand_:" + param.cam_rand_ + "\n";
            log += " map_name_:" + param.map_name_ + "\n";
            log += " adv_name_:" + param.adv_name_ + "\n";
            log += " event_name_:" + param.event_name_ + "\n";
            Debug.Log(log);
        }

        /*<! バトルなどの設定 */
        BattleDataSystem battle_data_system = game_system_.data_system.battle_data_system;
        // Reset before the enemy check, so it runs for floors with and without enemies.
        battle_data_system.ResetResultParam();

        // Builds one EnemyParty per enemy set, in server order.
        if (in_floor_data.enemy_list.Count > 0)
        {
            battle_data_system.enemy_param_org.Clear ();

            for (int idx = 0; idx < in_floor_data.enemy_list.Count; idx++)
            {

                WebClient.Struct.EnemySetListData set_list_data = in_floor_data.enemy_list [idx];

                EnemyParty party_param = new EnemyParty ();
                // Position of the current enemy inside its set. boss_id stores these 0-based
                // positions, so a set whose third enemy has is_boss 1 gets boss_id [2].
                int boss_count_param = 0;

                foreach (WebClient.Struct.EnemyIdData enemyId_data in set_list_data.set_list) {
                    if (enemyId_data.is_boss == 1) {
                        party_param.boss_id.Add (boss_count_param);
                    }

                    boss_count_param++;

                    party_param.enemy_id_list.Add (enemyId_data.enemy_id);
                    // Level and attribute come from the local dictionary by enemy id, not from the
                    // server record.
                    party_param.enemy_level_list.Add (game_system_.data_system.dictionary_data_system.GetEnemyLevel (enemyId_data.enemy_id));
                    party_param.enemy_attribute_list.Add (game_system_.data_system.dictionary_data_system.GetEnemyAttribute (enemyId_data.enemy_id));
                    party_param.drop_stone_list.Add (enemyId_data.drop_material);

                    // An enemy with no drops gets one DropItem holding item 0, rarity 0 and count
                    // 0. An enemy with several drops gets one DropItem per drop, so drop_item_list
                    // matches the enemy count only when each enemy has at most one drop.
                    if (enemyId_data.drop_item_list.Count == 0) {
                        var drop_item_org = new BattleParam.DropItem ();
                        int zero = 0;
                        drop_item_org.item_id.Add (zero);
                        drop_item_org.reality.Add (zero);
                        drop_item_org.item_count.Add (zero);
                        party_param.drop_item_list.Add (drop_item_org);

                    } else {
                        foreach (WebClient.Struct.GetItemData dropItem_data in enemyId_data.drop_item_list) {
                            var drop_item = new BattleParam.DropItem ();
                            drop_item.item_id.Add (dropItem_data.drop_id);
                            drop_item.reality.Add (dropItem_data.rarity);
                            drop_item.item_count.Add (dropItem_data.drop_cnt);
                            party_param.drop_item_list.Add (drop_item);
                        }
                    } 
                }

                battle_data_system.enemy_param_org.Add (party_param);
            }


            //  エネミースキルのロード、リソースパスの設定
            battle_data_system.EnemySkillEffectLoad();

            battle_data_system.battle_result.result = BattleDataSystem.BATTLE_RESULT.kNONE;
        }
        else
        {
            // A floor without enemies counts as cleared, and enemy_param_org is not cleared in
            // this branch.
            battle_data_system.battle_result.result = BattleDataSystem.BATTLE_RESULT.kCLEAR;
        }

        quest_data_system.is_quest = true;
        quest_data_system.scene_count = 0;
        quest_data_system.scene_list.Clear();

        // The start story id is printed with at least four digits: the first two digits name the
        // chapter and the next two the file. Example: 1203 gives "story_main_12_03.event". The D2
        // specifier has no effect on string arguments, so the two-character substrings supply the
        // padding. An id above 9999 keeps five or more digits, and Substring(2, 2) then takes
        // middle digits.
        if (in_floor_data.start_adv != 0)
        {
            AdventureDataSystem adventure_data_system = game_system_.data_system.adventure_data_system;
            int adv_id = in_floor_data.start_adv;
            string storyid_1 = adv_id.ToString("0000").Substring(0, 2);
            string storyid_2 = in_floor_data.start_adv.ToString("0000").Substring(2, 2);
            adventure_data_system.adventure_path = "data/story/main/";
            adventure_data_system.adventure_file = string.Format("story_main_{0:D2}_{1:D2}.event", storyid_1, storyid_2);
            adventure_data_system.voice_id = in_floor_data.start_adv;
            quest_data_system.scene_list.Add("Adventure");
        }

        // Example: start_adv set, waves NORMAL, BOSS, NORMAL with before_boss_adv and
        // after_boss_adv set, and a NORMAL battle type give Adventure, Quest, Adventure, Battle,
        // Adventure, Quest, QuestResult. GET_ITEM and FORDUN waves add no scenes, although they
        // count as battle waves above.
        if (in_floor_data.wavedata_list.Count > 0)
        {
            quest_data_system.scene_list.Add("Quest");
            foreach (WebClient.Struct.WaveData wavedata in in_floor_data.wavedata_list)
            {
                // 敵と戦っている時
                if (wavedata.event_type == (int)QuestEventData.TYPE.BATTLE)
                {
                    quest_data_system.scene_list.Add("Battle");
                    quest_data_system.scene_list.Add("Quest");
                }
                // ボス戦の時
                if (wavedata.event_type == (int)QuestEventData.TYPE.BOSS)
                {
                    if (in_floor_data.before_boss_adv != 0)
                    {
                        quest_data_system.scene_list.Add("Adventure");
                    }

                    quest_data_system.scene_list.Add("Battle");

                    if (in_floor_data.after_boss_adv != 0)
                    {
                        quest_data_system.scene_list.Add("Adventure");
                    }

                    quest_data_system.scene_list.Add("Quest");
                }
            }

            // end_adv is only added when there are waves, so a wave-less floor skips it and
            // is_result becomes false.
            if (in_floor_data.end_adv != 0)
            {
                quest_data_system.scene_list.Add("Adventure");
            }
            quest_data_system.is_result = true;
        }
        else
        {
            quest_data_system.is_result = false;
        }

        // The same result-scene choice as in SetParam; battle types not listed append nothing.
        switch (battle_data_system.battle_type)
        {
            case BattleDataSystem.BATTLE_TYPE.NORMAL:
                quest_data_system.scene_list.Add("QuestResult");
                break;

            case BattleDataSystem.BATTLE_TYPE.SPEED_RUN:
                quest_data_system.scene_list.Add("SpeedrunResult");
                break;

            case BattleDataSystem.BATTLE_TYPE.ARENA:
                quest_data_system.scene_list.Add("Menu_Arena");
                break;
        }
    }

    /// <summary>
    /// Searches the event's categories cyclically from in_category_start, at most once round. It
    /// skips id 0 and returns the first non-null result of GetCategoryData for the given type, the
    /// event depth, the party size and the character's personality and id. out_category_end gives
    /// the index that matched. Example: ids [5, 0, 7, 0] with start 2 try 7 first; if that fails,
    /// index 3 is skipped, 5 is tried, and a match there sets out_category_end to 0.
    /// </summary>
    public QuestEventData.CategoryParam GetCategoryParam(QuestEventData.Event in_event_data, int in_category_start, int in_party_num, int in_character_id, int in_type, out int out_category_end)
    {
        var quest_data_system = game_system_.data_system.quest_data_system;

        // The loop count equals the category count, so each index is visited once; an empty array
        // skips the loop and returns null.
        for (int idx = 0; idx < in_event_data.category_id.Length; idx++)
        {
            int pattern_id = in_category_start % in_event_data.category_id.Length;
            int category_id = in_event_data.category_id[pattern_id];
            // Set before stepping forward, so on return it holds the index just tried, or the
            // caller's raw start value on the first pass.
            out_category_end = in_category_start;
            ++in_category_start;
            in_category_start %= in_event_data.category_id.Length;
            if (category_id == 0) continue; //!< 0は何もしない

            // Looked up on every pass although the character does not change inside the loop.
            DictionaryCharacter dictionary_character = game_system_.data_system.dictionary_data_system.GetCharacterDictionary(in_character_id);
            var category_param = quest_data_system.GetCategoryData(category_id, in_type, in_event_data.depth, in_party_num
                                                                 , (int)dictionary_character.personality, in_character_id);
            if (category_param != null)
            {
                return category_param;
            }
        }

        // After a full unsuccessful cycle the start index has wrapped back to its first value, so
        // callers get back the index they started from.
        out_category_end = in_category_start;
        return null;
    }
}
