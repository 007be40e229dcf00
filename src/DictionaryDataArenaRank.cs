/*
 * Holds arena rank rows in param_.list_. They are built from the arena_title list of a server
 * DicArena, from inspector objects in Awake, or from clones in SetParam.
 */
using UnityEngine;

using DIALOG_LOG_TYPE_ID = DictionaryCommon.DIALOG_LOG_TYPE_ID;

[System.Serializable]
public class DictionaryDataArenaRank : DictionaryDataBase<DictionaryDataArenaRankObj, DictionaryParamArenaRank, DictionaryArenaRank> {
    public DictionaryDataArenaRank() {}

    public void Awake() {
        param_.list_.Clear();
        foreach (DictionaryDataArenaRankObj i in list_) {
            param_.list_.Add(i.param_);
        }
    }
    public void Start() {
        Init();
    }
    public void SetDictionaryData(WebClient.Struct.DicArena dic_rank) {
        param_.list_.Clear();
        // Makes one row per title in server order, with acquisition_battle_medal, title_rank and
        // battle_score stored as medal, rank and score.
        foreach (WebClient.Struct.DicArenaTitle _arena_title in dic_rank.arena_title) {
            DictionaryArenaRank set_data = new DictionaryArenaRank();
            set_data.medal = _arena_title.acquisition_battle_medal;
            set_data.rank = _arena_title.title_rank;
            set_data.score = _arena_title.battle_score;
            param_.list_.Add(set_data);
        }
    }
    /// <summary>
    /// Clears the list and refills it with Clone results, so an empty in_param leaves the list
    /// empty.
    /// </summary>
    public override void SetParam(DictionaryParamArenaRank in_param) {
        param_.list_.Clear();
        foreach (DictionaryArenaRank _data in in_param.list_) {
            DictionaryArenaRank set_data = _data.Clone() as DictionaryArenaRank;
            param_.list_.Add(set_data);
        }
    }
}
