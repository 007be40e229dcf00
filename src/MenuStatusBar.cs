/*
 * Shows the player's stats on the menu status bar and counts down the stamina and arena point
 * recovery timers. SetParam writes the labels and gauges from a UserParam and keeps that UserParam
 * as user_. Update then subtracts frame time from each timer, adds one point when a timer reaches
 * zero, and calls SetParam again. On despawn or app pause, the current time is stored in the menu
 * system. On spawn or resume, UpdatePauseTime takes the elapsed seconds off each timer and grants
 * the points earned meanwhile through UpDateStamina or UpDateArenaPoint.
 */
using System;
using UnityEngine;

public class MenuStatusBar : MenuPrefabBase
{

	/// <summary>
	/// While null, Update, ResumeTime and OnApplicationPause do nothing; once set, the timers
	/// change this object's fields directly.
	/// </summary>
	private UserParam user_;
	[SerializeField] private UILabel rank_text_ = null;             //ゲームレベル
    [SerializeField] private UILabel player_name_ = null;           //プレイヤー名
	[SerializeField] private UILabel jem_text_ = null;              //ジェム
	[SerializeField] private UILabel money_text_ = null;            //コイン
	[SerializeField] private UILabel friend_point_text_ = null;     //友好ポイント 70600001
	[SerializeField] private UILabel medal_text_ = null;            //メダル      70800001
    [SerializeField] private UILabel exp_text_ = null;              //経験値パーセント
    [SerializeField] private UILabel stamina_text_ = null;          //スタミナ値
    [SerializeField] private UILabel stamina_time_text_ = null;     //スタミナ回復時間
    [SerializeField] private UILabel arena_text_ = null;            //アリーナ値
    [SerializeField] private UILabel arena_time_text_ = null;       //アリーナ回復時間
	[SerializeField] private UISprite stamina_gauge_ = null;        //スタミナゲージ
    [SerializeField] private UISprite exp_gauge_ = null;            //経験値ゲージ
    [SerializeField] private UISprite arena_gauge_ = null;          //アリーナゲージ 

    /// <summary>
    /// Seconds one stamina point takes to recover, read from the data system's param until SetParam
    /// has stored a user.
    /// </summary>
    private float MAX_STAMINA_TIME
    {
        get
        {
            if (user_ != null)
            {
                return user_.stamina_recover_time;
            }
            else
            {
                //ここではUserの情報がないのでデータシステムから取る
                return GameSystem.instance.data_system.user_param.stamina_recover_time; 
            }
        }
    }

    private float MAX_ARENA_TIME
    {
        get
        {
            if (user_ != null)
            {
                return user_.arena_point_recover_time;
            }
            else
            {
                return GameSystem.instance.data_system.user_param.arena_point_recover_time;  
            }
        }
    }

    [SerializeField] private GameObject button_obj_;
    /// <summary>
    /// Seconds left until the next point; SetParam replaces these starting values.
    /// </summary>
    private float stamina_time_ = 10.0f;

    private float arena_time_ = 15.0f;

    private void Start()
    {
    }

    /// <summary>
    /// ResumeTime runs before SetParam. On the first spawn user_ is still null and it returns
    /// early; on later spawns it uses the user kept from before the despawn.
    /// </summary>
    private void OnSpawned()
    {
        ResumeTime();
        SetParam(GameSystem.instance.data_system.user_param);
    }

    private void OnDespawned()
    {
        SuspendTime();
    }

	public void SetName(string name)
	{
		player_name_.text = name;
	}
	
    //スタミナ更新
	public void UpdateStamina (int up_stamina)
	{
		// Changes the data system's stored param in place and redraws from it; a negative argument
		// subtracts.
		UserParam param = GameSystem.instance.data_system.user_param;
		param.stamina += up_stamina;
		SetParam(param);
	}

    //アリーナ更新
	public void UpdateBattlePoint (int up_battle_point)
	{
		UserParam param = GameSystem.instance.data_system.user_param;
		param.arena_point += up_battle_point;
		SetParam(param);
	}

    //ジェム更新
	public void UpdateGem (int up_gem)
	{
		UserParam param = GameSystem.instance.data_system.user_param;

        // Every entry carrying the gem id receives the change.
        foreach (var it in param.item_list)
		{
            if (it.id == GachaSystem.ITEM_ID_GEM)
            {
                it.item_count += up_gem;
            }
		}
		SetParam(param);
	}

	public void SetParam(UserParam user)
	{

        GameSystem gs = GameSystem.instance;
		user_ = user;
        if (player_name_ != null)
        {
            player_name_.text = user.user_name;
        }

        // The gem count comes from the data system's param, not from the user argument.
        int jem = gs.data_system.user_param.get_item_data(GachaSystem.ITEM_ID_GEM).item_count;

        if (rank_text_ != null)
        {
            rank_text_.text = user.level.ToString();
        }
        if (jem_text_ != null)
        {
            // "#,0" groups thousands, so 1234567 shows as "1,234,567".
            jem_text_.text = string.Format(@"{0:#,0}", jem);
        }
        if (money_text_ != null)
        {
            money_text_.text = string.Format(@"{0:#,0}", user.coin);
        }
        if (friend_point_text_ != null)
        {
            friend_point_text_.text = string.Format(@"{0:#,0}", user.item_list.Find(s_ => s_.id == GachaSystem.ITEM_ID_FRIEND).item_count);
        }
        //メダル
        if (medal_text_ != null)
        {
            medal_text_.text = string.Format(@"{0:#,0}", user.item_list.Find(s_ => s_.id == ArenaSystem.ITEM_ID_MEDAL).item_count);
        }

		// Each call reloads the countdown from user.stamina_time, which holds whole seconds.
		stamina_time_ = user.stamina_time;
        if (stamina_time_text_ != null)
        {
            // The countdown label is shown only while stamina is below its maximum.
            if (user.stamina < user.max_stamina)
            {
                stamina_time_text_.gameObject.SetActive(true);
            }
            else
            {
                stamina_time_text_.gameObject.SetActive(false);
            }
        }

        arena_time_ = user.arena_point_time;
        if (arena_time_text_ != null)
        {
            if (user.arena_point < user.max_arena_point)
            {
                arena_time_text_.gameObject.SetActive(true);
            }
            else
            {
                arena_time_text_.gameObject.SetActive(false);
            }
        }


		if (stamina_text_ != null)
		{
			// D1 gives at least one digit, for example "45 / 120".
			stamina_text_.text = string.Format(@"{0:D1} / {1:D1}", user.stamina, user.max_stamina);
		}
        if (arena_text_ != null)
        {
            arena_text_.text = string.Format(@"{0:D1} / {1:D1}", user.arena_point, user.max_arena_point);
        }
		if (stamina_gauge_ != null)
		{
			// 30 stamina out of 120 fills the gauge to 0.25.
			stamina_gauge_.fillAmount = (float)user.stamina / (float)user.max_stamina;
		}
        if (arena_gauge_ != null)
        {
            arena_gauge_.fillAmount = (float)user.arena_point / (float)user.max_arena_point;
        }
        // The experience section runs only when both its label and its gauge are set.
        if (exp_text_ == null || exp_gauge_ == null)
        {
            return;
        }
        var user_level_data = gs.data_system.dictionary_data_system.GetUserRankDictionary(user.level);
        DictionaryUserRank next_user_level_data = null;
        // At the top rank no next entry is fetched, so the gauge shows 0 and the label "--".
        if (user.level < gs.data_system.dictionary_data_system.GetMaxUserRank())
        {
            next_user_level_data = gs.data_system.dictionary_data_system.GetUserRankDictionary(user.level + 1); 
        }
        
        if (user_level_data == null)
        {
            // A rank with no dictionary entry falls back to a default DictionaryUserRank.
            user_level_data = new DictionaryUserRank();
        }

        if (next_user_level_data == null)
        {
            exp_gauge_.fillAmount = 0f;
            exp_text_.text = "--";
        }
        else if(exp_gauge_ != null)
        {
            float value = 0f;
            // Progress within the current rank: with thresholds 100 and 300 and exp 250, the value
            // is (250-100)/(300-100) = 0.75, shown as "75%". At level 1, raw exp is divided by the
            // next threshold.
            if (user.level != 1)
            {
                value = (float)(user.exp - user_level_data.exp) / (float)(next_user_level_data.exp - user_level_data.exp);
            }
            else
            {
                value = (float)(user.exp) / (float)(next_user_level_data.exp);
            }
            exp_gauge_.fillAmount = value;
            // The int cast truncates, so 0.759 shows as "75%".
            exp_text_.text = string.Format("{0}%", (int)(value * 100f));
        }
    }

    private void Update()
    {
        if (user_ == null)
        {
            return;
        }

        //スタミナ更新
        if (stamina_text_ != null && stamina_time_text_ != null)
        {
            if (user_.stamina < user_.max_stamina)
            {
                // Counts down only while below the maximum.
                stamina_time_ -= Time.deltaTime;
                if (stamina_time_ <= 0.0f)
                {
                    // One point per expiry, capped at the maximum, then the timer restarts from a
                    // full period.
                    user_.stamina += 1;
                    user_.stamina = Mathf.Min(user_.stamina, user_.max_stamina);
                    stamina_time_ = MAX_STAMINA_TIME;
                    user_.stamina_time = (int)stamina_time_;
                    SetParam(user_);
                }
                else
                {
                    // Stored as whole seconds, so 12.8 is saved as 12.
                    user_.stamina_time = (int)stamina_time_;
                }
            }
            else
            {
                // At the maximum the timer stays at a full period, so the countdown starts fresh
                // once stamina drops.
                stamina_time_ = MAX_STAMINA_TIME;
            }
            // Minutes and seconds: 125.4 seconds shows as "02:05".
            stamina_time_text_.text = string.Format("{0:00}:{1:00}", Math.Floor(stamina_time_ / 60.0f), Math.Floor(stamina_time_ % 60.0f));
        }

        //アリーナ更新
        if (arena_text_ != null && arena_time_text_ != null)
        {
            // Arena points follow the same countdown rules as stamina, using their own timer and
            // period.
            if (user_.arena_point < user_.max_arena_point)
            {
                arena_time_ -= Time.deltaTime;
                if (arena_time_ <= 0.0f)
                {
                    user_.arena_point += 1;
                    user_.arena_point = Mathf.Min(user_.arena_point, user_.max_arena_point);
                    arena_time_ = MAX_ARENA_TIME;
                    user_.arena_point_time = (int)arena_time_;
                    SetParam(user_);
                }
                else
                {
                    user_.arena_point_time = (int)arena_time_;
                }
            }
            else
            {
                arena_time_ = MAX_ARENA_TIME;
            }

            arena_time_text_.text = string.Format("{0:00}:{1:00}", Math.Floor(arena_time_ / 60.0f), Math.Floor(arena_time_ % 60.0f));
        }
    }

    /// <summary>
    /// Pausing saves the current time and resuming credits the time spent away, but only after
    /// SetParam has stored a user.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (user_ == null)
        {
            return;
        }
        if (pauseStatus)
        {
            SuspendTime();
        }
        else
        {
            ResumeTime();
        }
    }

    //時間停止
    private void SuspendTime()
    {
        // pause_time lives in the shared menu system, so any status bar that suspends overwrites
        // it.
        GameSystem.instance.data_system.menu_system.pause_time = DateTime.Now;
    }

    //時間開始
    private void ResumeTime()
    {
        if (user_ == null)
        {
            return;
        }

        if (stamina_time_text_ != null)
        {
            // Adjusts the timer for the time away before it is displayed and saved back to the
            // user.
            stamina_time_ = UpdatePauseTime(user_.stamina, user_.max_stamina, stamina_time_, UpDateStamina);
            //待ち時間を補正
            stamina_time_text_.text = string.Format("{0:00}:{1:00}", Math.Floor(stamina_time_ / 60.0f), Math.Floor(stamina_time_ % 60.0f));
            user_.stamina_time = (int)stamina_time_;
        }

        if (arena_time_text_ != null)
        {
            arena_time_ = UpdatePauseTime(user_.arena_point, user_.max_arena_point, arena_time_, UpDateArenaPoint);
            //待ち時間を補正
            arena_time_text_.text = string.Format("{0:00}:{1:00}", Math.Floor(arena_time_ / 60.0f), Math.Floor(arena_time_ % 60.0f));
            user_.arena_point_time = (int)arena_time_;
        }
    }
    //時間経過での回復を更新する関数
    private delegate float CountCallBack(float sub_time);
    /// <summary>
    /// Below the maximum, the seconds since pause_time are taken off time. If they reach time, the
    /// surplus goes to call_back, which grants points and returns the new timer. At or above the
    /// maximum, time is returned unchanged.
    /// </summary>
    private float UpdatePauseTime(int num, int max, float time, CountCallBack call_back)
    {
        //回復する数に達していない時に時間を確認する
        if (num < max)
        {
            float span_time = 0f;
            //時間停止してからの経過時間を算出
            try
            {
                TimeSpan span = DateTime.Now.Subtract(GameSystem.instance.data_system.menu_system.pause_time);
                Debug.Log(span);
                span_time = (float)span.TotalSeconds;
                // A negative span is clamped to zero, and an exception counts as no time passed.
                span_time = Mathf.Max(0, span_time);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                span_time = 0;
            }

            //経過秒数と回復時間を比較
            if (span_time >= time)
            {
                //補正範囲に達しているか
                span_time -= time;

                //かかった時間を引いた時間から現在の時間を計算
                time = call_back(span_time);
            }
            else
            {
                // With 25 seconds left and 10 elapsed, 15 remain.
                time -= span_time;
            }
        }

        return time;
    }

    private float UpDateStamina(float sub_time)
    {
        Debug.Log("UpDateStamina!");
        // One point for the timer that ran out, plus one per whole period in the surplus. With a
        // 180-second period and a 400-second surplus, that is 1 + 2 = 3 points, leaving 40 seconds
        // and a next timer of 140.
        user_.stamina += 1;
        //回復するものの数
        int up_num = Mathf.FloorToInt(sub_time / MAX_STAMINA_TIME);

        user_.stamina += up_num;
        // Capped so the surplus cannot push stamina past its maximum.
        user_.stamina = Mathf.Min(user_.stamina, user_.max_stamina);

        //回復した時間分引いて時間を更新
        sub_time -= up_num * MAX_STAMINA_TIME;

        SetParam(user_);

        return MAX_STAMINA_TIME - sub_time;
    }

    private float UpDateArenaPoint(float sub_time)
    {
        Debug.Log("UpDateStamina!");
        // Same arithmetic as UpDateStamina, applied to arena points and their period.
        user_.arena_point += 1;
        //回復するものの数
        int up_num = Mathf.FloorToInt(sub_time / MAX_ARENA_TIME);

        user_.arena_point += up_num;
        user_.arena_point = Mathf.Min(user_.arena_point, user_.max_arena_point);

        //回復した時間分引いて時間を更新
        sub_time -= up_num * MAX_ARENA_TIME;
        SetParam(user_);
        return MAX_ARENA_TIME - sub_time;
    }

    //ゲームステータスボタンの表示非表示設定
    public void SetButtonVisible(bool visible)
    {
        // Without an assigned button object, only a warning is logged.
        if (button_obj_ != null)
        {
            button_obj_.SetActive(visible);
        }
        else
        {
            Debug.LogWarning("This status doesn't have a button.");
        }
    }

    public void PushGem()
    {
        if (button_obj_ != null)
        {
            // The jump to the shop starts only from a scene other than Menu_Shop.
            if (GameSystem.instance.scene_ctrl.current_scene.name_ != "Menu_Shop")
            {
                while (Fade.instance.is_end)
                {
                    Fade.instance.fade_out(0);
                    StartCoroutine(EndFadeWait());
                }
            }
        }
        else
        {
            Debug.LogWarning("This status doesn't have a button.");
        }
    }

    /// <summary>
    /// Waits one frame at a time until the fade reports it has ended. It then despawns the pools
    /// tied to the current scene, and always the "Menu" pool, before switching to Menu_Shop.
    /// </summary>
    private System.Collections.IEnumerator EndFadeWait()
    {
        while (!Fade.instance.is_end)
        {
            yield return null;
        }

        if (GameSystem.instance.scene_ctrl.current_scene.name_ == "Home" || GameSystem.instance.scene_ctrl.current_scene.name_ == "Menu_Gacha")
        {
            // Character objects are cleared only when leaving Home or Menu_Gacha.
            GameSystem.instance.pool_system.DespawnAll("Character");
        }

        GameSystem.instance.pool_system.DespawnAll("Menu");

        if (GameSystem.instance.scene_ctrl.current_scene.name_ == "Home")
        {
            GameSystem.instance.pool_system.DespawnAll("Home");
            GameSystem.instance.pool_system.DespawnAll("Adventure");
        }

        if (GameSystem.instance.scene_ctrl.current_scene.name_ == "Menu_Shop")
        {
            GameSystem.instance.pool_system.DespawnAll("Shop");
        }

        if (GameSystem.instance.scene_ctrl.current_scene.name_ == "Menu_Arena")
        {
            GameSystem.instance.pool_system.DespawnAll("Arena");
        }

        // The gem sale kind is stored before the scene change.
        GameSystem.instance.data_system.menu_system.select_shop_kind_ = SaleKind.Gem;

        GameSystem.instance.scene_ctrl.setScene("Menu_Shop");
    }
}
