/*
 * Runs the arena reward sequence each time the object is spawned from a pool, as one main
 * coroutine that waits on flags set by helper coroutines. If the player has an arena ranking, it
 * fetches arena top info (retrying until the request succeeds), reveals the title and rank badge,
 * then shows a guide figure and a message built from the ranking. After the message plays and
 * closes, it steps through the reward prize list before moving to the "Next" state. The flags
 * connect_end_, is_end_, is_close_ and item_popup_close_ are the handshake between the main
 * coroutine and ConnectCoroutine, EndMessage, CloseAnimation and ItemInfoClose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using WebClient.Struct;


public class HomeArenaRewardReward : MenuPrefabBase
{

    /// <summary>
    /// Cached after the first successful lookup, so the scene's HomeMain is read only once.
    /// </summary>
    private HomeCharacterManager home_character_manager_ = null;
    private HomeCharacterManager HomeCharacterManager
    {
        get
        {
            if (this.home_character_manager_ == null)
                this.home_character_manager_ = (MenuMainBase.current_scene_main as HomeMain).home_character_manager;
            return this.home_character_manager_;
        }
    }

    /// <summary>
    /// Written only by ConnectCoroutine: connect_end_ tells the waiting loop the request finished,
    /// and connect_error_ tells it whether to retry.
    /// </summary>
    bool connect_end_ = false;
    bool connect_error_ = false;

    /// <summary>
    /// Set by EndMessage once the message has stopped playing; InitMessage resets it before each
    /// run.
    /// </summary>
    bool is_end_ = false;

    /// <summary>
    /// Set by CloseAnimation when the message window has finished closing; reset at the start of
    /// that coroutine.
    /// </summary>
    bool is_close_ = false;

    /// <summary>
    /// Releases the per-reward wait in GetRewardCoroutine; set either directly for some reward
    /// kinds or by ItemInfoClose.
    /// </summary>
    bool item_popup_close_ = false;

    PoolSystem pool_system_ = null;

    [SerializeField]
    BoxCollider screen_col_ = null;
    [SerializeField]
    GameObject title_obj_ = null;

    [SerializeField]
    GameObject badge_obj_ = null;
    [SerializeField]
    GameObject item_obj_ = null;
    [SerializeField]
    List<GameObject> title_result_obj_ = new List<GameObject>();

    [SerializeField]
    UISprite badge_sprite_ = null;
    [SerializeField]
    Transform reward_window_prefab_ = null;

    /// <summary>
    /// Spawned figure instance, held so OnDespawned can return it to the "Adventure" pool.
    /// </summary>
    Transform figure_tr_ = null;

    [SerializeField]
    private Transform figure_prefab_ = null;
    FigureCtrl figure_ctrl_ = null;

    [SerializeField]
    private Transform prefab_message_window_ = null;
    [SerializeField]
    private Transform prefab_message_button_ = null;
    MessageButton message_button_ = null;
    MessageObj message_object_ctrl_ = null;
    string message_text_ = string.Empty;

    [SerializeField]
    GameObject adv_root_main_ = null;
    [SerializeField]
    GameObject adv_root_sub_ = null;

    [SerializeField]
    Transform adv_bottom_tr_ = null;

    /// <summary>
    /// Both pool tags must exist before InitFigure, InitMessage or the reward loop spawn or despawn
    /// under them.
    /// </summary>
    void Awake()
    {

        this.pool_system_ = GameSystem.instance.pool_system;
        this.pool_system_.CreateTag("Reward");
        this.pool_system_.CreateTag("Adventure");
    }

    void Start()
    {

    }

    /// <summary>
    /// The whole sequence starts here rather than in Start, so it replays each time the pooled
    /// object is reused.
    /// </summary>
    void OnSpawned()
    {

        StartCoroutine(this.GetRewardCoroutine());

    }

    /// <summary>
    /// Returns the figure, message window and button to the pool and clears the references so a
    /// later despawn does not return them twice.
    /// </summary>
    void OnDespawned()
    {
        if (this.figure_tr_ != null)
        {
            this.pool_system_.Despawn("Adventure", this.figure_tr_);
            this.figure_tr_ = null;
        }

        if (this.message_object_ctrl_ != null)
        {
            this.pool_system_.Despawn("Adventure", this.message_object_ctrl_.transform);
            this.message_object_ctrl_ = null;
        }

        if (this.message_button_ != null)
        {
            this.pool_system_.Despawn("Adventure", this.message_button_.transform);
            this.message_button_ = null;
        }
    }

    IEnumerator GetRewardCoroutine()
    {
        this.title_obj_.SetActive(false);
        this.item_obj_.SetActive(false);
        this.screen_col_.enabled = false;

        // A ranking of 0 skips the connection and all display, leaving after one frame.
        if (GameSystem.instance.data_system.arena_system.ranking == 0)
        {
            yield return null;
            this.NextState("Next");
            yield break;
        }

        this.HomeCharacterManager.SetArenaReward();

        yield return null;

        PlayLoadingAnim();

        // Starts a fresh request each pass and waits on connect_end_; on error it waits one frame
        // and tries again, so the loop exits only after a successful request.
        while (true)
        {

            StartCoroutine(this.ConnectCoroutine());

            while (true)
            {
                if (this.connect_end_)
                {
                    break;
                }
                yield return null;
            }

            if (!this.connect_error_)
            {
                break;
            }

            yield return null;
        }

        yield return null;

        this.title_obj_.SetActive(true);
        // All result objects are hidden first, then shown one by one 0.2 seconds apart; for
        // example three objects finish appearing after 0.6 seconds.
        foreach (GameObject obj in this.title_result_obj_)
        {
            obj.SetActive(false);
        }

        foreach (GameObject obj in this.title_result_obj_)
        {
            yield return new WaitForSeconds(0.2f);
            obj.SetActive(true);
        }

        yield return null;

        yield return new WaitForSeconds(1.0f);

        //アリーナデータ
        {

            ArenaSystem arena_system = GameSystem.instance.data_system.arena_system;

            //badge
            badge_obj_.SetActive(true);
            // The player's title type picks the badge sprite; see GetDecorationName for the
            // mapping.
            badge_sprite_.spriteName = this.GetDecorationName(arena_system.self_data.title_type);

        }

        yield return new WaitForSeconds(1.0f);

        // The figure starts loading here, and MessageCoroutine waits for that load before opening
        // the window.
        InitFigure();
        InitMessage();

        yield return new WaitForSeconds(1.0f);

        // Waits for EndMessage to report that message playback has finished.
        while (true)
        {
            if (this.is_end_)
            {
                break;
            }
            yield return null;
        }

        CloseMessage();

        while (true)
        {
            if (this.is_close_)
            {
                break;
            }
            yield return null;
        }

        //アイテム報酬表示
        yield return new WaitForSeconds(0.5f);
        
        {


            ArenaSystem arena_system = GameSystem.instance.data_system.arena_system;

            // Each reward waits for item_popup_close_; kinds 2, 3 and 7 set it at once, other
            // kinds wait for ItemInfoClose. Nothing in the loop clears the flag, so once it is
            // true the remaining rewards pass without waiting.
            foreach (WebClient.Struct.ArenaReward reward in arena_system.reward_prize_list)
            {
                int master_id = reward.reward_master_id;
                Transform item_tr = null;
                int kind = Utility.GetDictionaryKind(master_id);
                if (kind == 2)
                {
                    this.item_popup_close_ = true;
                }
                else if (kind == 3)
                {
                    this.item_popup_close_ = true;
                }else if (kind == 7)
                {
                    this.item_popup_close_ = true;
                }

                while (true)
                {
                    if (this.item_popup_close_)
                    {
                        break;
                    }
                    yield return null;
                }
                yield return null;

                // item_tr stays null in this loop, so no despawn happens here.
                if (item_tr != null)
                {
                    this.pool_system_.Despawn("Reward", item_tr);
                }
            }
        }

        yield return null;

        this.HomeCharacterManager.EndArenaReward();

        this.screen_col_.enabled = false;

        this.PushScreen();

    }

    /// <summary>
    /// Plays the confirm sound and leaves through the "Next" state, the same exit used when the
    /// ranking is 0.
    /// </summary>
    void PushScreen()
    {

        GameSystem.instance.sound_ctrl.PlaySE( "se_co_0001" );

        this.NextState("Next");
    }



    /// <summary>
    /// Ends the wait for the current reward in the item loop of GetRewardCoroutine.
    /// </summary>
    void ItemInfoClose()
    {

        Debug.Log("ItemInfoClose");

        this.item_popup_close_ = true;

    }

    /// <summary>
    /// Spawns the figure under this object and starts loading it; IsLoadFigure reports when that
    /// load is done.
    /// </summary>
    void InitFigure()
    {

        /*fgr obj create*/
        this.figure_tr_ = this.pool_system_.Spawn("Adventure", this.figure_prefab_, Vector3.zero, Quaternion.identity, this.transform);

        this.figure_ctrl_ = this.figure_tr_.GetComponent<FigureCtrl>();

        // The root objects are handed to the figure controller before load is called.
        this.figure_ctrl_.rootMain = adv_root_main_;
        this.figure_ctrl_.rootSub = adv_root_sub_;

        this.figure_ctrl_.load("data/figure/", "figure_1001");
    }
    bool IsLoadFigure()
    {
        return this.figure_ctrl_.is_load;
    }

    /// <summary>
    /// Applies the flag to every model in the figure's model list.
    /// </summary>
    void SetFigureActive(bool flag)
    {

        foreach (FigureModel fm in this.figure_ctrl_.figure_model_list)
        {
            fm.is_active = flag;
        }
    }

    void SetFigureType(FigureModelData.Type type)
    {
        foreach (FigureModel fm in this.figure_ctrl_.figure_model_list)
        {
            fm.setType((int)type);
        }
    }

    /// <summary>
    /// Spawns the message window and button under adv_bottom_tr_, builds the text and starts
    /// MessageCoroutine, which drives the rest of the message flow.
    /// </summary>
    void InitMessage()
    {

        this.is_end_ = false;

        /*message obj create*/
        this.message_object_ctrl_ = this.pool_system_.Spawn("Adventure", this.prefab_message_window_, Vector3.zero, Quaternion.identity, null).GetComponent<MessageObj>();
        this.message_object_ctrl_.transform.parent = this.adv_bottom_tr_;
        this.message_object_ctrl_.transform.localPosition = Vector3.zero;
        this.message_object_ctrl_.transform.localScale = Vector3.one;
        /*button obj create*/
        this.message_button_ = this.pool_system_.Spawn("Adventure", this.prefab_message_button_, Vector3.zero, Quaternion.identity, null).GetComponent<MessageButton>();
        this.message_button_.transform.parent = this.adv_bottom_tr_;
        this.message_button_.transform.localPosition = Vector3.zero;
        // The button gets scale zero, unlike the window, which gets scale one.
        this.message_button_.transform.localScale = Vector3.zero;

        //テキスト
        DataSystem data_system = GameSystem.instance.data_system;
        // The ranking is inserted through string.Format into the placeholders of the
        // "reward_result_message" text.
        this.message_text_ = string.Format( GameSystem.instance.text_manager.GetTextData("reward_result_message").text,  data_system.arena_system.ranking );

        StartCoroutine(this.MessageCoroutine());

    }

    /// <summary>
    /// Sets the text, waits for the figure to load, then calls open() each frame until it returns
    /// true before showing the name plate and starting playback.
    /// </summary>
    IEnumerator MessageCoroutine()
    {
        this.message_object_ctrl_.setMessage(this.message_text_);

        while (true)
        {
            if (this.IsLoadFigure())
            {
                break;
            }
            yield return null;
        }

        while (true)
        {
            if (this.message_object_ctrl_.open())
            {
                break;
            }
            yield return null;
        }

        string name = GameSystem.instance.text_manager.GetTextData("sirube").text;
        this.message_object_ctrl_.setNamePlate(name, 0);

        // Playback starts before EndMessage is launched, so EndMessage watches an is_play flag
        // that has already been started.
        this.message_object_ctrl_.play(this.message_button_);

        StartCoroutine(this.EndMessage());

        while (true)
        {
            if (this.message_object_ctrl_.is_message_end)
            {
                break;
            }

            yield return null;
        }

    }

    /// <summary>
    /// Polls is_play each frame and raises is_end_ once it goes false, which lets
    /// GetRewardCoroutine continue to CloseMessage.
    /// </summary>
    IEnumerator EndMessage()
    {
        while (true)
        {
            if (!message_object_ctrl_.is_play)
            {
                this.is_end_ = true;
                break;
            }
            yield return null;
        }
    }

    void CloseMessage()
    {
        StartCoroutine(this.CloseAnimation());
    }


    /// <summary>
    /// Calls close() every frame until it returns true, then sets is_close_ so the reward loop can
    /// begin.
    /// </summary>
    IEnumerator CloseAnimation()
    {
        this.is_close_ = false;

        while (true)
        {
            if (this.message_object_ctrl_.close())
            {
                break;
            }

            yield return null;
        }

        this.is_close_ = true;

    }


    /// <summary>
    /// Maps title types 1 to 14 onto badge sprite names; for example type 6 gives
    /// "arena_rank_symbol_03_b".
    /// </summary>
    string GetDecorationName(int in_type)
    {

        int type = in_type;
        string return_name = string.Empty;

        switch (type)
        {
            case 1:
                return_name = "arena_rank_symbol_01";
                break;
            case 2:
                return_name = "arena_rank_symbol_02_a";
                break;
            case 3:
                return_name = "arena_rank_symbol_02_b";
                break;
            case 4:
                return_name = "arena_rank_symbol_02_c";
                break;
            case 5:
                return_name = "arena_rank_symbol_03_a";
                break;
            case 6:
                return_name = "arena_rank_symbol_03_b";
                break;
            case 7:
                return_name = "arena_rank_symbol_03_c";
                break;
            case 8:
                return_name = "arena_rank_symbol_04_a";
                break;
            case 9:
                return_name = "arena_rank_symbol_04_b";
                break;
            case 10:
                return_name = "arena_rank_symbol_04_c";
                break;
            case 11:
                return_name = "arena_rank_symbol_05_a";
                break;
            case 12:
                return_name = "arena_rank_symbol_05_b";
                break;
            case 13:
                return_name = "arena_rank_symbol_05_c";
                break;
            case 14:
                return_name = "arena_rank_symbol_06";
                break;
            // Any type outside 1 to 14, including 0, falls back to the same sprite as type 1.
            default:
                return_name = "arena_rank_symbol_01";
                break;
        }

        return return_name;

    }

    /// <summary>
    /// Sends one arena top info request and reports its outcome through connect_end_ and
    /// connect_error_.
    /// </summary>
    IEnumerator ConnectCoroutine()
    {
        arenaGetTopInfoAPI listAPI = new arenaGetTopInfoAPI();

        // Both flags are cleared before the request so the waiting loop in GetRewardCoroutine does
        // not see a previous attempt's result.
        this.connect_end_ = false;
        this.connect_error_ = false;

        listAPI.Request();

        while (true)
        {
            if (listAPI.is_end)
            {
                break;
            }
            yield return null;
        }

        // The loading animation is stopped on both the error and the success path, and
        // connect_end_ is set last in each.
        if (listAPI.is_error)
        {
            StopLoadingAnim();

            this.connect_end_ = true;
            this.connect_error_ = true;

            yield break;
        }

        StopLoadingAnim();

        this.connect_end_ = true;
        this.connect_error_ = false;

        yield return null;

    }

    /// <summary>
    /// Logs the current button state, then switches it to Off while the loading animation plays.
    /// </summary>
    void PlayLoadingAnim()
    {

        Debug.Log("GameSystem.instance.button_system.state " + GameSystem.instance.button_system.state);

        GameSystem.instance.loading.play();
        GameSystem.instance.button_system.state = ButtonState.Off;

    }

    /// <summary>
    /// Sets the button state to All rather than to the value that was logged in PlayLoadingAnim.
    /// </summary>
    void StopLoadingAnim()
    {
        GameSystem.instance.loading.end();
        GameSystem.instance.button_system.state = ButtonState.All;
    }

}
