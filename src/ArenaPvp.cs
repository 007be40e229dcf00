/*
 * Drives the arena PvP menu screen. It shows the player's score, win streak, a rotating line of
 * streak bonus text and the remaining streak time, all read from the arena system's self data, and
 * it turns taps on the rival list into either a battle setup or a detail popup. Start builds the
 * bonus text lines once, and Update then cycles through them once per second while streak time
 * remains. OnSpawned spawns the top status panel and pushes a back-key handler, and OnDespawned
 * undoes both, so the two must stay paired. Most buttons play a sound and pass a state name to
 * menu_base_.NextState, which picks the next screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaPvp : MonoBehaviour
{
    /// <summary>
    /// Seconds gathered since the last once-per-second refresh in Update; it goes back to 0 once it
    /// reaches 1.
    /// </summary>
    float timeElapsed;

	ArenaMain main_;
	private ArenaSystem arena_system_;

	[SerializeField]
	private MenuPrefabBase menu_base_;
    public ArenaPvpEnemyList enemy_list;

    [SerializeField]
    UILabel score_text;
    [SerializeField]
    UILabel combo_win_text;
    [SerializeField]
    UILabel combo_effect_text;
    [SerializeField]
    UILabel combo_time_text;

	[SerializeField]
	Transform status_parent_tr_;

	ArenaTopStatus arena_top_status_;

    ArenaGetRivalInfoConnect rival_info_;

	Transform status_tr_;

    /// <summary>
    /// Index into combo_effect_name of the bonus line now shown; Update advances it each second and
    /// wraps it to 0.
    /// </summary>
    int view_effect_index;

    [SerializeField]
    Transform detail_new_prefab_;

	[SerializeField]
	Transform arena_status_prefab_;

	[SerializeField]
	Transform spawn_connect_prefab_;

    /// <summary>
    /// Localized bonus lines built in Start, one for each BonusParameter of the current streak; it
    /// is empty when the streak grants no bonuses.
    /// </summary>
    List<string> combo_effect_name = new List<string>();
    
	/// <summary>
	/// Finds ArenaMain early so main_ is already set when OnSpawned uses it; main_ stays null if no
	/// object named ArenaMain exists.
	/// </summary>
	void Awake()
	{
		GameObject obj = GameObject.Find( "ArenaMain" );
		if ( obj != null )
		{
			main_ = obj.GetComponent<ArenaMain>();
		}
	}
	/// <summary>
	/// Fills the labels from self_data and builds combo_effect_name; the bonus lines reflect the
	/// streak at this moment, since only Start fills the list.
	/// </summary>
	void Start()
	{
		GameObject obj = GameObject.Find( "ArenaMain" );
		main_ = obj.GetComponent<ArenaMain>();
		arena_system_ = GameSystem.instance.data_system.arena_system;

		SetScore( arena_system_.self_data.score );
        SetCombo(arena_system_.self_data.combo);

        int combo_num = arena_system_.self_data.combo;

        // Bonus entries for the current streak count; each entry's type picks a text key and its
        // num fills that key's format string.
        List<BonusParameter> status_list = GameSystem.instance.data_system.resources_data_system.GerArenaStatusBonusParamList(combo_num);

        TextManager text = GameSystem.instance.text_manager;
        combo_effect_name.Clear();

        foreach (BonusParameter status in status_list)
        {
            // Any type without a matching case keeps the no-bonus text key.
            string key = "arena_combo_none";
            switch (status.type)
            {
                case CHARACTER_PARAMETER.kATTACK:
                    key = "arena_combo_attack";
                    break;
                case CHARACTER_PARAMETER.kCRITICAL_POWER:
                    key = "arena_combo_critical_power";
                    break;
                case CHARACTER_PARAMETER.kCRITICAL_RATE:
                    key = "arena_combo_critical_rate";
                    break;
                case CHARACTER_PARAMETER.kDEFENSE:
                    key = "arena_combo_defense";
                    break;
                case CHARACTER_PARAMETER.kGUARD_RATE:
                    key = "arena_combo_guard_rate";
                    break;
                case CHARACTER_PARAMETER.kMAXHP:
                    key = "arena_combo_max_hp";
                    break;
                case CHARACTER_PARAMETER.kPENETRATION:
                    key = "arena_combo_penetration";
                    break;
                case CHARACTER_PARAMETER.kSPEED:
                    key = "arena_combo_speed";
                    break;
            }
            TextManager.TextData text_data = text.GetTextData(key);
            // The text entry serves as a composite format string, so a {0} placeholder in it
            // receives status.num.
            combo_effect_name.Add(string.Format(text_data.text, status.num));
        }

        // Shows the first bonus line; Update moves on from there.
        SetComboEffect(arena_system_.self_data.combo, 0);
        SetComboTime(arena_system_.self_data.combo_time);
	}

	/// <summary>
	/// Runs each time the pool hands out this screen. It sets the header, spawns a fresh top status
	/// panel under status_parent_tr_, and registers PushBackKey on the back key.
	/// </summary>
	void OnSpawned()
	{
		arena_system_ = GameSystem.instance.data_system.arena_system;
		main_.SetNameBoard( "arena_title_pvp" );

        status_tr_ = GameSystem.instance.pool_system.Spawn("Arena", arena_status_prefab_, Vector3.zero, Quaternion.identity, status_parent_tr_);
		status_tr_.localPosition = Vector3.zero;
		status_tr_.localScale = Vector3.one;

		arena_top_status_ = status_tr_.GetComponent<ArenaTopStatus>();
		arena_top_status_.InitStatus();

        // With no rivals there is nothing to fight, so a popup opens and the screen leaves through
        // the BackButton state after it closes.
        if(arena_system_.enemy_list.Count <= 0)
        {
            StartCoroutine(NoRivalPopupCoroutine());
        }

		this.transform.localPosition = Vector3.zero;

		// This Push is matched by the Pop in OnDespawned.
		GameSystem.instance.button_system.back_key.enabled = true;
		GameSystem.instance.button_system.back_key.Push( PushBackKey );
	}

	/// <summary>
	/// Returns the status panel to the Arena pool and pops the back-key handler pushed in
	/// OnSpawned.
	/// </summary>
	void OnDespawned()
	{
		if ( status_tr_ != null )
		{
			GameSystem.instance.pool_system.Despawn( "Arena", status_tr_ );
		}
		GameSystem.instance.button_system.back_key.Pop();
	}

    /// <summary>
    /// The OK button only closes the popup. The state change waits until end_animation_call_back_
    /// sets popup_closed, so it comes after the close animation.
    /// </summary>
    IEnumerator NoRivalPopupCoroutine()
    {
        bool popup_closed = false;
        PopupSystem popup_system = GameSystem.instance.popup_system;
        PopupParam popup_param = new PopupParam();
        popup_param.popup_mode_ = PopupMode.Normal;
        popup_param.header_text_key_ = "arena_pvp_nodata_title";
        popup_param.popup_text_key_ = "arena_pvp_nodata";

        popup_param.ok_call_back_ = () =>
        {
            NoRivalPopupClose();
        };
        popup_param.end_animation_call_back_ = () =>
        {
            popup_closed = true;
        };

        popup_system.param_ = popup_param;
        popup_system.OpenWindow();
        // Checks once per frame until the end-animation callback flips the flag.
        while (!popup_closed)
        {
            yield return null;
        }

        menu_base_.NextState("BackButton");
    }

    void NoRivalPopupClose()
    {
        PopupSystem popup_system = GameSystem.instance.popup_system;

        popup_system.Close();
    }

	/// <summary>
	/// Redraws the top status panel when the arena system raises reload_status, and clears the flag
	/// so each request is handled once. It then ticks the streak display once per second.
	/// </summary>
	void Update()
	{
		if( arena_system_.reload_status )
		{
			if( arena_top_status_ != null )
			{
				arena_top_status_.SetStatus();
			}
			arena_system_.reload_status = false;
		}

        timeElapsed += Time.deltaTime;

        if (timeElapsed >= 1)
        {
            //1秒いじょういった場合の処理
            if (main_ != null)
            {
                // While streak time remains, the time label is refreshed and the bonus text moves
                // on one entry per second; with 3 entries the index runs 0, 1, 2, 0.
                if (arena_system_.self_data.combo_time > 0)
                {
                    SetComboTime(arena_system_.self_data.combo_time);

                    view_effect_index++;

                    // With an empty list this also holds the index at 0, and SetComboEffect then
                    // shows the single-bonus text.
                    if(view_effect_index >= combo_effect_name.Count)
                    {
                        view_effect_index = 0;
                    }
                   
                    SetComboEffect(arena_system_.self_data.combo, view_effect_index);
                }
                else
                {
                    // Once streak time has run out, the win count, bonus text and time are redrawn
                    // from self_data every second, so changes to the streak show up here.
                    SetCombo(arena_system_.self_data.combo);

                    SetComboEffect(arena_system_.self_data.combo, view_effect_index);
                    SetComboTime(arena_system_.self_data.combo_time);
                }
            }
            // Set back to 0 rather than reduced by 1, so any fraction past a full second is
            // dropped.
            timeElapsed = 0;
        }
	}

    void SetScore(int in_score)
    {
        score_text.text = in_score.ToString();
    }

    /// <summary>
    /// Writes the streak count into the localized arena_mydata_combo format text.
    /// </summary>
    void SetCombo(int in_combo)
    {
        TextManager text = GameSystem.instance.text_manager;

        TextManager.TextData text_data = text.GetTextData("arena_mydata_combo");

        combo_win_text.text = string.Format(text_data.text, in_combo);
    }

    /// <summary>
    /// For a positive streak it shows the line at in_index, using index 0 if in_index is out of
    /// range and the arena_combo_one text if no lines exist. A streak of 0 or less shows the
    /// arena_combo_none text.
    /// </summary>
    void SetComboEffect(int in_combo, int in_index)
    {
        TextManager text = GameSystem.instance.text_manager;

        if(in_combo > 0)
        {
            if(in_index >= combo_effect_name.Count)
            {
                in_index = 0;
            }

            if(combo_effect_name.Count > 0)
                combo_effect_text.text = combo_effect_name[in_index];
            else
                combo_effect_text.text = text.GetTextData("arena_combo_one").text;
        }
        else
        {
            combo_effect_text.text = text.GetTextData("arena_combo_none").text;
        }

    }

    /// <summary>
    /// Formats seconds as MM:SS and shows 00:00 whenever the streak is 0. For example, 125 seconds
    /// gives 02:05, and any value of 3600 seconds or more is capped at 59:59.
    /// </summary>
    void SetComboTime(int in_time)
    {
        if (arena_system_.self_data.combo == 0)
        {
            in_time = 0;
        }

        int min = in_time / 60;
        int sec = in_time % 60;

		if ( min >= 60 )
		{
			min = 59;
			sec = 59;
		}

        combo_time_text.text = "" + min.ToString("D2") + ":" + sec.ToString("D2");
    }

	/// <summary>
	/// Acts only when the button system is in the All or Normal state; in any other state the back
	/// key does nothing here.
	/// </summary>
	void PushBackKey()
	{
		if( GameSystem.instance.button_system.state == ButtonState.All ||
			GameSystem.instance.button_system.state == ButtonState.Normal )
		{
			arena_system_.arena_sound_manager.PlaySECancel();
			menu_base_.NextState( "BackButton" );
		}
	}
    /// <summary>
    /// Records the chosen rival, then either goes to the Shortage state when arena_point is 0 or
    /// less, or fills in the battle settings for a PvP fight and goes to Enemy. number indexes
    /// enemy_list and must be within its range.
    /// </summary>
    public void PushEnemy(int number)
    {
		arena_system_.select_enemy = number;
        arena_system_.select_enemy_base_data = arena_system_.enemy_list[number];
        GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySESelect();
		UserParam user_param = GameSystem.instance.data_system.user_param;
		if ( 0 >= user_param.arena_point )
		{
			menu_base_.NextState( "Shortage" );
		}
		else
		{
            BattleDataSystem battle_data_system = GameSystem.instance.data_system.battle_data_system;
            battle_data_system.battle_type = BattleDataSystem.BATTLE_TYPE.ARENA;
            GameSystem.instance.data_system.battle_data_system.type = BattleDataSystem.Type.Normal;
			GameSystem.instance.data_system.arena_system.Enemy_Type = ArenaSystem.ENEMY_TYPE.kPVP;
            GameSystem.instance.data_system.arena_system.battle_Player_id = arena_system_.enemy_list[number].id_;
            // The boss, defense and revenge fields are cleared, so this battle is set up as a
            // plain PvP fight.
            GameSystem.instance.data_system.arena_system.boss_battle_id = 0;
            GameSystem.instance.data_system.arena_system.defense_record_id = 0;
            GameSystem.instance.data_system.arena_system.defense_team = false;
            GameSystem.instance.data_system.arena_system.revenge = false;

            // The current streak becomes the battle's win count, and bonus parameters are switched
            // on only when it is above 0.
            GameSystem.instance.data_system.arena_system.succession_win_count = arena_system_.self_data.combo;

            if (arena_system_.self_data.combo > 0)
                GameSystem.instance.data_system.arena_system.bonus_add_parameter = true;
            else
                GameSystem.instance.data_system.arena_system.bonus_add_parameter = false;

            GameSystem.instance.data_system.quest_data_system.result_data.exp = 0;
            main_.return_arena = true;
            // kizuna_gauge_param, taken from kizuna_gauge[0], has its gauge, fever flag and fever
            // turn count cleared, and the arena ratio becomes the gauge coefficient.
            BattleDataSystem.KizunaGaugeParam kizuna_gauge_param = GameSystem.instance.data_system.battle_data_system.kizuna_gauge[0];

            battle_data_system.Kizuna_Gauge_Coefficient = GameSystem.instance.data_system.battle_data_system.arena_kizuna_ratio;
            kizuna_gauge_param.kizuna_gauge_num = 0;
            kizuna_gauge_param.fever_flag = false;
            kizuna_gauge_param.fever_turn_count = 0;
			menu_base_.NextState( "Enemy" );
		}
    }

    /// <summary>
    /// Stores the selected rival's index, id, party and base data, spawns a connection object to
    /// fetch rival info, and starts OpenDetailWindow to wait for it.
    /// </summary>
    public void PushDetail(int number)
    {
        GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySESelect();
		arena_system_.select_enemy = number;
		arena_system_.select_enemy_id = arena_system_.enemy_list[arena_system_.select_enemy].id_;
		arena_system_.select_enemy_party = arena_system_.enemy_list[arena_system_.select_enemy].param_;
		arena_system_.select_enemy_base_data = arena_system_.enemy_list[arena_system_.select_enemy];

        Transform tmp_tr_ = GameSystem.instance.pool_system.Spawn("Menu", spawn_connect_prefab_, Vector3.zero, Quaternion.identity, this.transform);
        rival_info_ = tmp_tr_.GetComponent<ArenaGetRivalInfoConnect>();
        rival_info_.Init();
        StartCoroutine(OpenDetailWindow());
    }
    /// <summary>
    /// Waits while the rival-info connection runs and opens the detail window only if it succeeded;
    /// on failure no window opens.
    /// </summary>
    IEnumerator OpenDetailWindow()
    {
        while (rival_info_.IsConnect())
        {
            yield return null;
        }

        if (!rival_info_.IsSuccess())
        {
            yield break;
        }

        Transform information = GameSystem.instance.pool_system.Spawn("Menu", detail_new_prefab_, Vector3.zero, Quaternion.identity, this.transform);

        // Setting y to minus this screen's local y cancels the screen's vertical offset, and the
        // window starts with a y scale of 0.
        information.localPosition = new Vector3(0, -this.transform.localPosition.y, 0);
        information.localScale = new Vector3(1, 0, 1);
        ArenaPvpNewDetailWindow window = information.GetComponent<ArenaPvpNewDetailWindow>();
        window.SetDetail(arena_system_.enemy_list[arena_system_.select_enemy]);

        yield return null;
        
    }

	/// <summary>
	/// Streak time is checked first, so a running streak takes the buff path even when
	/// last_reload_time is also above 0.
	/// </summary>
	public void PushReload()
	{
        GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySESelect();
        if (arena_system_.self_data.combo_time > 0)//連勝中はバフ補充
        {
            BuffReload();
        }
        else if (arena_system_.last_reload_time > 0)//連勝していない場合
        {
            RapidReload();
        }
        else//それ以外の場合は今まで通り
        {
            Reload();
        }
	}
    public void BuffReload()
    {
        // Each reload entry clears flg_allwin_update before handing its state name to the menu.
        GameSystem.instance.data_system.arena_system.flg_allwin_update = false;
        menu_base_.NextState("ReloadBuff");
    }
    public void RapidReload()
    {
        GameSystem.instance.data_system.arena_system.flg_allwin_update = false;
        menu_base_.NextState("ReloadRapid");
    }
	public void Reload()
	{
        GameSystem.instance.data_system.arena_system.flg_allwin_update = false;
        menu_base_.NextState( "Reload" );
	}

    public void PushComboDetail()
	{
        GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySESelect();
		menu_base_.NextState( "Combo" );
	}
}
