/*
 * Owns the follow menu's views and data. The initialize state writes the following, recommended
 * and follower data through the properties, and ConstructUI then spawns the tab window, status,
 * found window and detail window from the pool. Tab pages are set up when spawned and refreshed
 * when shown. Taps on list plates or in the search tab become UserAction events for the waiting
 * state. Setters touch views only once ui_constructed_ is set, so data can be stored before the UI
 * exists.
 */
using System;
using System.Collections.Generic;
using Common.UI;
using tm.Extensions;
using UnityEngine;

namespace Follow
{
    public class FollowMain : MenuMainBase
    {
        // CONSTS
        const int kFollowing_tab_id = 0;
        /// <summary>
        /// These ids are compared against the index handed to the two page callbacks.
        /// </summary>
        const int kRecommended_tab_id = 1;
        const int kFinding_tab_id = 2;

        // RESOURCEした時用の参照
        [Header("以下, りそーすだよ.")]
        [SerializeField]
        GameObject follow_main_window_prefab_;
        [SerializeField]
        FollowSettings follow_settings_prefab_;
        [SerializeField]
        FoundWindow found_window_prefab_;
        [SerializeField]
        Transform detail_window_prefab_;
        [SerializeField] string	message_no_following_;
        [SerializeField] string	message_no_recommended_;

        // Following
        bool ui_constructed_ = false;
        List<FollowAPI.FollowCommonData> following_users_list_;
        List<FollowAPI.FollowCommonData> recommended_users_list_;
        int follower_count_ = 0;

        FollowSettings follow_setting_instance_ = null;
        TabManagerForSpawn follow_window_;
        FollowStatus follow_status_;
        FollowListControll following_control_;
        FollowListControll recommended_control_;
        FindFriendWindow search_window_;
        /// <summary>
        /// Action kinds that list plates and the search tab report through callback_for_wait_state.
        /// </summary>
        public enum UserAction
        {
            Follow,
            UnFollow,
            Detail,
            Find
        }

        /// <summary>
        /// Exposes only add and remove, so subscribers can't raise or replace the handler;
        /// FollowMain raises it itself.
        /// </summary>
        public event Action<UserAction, FollowAPI.FollowCommonData> callback_for_wait_state
        {
            add
            {
                callback_for_wait_state_ += value;
            }
            remove
            {
                callback_for_wait_state_ -= value;
            }
        }
        /// <summary>
        /// Starts with a logging handler, so raising the event works even when nothing has
        /// subscribed.
        /// </summary>
        private Action<UserAction, FollowAPI.FollowCommonData> callback_for_wait_state_
            = (UserAction act, FollowAPI.FollowCommonData str)=>{
                Debug.Log((act.ToString() + ": Friend Code = " + str).Green());
            };

        /// <summary>
        /// On menu end, despawns the tab window and then everything in the "Menu" pool.
        /// </summary>
        protected override void EndCallBack()
        {
            base.EndCallBack();
            DestructUI();
            GameSystem.instance.pool_system.DespawnAll("Menu");
        }

        /// <summary>
        /// The getter returns a copy, so callers can't reorder the stored list. The setter copies
        /// and sorts the list, then pushes the result to the status count and, if the following tab
        /// is current, to its list view.
        /// </summary>
        public List<FollowAPI.FollowCommonData> following_users
        {
            get { return new List<FollowAPI.FollowCommonData>( following_users_list_); }
            set
            {
                // Copying first leaves the caller's list unsorted; a null value throws from the
                // List constructor.
                var sorted = new List<FollowAPI.FollowCommonData>( value);
                // Sorts by level, highest first: levels 5, 12, 8 become 12, 8, 5.
                sorted.Sort( (data1, data2)=>( data2.level - data1.level));
                if ( ui_constructed_) {
                    follow_status_.num_following = sorted.Count;
                    if ( follow_window_.current_tab_id == kFollowing_tab_id) {
                        following_control_.UpdateList( sorted);
                    }
                }
                following_users_list_ = sorted;
            }
        }
        /// <summary>
        /// Same pattern for recommended users, except only the list view is refreshed, and only
        /// when its tab is current.
        /// </summary>
        public List<FollowAPI.FollowCommonData> recommended_users {
            get { return new List<FollowAPI.FollowCommonData>( recommended_users_list_); }
            set
            {
                var sorted = new List<FollowAPI.FollowCommonData>( value);
                // Sorts by last_login, ascending: values 300, 100, 200 become 100, 200, 300.
                sorted.Sort( (data1, data2)=>( data1.last_login - data2.last_login));
                if ( ui_constructed_  &&  follow_window_.current_tab_id == kRecommended_tab_id) {
                    recommended_control_.UpdateList( sorted);
                }
                recommended_users_list_ = sorted;
            }
        }

        /// <summary>
        /// Stores the count even before the UI exists; ConstructUI copies it into the status view
        /// later.
        /// </summary>
        public int follower_count
        {
            get { return follower_count_; }
            set {
                follower_count_ = value;
                if ( ui_constructed_) {
                    follow_status_.num_follower = value;
                }
            }
        }


        public FollowSettings follow_settings
        {
            get { return follow_setting_instance_; }
        }
        public FoundWindow found_window_instance { get; private set; }
        public PlayerDetailWindow detail_window_instance { get; private set; }

        /// <summary>
        /// Spawns the settings object under this transform; the initialize state polls
        /// follow_settings until this call sets it.
        /// </summary>
        public void SpawnSetting()
        {
            var spawned = pool_system.Spawn(
                "Menu", follow_settings_prefab_.transform, Vector3.zero, Quaternion.identity, transform);
            follow_setting_instance_ = spawned.GetComponent< FollowSettings>();
        }

        /// <summary>
        /// Needs SpawnSetting and the following list in place first, since it reads the window
        /// position from the settings and the stored counts. It sets ui_constructed_ last, so the
        /// setters only touch views that exist.
        /// </summary>
        public void ConstructUI()
        {
            var anchor = prefab_manager_.GetAnchor( Anchor.Centor);

            // TabManagerをアタッチした Prefab を Spawn
            var spawned_tabs = pool_system.Spawn(
                "Menu", follow_main_window_prefab_.transform, Vector3.zero, Quaternion.identity, anchor);
            spawned_tabs.localPosition = follow_settings.ui_settings.main_window_coord_;
            spawned_tabs.localScale = Vector3.one;
            follow_window_ = spawned_tabs.GetComponent< TabManagerForSpawn>();
            follow_status_ = spawned_tabs.GetComponent< FollowStatus>();
            follow_window_.Initialize( OnSpawnedPageObject, OnShownPageObject);
            follow_status_.Initialize();
            // The status view gets the counts stored earlier, because the setters skipped it
            // before construction.
            follow_status_.num_follower = follower_count_;
            follow_status_.num_following = following_users_list_.Count;

            // 発見ウィンドウを Awake
            var spawned_found_window = pool_system.Spawn( "Menu",
        		found_window_prefab_.transform, Vector3.zero, Quaternion.identity, anchor);
            spawned_found_window.transform.localPosition = Vector3.zero;
            // A zero Y and Z scale leaves the window invisible at spawn.
            spawned_found_window.transform.localScale = new Vector3( 1.0f, 0f, 0f);
            found_window_instance = spawned_found_window.GetComponent< FoundWindow>();

            // ユーザ詳細表示を Awake
            var spawned_detail_window = pool_system.Spawn( "Menu",
        		detail_window_prefab_, Vector3.zero, Quaternion.identity, anchor);
            spawned_detail_window.transform.localPosition = Vector3.zero;
            // Same for the detail window, with all three axes at zero.
            spawned_detail_window.transform.localScale = new Vector3( 0f, 0f, 0f);
            detail_window_instance = spawned_detail_window.GetComponent< PlayerDetailWindow>();

            ui_constructed_ = true;
        }

        /// <summary>
        /// Despawns only the tab window; the found and detail windows go with the later DespawnAll
        /// in EndCallBack.
        /// </summary>
        public void DestructUI()
        {
            pool_system.Despawn( "Menu", follow_window_.transform);
        }

        /// <summary>
        /// Sets up a page when its tab object is spawned. List pages get a copy of the current data
        /// and the plate callbacks, and each list starts at its top.
        /// </summary>
        private void OnSpawnedPageObject( int index, GameObject page_object)
        {
            switch( index) {
            case kFollowing_tab_id:
                following_control_ = page_object.GetComponent< FollowListControll>();
                // Following plates get the detail and unfollow actions; the third action is null.
                following_control_.Initialize(
                    following_users, message_no_following_,
                    ShowDetail, UnfollowUser, null,
                    FollowListControll.FollowListType.Following);
                following_control_.WarpTo( 0);
                break;

            case kRecommended_tab_id:
                recommended_control_ = page_object.GetComponent< FollowListControll>();
                recommended_control_.Initialize(
                    recommended_users, message_no_recommended_,
                    ShowDetail, FollowUser, null,
                    FollowListControll.FollowListType.Recommended);
                recommended_control_.WarpTo( 0);
                break;

            case kFinding_tab_id:
                search_window_ = page_object.GetComponent< FindFriendWindow>();
                break;
            }
        }

        /// <summary>
        /// Refreshes a page each time its tab is shown, since the setters refresh only the current
        /// tab. The search page is given FindUser here.
        /// </summary>
        private void OnShownPageObject( int index, GameObject page_object)
        {
            switch(index) {
            case kFollowing_tab_id:
                // Passes the stored list itself, not a copy.
                following_control_.UpdateList( following_users_list_);
                break;
            case kRecommended_tab_id:
                recommended_control_.UpdateList( recommended_users_list_);
                break;
            case kFinding_tab_id:
                search_window_.Initialize(FindUser);
                break;
            }
        }

        /// <summary>
        /// These handlers turn plate taps into UserAction events that carry the tapped user's data.
        /// </summary>
        private void FollowUser( FollowAPI.FollowCommonData target_data)
        {
            callback_for_wait_state_( UserAction.Follow, target_data);
        }
        private void UnfollowUser( FollowAPI.FollowCommonData target_data)
        {
            callback_for_wait_state_( UserAction.UnFollow, target_data);
        }
        private void ShowDetail( FollowAPI.FollowCommonData target_data)
        {
            callback_for_wait_state_( UserAction.Detail, target_data);
        }
        /// <summary>
        /// Search only has a code, so it wraps the code in a new data object with only friend_code
        /// set.
        /// </summary>
        private void FindUser( string target_friend_code)
        {
            FollowAPI.FollowCommonData data = new FollowAPI.FollowCommonData();
            data.friend_code = target_friend_code;
            callback_for_wait_state_( UserAction.Find, data);
        }

        private PoolSystem pool_system { get { return GameSystem.instance.pool_system; } }

        /// <summary>
        /// The back key plays a sound and sends "BackButton" to the menu's main state controller.
        /// </summary>
        protected override void InitializeBackKey()
        {
            GameSystem.instance.button_system.back_key.Push( (() => 
            {
                GameSystem.instance.sound_ctrl.PlaySE( "se_co_0003");
                state_manager_.main_state_controller.NextCallback( "BackButton");
            }));
        }

    }
}
