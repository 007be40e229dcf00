/*
 * Wraps four achievement web requests: list, detail, reward claim and new-flag reset. Each Request
 * calls Initialize and then passes session_id with its arguments to API_.Request. The list and
 * detail success handlers find the "MenuChallengeMain" scene object and write into its
 * ChallengeMain component, then hand the response to base.Success. The reward and new-flag classes
 * only send their request and keep the base success handling.
 */
using WebClient.Struct;
using UnityEngine;

namespace ChallengeAPI
{
    /* 一覧取得 */
    public class ChallengeGetListAPI : MenuAPIBase<
        WebClient.API.achievement.getListResponse,
        WebClient.API.achievement.getListAPI>
    {
        public ChallengeGetListAPI() { }
        public void Request()
        {
            Initialize();
            // The list request sends a fixed 0 after the session id; no achievement id is
            // involved.
            API_.Request(session_id, 0);
        }

        protected override void Success(WebClient.API.achievement.getListResponse response)
        {
            // GameObject.Find returns null when no active object has this name, so the menu must
            // be open in the scene before the response arrives.
            GameObject obj = GameObject.Find("MenuChallengeMain");
            var menu = obj.GetComponent<ChallengeMain>() as ChallengeMain;

            // Clearing first makes each list response replace the previous entries instead of
            // appending to them; the new entries then keep the server's order.
            menu.display_data_.Clear();

            foreach (var val in response.achievement_data)
            {

                // sort_type_ comes from the status, and the other fields are copied one-to-one
                // from the server entry.
                ChallengeDisplayData data = new ChallengeDisplayData
                {
                    id_               = val.achievement_id,
                    category_type_    = val.type,
                    status_           = val.status,
                    item_id_          = val.reward_id,
                    item_count_       = val.reward_cnt,
                    title_            = val.title,
                    remain_time_      = val.remain_time,
                    is_new_           = val.is_new,
                    // 画面描画用
                    sort_type_        = SetSortType(val.status),
                    current_point_    = val.current_point,
                    need_point_       = val.need_point,
                };

                menu.display_data_.Add(data);
            }
            
            // Time.unscaledTime ignores Time.timeScale, so this receipt time stays true to real
            // time even while the game is paused or slowed.
            menu.response_recieved_time_ = Time.unscaledTime;
            base.Success(response);
        }

        // 内部メソッド
        private int SetSortType(int status)
        {
            // Statuses 0, 1 and 2 map to 1, statuses 3 and 4 map to 0, and any other value, such
            // as 5 or -1, maps to 2.
            if (status == 0 ||
                status == 1 ||
                status == 2)
            {
                return 1;
            }
            if (status == 3 ||
                status == 4)
            {
                return 0;
            }
            return 2;
        }
    }
    /* 詳細取得 */
    public class ChallengeGetInfoAPI : MenuAPIBase<
        WebClient.API.achievement.getInfoResponse,
        WebClient.API.achievement.getInfoAPI>
    {
        public ChallengeGetInfoAPI() { }
        public void Request(int achievement_id)
        {
            Initialize();
            API_.Request(session_id, achievement_id, 0);
        }

        protected override void Success(WebClient.API.achievement.getInfoResponse response)
        {
            GameObject obj = GameObject.Find("MenuChallengeMain");
            var menu = obj.GetComponent<ChallengeMain>() as ChallengeMain;

            ChallengeDetailData data = new ChallengeDetailData
            {
                id_             = response.progress.achievement_id,
                need_point_     = response.progress.need_point,
                current_point_  = response.progress.current_point,
                detail_status_  = response.progress.status,
                reward_id_      = response.progress.reward_id,
                reward_cnt_     = response.progress.reward_cnt,
                text_           = response.progress.text,
                title_          = response.progress.title,
            };

            // A new ChallengeDetailData object replaces the previous one on every detail response,
            // so only the last requested achievement is kept.
            menu.detail_data_ = data;

            base.Success(response);
        }
    }

    /* 報酬ゲット */
    public class ChallengeGetRewardAPI : MenuAPIBase<
        WebClient.API.achievement.getRewardResponse,
        WebClient.API.achievement.getRewardAPI>
    {
        public ChallengeGetRewardAPI() { }
        public void Request(int achievement_id)
        {
            Initialize();
            // No Success override exists here, so the response is handled by MenuAPIBase alone.
            API_.Request(session_id, achievement_id);
        }
    }

    /* NEWフラグクリア */
    public class ChallengeResetNewFlagAPI : MenuAPIBase<
        WebClient.API.achievement.resetNewFlagResponse,
        WebClient.API.achievement.resetNewFlagAPI>
    {
        public ChallengeResetNewFlagAPI() { }
        public void Request(int achievement_type)
        {
            Initialize();
            // This sends an achievement type rather than an id, so the reset covers a category
            // instead of a single entry.
            API_.Request(session_id, achievement_type);
        }
    }
}
