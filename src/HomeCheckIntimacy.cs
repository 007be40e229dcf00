/*
 * Asks the server through checkIntimacyAPI for intimacy results and shows one rank-up popup per
 * result in turn, then moves to the next state. In the newbie tutorial the request is skipped.
 * end_close, set by the popup's close callback, lets the loop advance from one result to the next.
 */
using UnityEngine;
using WebClient.Struct;
using System.Collections;
using System.Collections.Generic;

using WebClient;

public class HomeCheckIntimacy : MenuPrefabBase {
    [SerializeField]
    Transform popup_prefab_ = null;

    PresentRankUpPopup popup_ = null;

    bool end_close = false;

    void Start () {
        if (GameSystem.instance.tutorial_system.is_newbie_tutorial) {
            NextState();
        } else {
            StartCoroutine(WaitAPI());
        }
    }

    /// <summary>
    /// Polls the request each frame and hands its result to CheckData once is_end is set.
    /// </summary>
    IEnumerator WaitAPI () {
        checkIntimacyAPI api = new checkIntimacyAPI ();
        api.Request ();
        while (true) {
            if (api.is_end) {
                break;
            }
            yield return null;
        }
        CheckData (api.result);
    }

    void CheckData (List<IntimacyResult> result) {
        if (result.Count == 0) {
            NextState ();
            return;
        }

        StartCoroutine (OpenIntimacyWindow (result));
    }

    /// <summary>
    /// Works out a current rank for each result and opens the popup only when Check accepts it;
    /// buttons stay in Popup state until all results are done.
    /// </summary>
    IEnumerator OpenIntimacyWindow (List<IntimacyResult> result) {
        PoolSystem system = GameSystem.instance.pool_system;
        DictionaryDataSystem dictionary_system = GameSystem.instance.data_system.dictionary_data_system;
        UserParam param = GameSystem.instance.data_system.user_param;
        DictionaryDataIntimacyRank all_rank = dictionary_system.IntimacyRank;

        Transform trans = null;
        int now_rank = 0;

        GameSystem.instance.button_system.state = ButtonState.Popup;

        trans = system.Spawn ("Menu", popup_prefab_, Vector3.zero, Quaternion.identity, null);
        trans.SetParent (transform);
        trans.localPosition = Vector3.zero;
        // The popup is spawned once and starts with zero height; the same instance serves every
        // result.
        trans.localScale = new Vector3 (1, 0, 1);
        popup_ = trans.GetComponent<PresentRankUpPopup> ();

        foreach (var data in result) {
            bool is_find_nowrank = false;
            // The rank is one less than the rank_id of the first entry whose intimacy threshold is
            // above the character's feeling_point. E.g. with thresholds 100, 300 and 600 for
            // rank_id 1, 2 and 3 and 350 points, the third entry matches and now_rank is 2; at or
            // above every threshold, now_rank is the entry count.
            for (int i = 0; i < all_rank.param_.list_.Count; i++) {
                if (param.get_character_data(data.master_id).feeling_point < all_rank.param_.list_[i].intimacy) {
                    now_rank = all_rank.param_.list_[i].rank_id - 1;
                    is_find_nowrank = true;
                    break;
                }
            }

            if (is_find_nowrank == false) {
                now_rank = all_rank.param_.list_.Count;
            }

            // Check also receives now_rank minus the result's intimacy value.
            if (popup_.Check (data, now_rank - data.intimacy, now_rank,true)) {
                popup_.Open ();
                popup_.close_callback += CloseWindow;
            } else {
                continue;
            }

            // Waits for the close callback; if Check returns false no popup opens and the wait is skipped.
            while (true) {
                if (end_close) {
                    break;
                }
                yield return null;
            }
            // Reset so the next result waits for its own close.
            end_close = false;
        }

        GameSystem.instance.button_system.state = ButtonState.Normal;

        NextState ();

        yield return null;
    }

    void CloseWindow () {
        end_close = true;
    }
}
