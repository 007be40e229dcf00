using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using Tutorial;
using UnityEngine;

/// <summary>
/// ゲーム本体.
/// </summary>
public class GameSystem : MonoBehaviour
{
    /// <summary>
    /// The instance.
    /// </summary>
    static GameSystem instance_;

    /// <summary>
    /// The initialized.
    /// </summary>
    bool initialized_;
    CoroutineManager coroutine_manager_;
    string app_version_ = "1.0.0";

    /// <summary>
    /// The debug input system.
    /// </summary>
    [SerializeField]
    DebugInputSystem debug_input_system_;
    /// <summary>
    /// The data system.
    /// </summary>
    [SerializeField]
    DataSystem data_system_;
    /// <summary>
    /// The API manager.
    /// </summary>
    [SerializeField]
    APIManager api_manager_;
    /// <summary>
    /// The pool system.
    /// </summary>
    [SerializeField]
    PoolSystem pool_system_;
    /// <summary>
    /// The popup system.
    /// </summary>
    [SerializeField]
    PopupSystem popup_system_;
    /// <summary>
    /// The assets data load.
    /// </summary>
    [SerializeField]
    AssetsDataLoad assets_data_load_;
    /// <summary>
    /// The sound control.
    /// </summary>
    [SerializeField]
    SoundCtrl sound_ctrl_;
    /// <summary>
    /// The text manager.
    /// </summary>
    [SerializeField]
    TextManager text_manager_;
    /// <summary>
    /// The common resources.
    /// </summary>
    [SerializeField]
    CharacterCommonResources common_resources_;
    /// <summary>
    /// The texture load manager.
    /// </summary>
    [SerializeField]
    TextureLoadManager texture_load_manager_;
    /// <summary>
    /// The button system.
    /// </summary>
    ButtonSystem button_system_ = new ButtonSystem();
    /// <summary>
    /// The button manager.
    /// </summary>
    [SerializeField]
    ButtonManager button_manager_;
    /// <summary>
    /// The fade.
    /// </summary>
    [SerializeField]
    Fade fade_;
    /// <summary>
    /// The downloading.
    /// </summary>
    [SerializeField]
    Downloading downloading_;
    /// <summary>
    /// The now loading.
    /// </summary>
    [SerializeField]
    Loading loading_;
    /// <summary>
    /// The sound object.
    /// </summary>
    [SerializeField]
    GameObject sound_obj_;
    /// <summary>
    /// The system U.
    /// </summary>
    [SerializeField]
    GameObject syste_UI_;
    /// <summary>
    /// The damage render prefab.
    /// </summary>
    [SerializeField]
    GameObject damage_render_prefab_;
    /// <summary>
    /// The animation prefab.
    /// </summary>
    [SerializeField]
    GameObject animation_prefab_;
    /// <summary>
    /// The tutorial system.
    /// </summary>
    [SerializeField]
    TutorialSystem tutorial_system_;
    /// <summary>
    /// The purchase system.
    /// </summary>
    [SerializeField]
    PurchaseSystem purchase_system_;
    /// <summary>
    /// The WebView to show user any info.
    /// </summary>
    [SerializeField]
    WebViewSystem web_view_;

    /// <summary>
    /// The inherit system.
    /// </summary>
    [SerializeField]
    InheritSystem inherit_system_;

    /// <summary>
    /// Gets the scene control.
    /// </summary>
    /// <value>The scene control.</value>
    public SceneCtrl scene_ctrl
    {
        // This reads through tutorial_system_, so it throws if that serialized reference is not
        // assigned.
        get { return tutorial_system_.scene_ctrl; }
    }

    /// <summary>
    /// Gets the button system.
    /// </summary>
    /// <value>The button system.</value>
    public ButtonSystem button_system
    {
        get { return button_system_; }
    }

    /// <summary>
    /// The game center.
    /// </summary>
    GameCenter game_center_ = new GameCenter();
    /// <summary>
    /// Gets the game center.
    /// </summary>
    /// <value>The game center.</value>
    public GameCenter game_center
    {
        get { return game_center_; }
    }

    /// <summary>
    /// The compress.
    /// </summary>
    Compress compress_ = new Compress();
    /// <summary>
    /// Gets the compress.
    /// </summary>
    /// <value>The compress.</value>
    public Compress compress
    {
        get { return compress_; }
    }

    /// <summary>
    /// Gets the button manager.
    /// </summary>
    /// <value>The button manager.</value>
    public ButtonManager button_manager
    {
        get { return button_manager_; }
    }

    /// <summary>
    /// Gets the fade.
    /// </summary>
    /// <value>The fade.</value>
    public Fade fade
    {
        get { return fade_; }
    }

    /// <summary>
    /// Gets the data system.
    /// </summary>
    /// <value>The data system.</value>
    public DataSystem data_system
    {
        get { return data_system_; }
    }

    /// <summary>
    /// Gets the assets data load.
    /// </summary>
    /// <value>The assets data load.</value>
    public AssetsDataLoad assets_data_load
    {
        get { return assets_data_load_; }
    }

    /// <summary>
    /// Gets the downloading.
    /// </summary>
    /// <value>The downloading.</value>
    public Downloading downloading
    {
        get { return downloading_; }
    }

    /// <summary>
    /// Gets the loading.
    /// </summary>
    /// <value>The loading.</value>
    public Loading loading
    {
        get { return loading_; }
    }

    /// <summary>
    /// Gets the API manager.
    /// </summary>
    /// <value>The API manager.</value>
    public APIManager api_manager
    {
        get { return api_manager_; }
    }

    /// <summary>
    /// Gets the pool system.
    /// </summary>
    /// <value>The pool system.</value>
    public PoolSystem pool_system
    {
        get { return pool_system_; }
    }

    /// <summary>
    /// Gets the sound control.
    /// </summary>
    /// <value>The sound control.</value>
    public SoundCtrl sound_ctrl
    {
        get { return sound_ctrl_; }
    }

    /// <summary>
    /// Gets the text manager.
    /// </summary>
    /// <value>The text manager.</value>
    public TextManager text_manager
    {
        get { return text_manager_; }
    }

    /// <summary>
    /// Gets the common resources.
    /// </summary>
    /// <value>The common resources.</value>
    public CharacterCommonResources common_resources
    {
        get { return common_resources_; }
    }

    /// <summary>
    /// Gets the texture load manager.
    /// </summary>
    /// <value>The texture load manager.</value>
    public TextureLoadManager texture_load_manager
    {
        get { return texture_load_manager_; }
    }

    /// <summary>
    /// Gets the popup system.
    /// </summary>
    /// <value>The popup system.</value>
    public PopupSystem popup_system
    {
        get { return popup_system_; }
    }

    /// <summary>
    /// Gets the animation prefab.
    /// </summary>
    /// <value>The animation prefab.</value>
    public GameObject animation_prefab
    {
        get { return animation_prefab_; }
    }

    /// <summary>
    /// Gets the sound object.
    /// </summary>
    /// <value>The sound object.</value>
    public GameObject sound_obj
    {
        get { return sound_obj_; }
    }

    /// <summary>
    /// Gets the system user interface.
    /// </summary>
    /// <value>The system U.</value>
    public GameObject syste_UI
    {
        get { return syste_UI_; }
    }

    /// <summary>
    /// Gets the tutorial system.
    /// </summary>
    /// <value>The tutorial system.</value>
    public TutorialSystem tutorial_system
    {
        get { return tutorial_system_; }
    }

    /// <summary>
    /// Gets the purchase system.
    /// </summary>
    /// <value>The purchase system.</value>
    public PurchaseSystem purchase_system
    {
        get { return purchase_system_; }
    }

    /// <summary>
    /// Gets the web view system.
    /// </summary>
    /// <value>The web view system.</value>
    public WebViewSystem web_view_system
    {
        get { return web_view_; }
    }

    /// <summary>
    /// Gets the inherit system.
    /// </summary>
    /// <value>The inherit system.</value>
    public InheritSystem inherit_system
    {
        get { return inherit_system_; }
    }

    /// <summary>
    /// The push information.
    /// </summary>
    [SerializeField]
    PushInfo push_info_;
    /// <summary>
    /// Gets the push information.
    /// </summary>
    /// <value>The push information.</value>
    public PushInfo push_info
    {
        get { return push_info_; }
    }

    /// <summary>
    /// The home resources manager.
    /// </summary>
    [SerializeField]
    HomeResourcesManager home_resources_manager_;
    /// <summary>
    /// Gets the home resources manager.
    /// </summary>
    /// <value>The home resources manager.</value>
    public HomeResourcesManager home_resources_manager
    {
        get { return home_resources_manager_; }
    }

    /// <summary>
    /// The version data ctrl.
    /// </summary>
    [SerializeField]
    VersionDataCtrl version_data_ctrl_;
    /// <summary>
    /// Gets the version data ctrl.
    /// </summary>
    /// <value>The version data ctrl.</value>
    public VersionDataCtrl version_data_ctrl
    {
        get { return version_data_ctrl_; }
    }

    /// <summary>
    /// The resources system.
    /// </summary>
    [SerializeField]
    ResourcesSystem resources_system_;
    /// <summary>
    /// Gets the resources system.
    /// </summary>
    /// <value>The resources system.</value>
    public ResourcesSystem resources_system
    {
        get { return resources_system_; }
    }

    /// <summary>
    /// The emotional manager.
    /// </summary>
    [SerializeField]
    EmotionalManager emotional_manager_;
    /// <summary>
    /// Gets the emotional manager.
    /// </summary>
    /// <value>The emotional manager.</value>
    public EmotionalManager emotional_manager
    {
        get { return emotional_manager_; }
    }
    /// <summary>
    /// The debug text box render.
    /// </summary>
    DebugTextBoxRender debug_text_box_render_;
    /// <summary>
    /// Gets the debug text box render.
    /// </summary>
    /// <value>The debug text box render.</value>
    public DebugTextBoxRender debug_text_box_render
    {
        get { return debug_text_box_render_; }
    }

    /// <summary>
    /// The thread system.
    /// </summary>
    [SerializeField]
    ThreadSystem thread_system_;
    /// <summary>
    /// The thread file ctrl.
    /// </summary>
    [SerializeField]
    ThreadFileCtrl thread_file_ctrl_;
    /// <summary>
    /// The thread json ctrl.
    /// </summary>
    [SerializeField]
    ThreadJsonCtrl thread_json_ctrl_;
    /// <summary>
    /// The instantiate system.
    /// </summary>
    [SerializeField]
    InstantiateSystem instantiate_system_;
    /// <summary>
    /// The loading tips.
    /// </summary>
    [SerializeField]
    LoadingTipsCtrl loading_tips_ctrl_;
    /// <summary>
    /// The tips data.
    /// </summary>
    [SerializeField]
    TipsData tips_data_;
    /// <summary>
    /// The now loading.
    /// </summary>
    [SerializeField]
    NowLoading now_loading_;
    /// <summary>
    /// The loading gauge.
    /// </summary>
    [SerializeField]
    LoadingGauge loading_gauge_;
    /// <summary>
    /// The loading member ctrl.
    /// </summary>
    [SerializeField]
    LoadingMemberCtrl loading_member_ctrl_;
    /// <summary>
    /// The block UI.
    /// </summary>
    [SerializeField]
    ConnectingCtrl connecting_ctrl_;
    /// <summary>
    /// The battle calculation thread system.
    /// </summary>
    [SerializeField]
    BattleCalculationSystem battle_calculation_system_;
    /// <summary>
    /// The fade effect ctrl.
    /// </summary>
    [SerializeField]
    FadeEffectCtrl fade_effect_ctrl_;
    /// <summary>
    /// The backup system.
    /// </summary>
    [SerializeField]
    BackupSystem backup_system_;


    /// <summary>
    /// The google play system.
    /// </summary>
    [SerializeField]
    GooglePlaySystem google_play_system_;

    /// <summary>
    /// The net ctrl.
    /// </summary>
    [SerializeField]
    NetCtrl net_ctrl_;

    /// <summary>
    /// The thread api encryption ctrl.
    /// </summary>
    [SerializeField]
    ThreadEncryptionCtrl thread_api_encryption_ctrl_;
    /// <summary>
    /// The tutorial data ctrl.
    /// </summary>
    [SerializeField]
    TutorialDataCtrl tutorial_data_ctrl_;


    [SerializeField]
    GameObject FPS_prefab_;
    [SerializeField]
    GameObject memory_prefab_;

    GameObject FPS_;
    GameObject memory_;
    bool FPS_on_;
    bool memory_on_;

	public int thread_count_;
	public float time_start_;
	public float time_end_;

    List<string> quality_names_list = new List<string>();




    /// <summary>
    /// Gets the thread system.
    /// </summary>
    /// <value>The thread system.</value>
    public ThreadSystem thread_system
    {
        get { return thread_system_; }
    }

    /// <summary>
    /// Gets the thread file ctrl.
    /// </summary>
    /// <value>The thread file ctrl.</value>
    public ThreadFileCtrl thread_file_ctrl
    {
        get { return thread_file_ctrl_; }
    }

    /// <summary>
    /// Gets the thread json ctrl.
    /// </summary>
    /// <value>The thread json ctrl.</value>
    public ThreadJsonCtrl thread_json_ctrl
    {
        get { return thread_json_ctrl_; }
    }

    /// <summary>
    /// Gets the instantiate system.
    /// </summary>
    /// <value>The instantiate system.</value>
    public InstantiateSystem instantiate_system
    {
        get { return instantiate_system_; }
    }

    /// <summary>
    /// Gets the coroutine manager.
    /// </summary>
    /// <value>The coroutine manager.</value>
    public CoroutineManager coroutine_manager
    {
        get { return coroutine_manager_; }
    }

    /// <summary>
    /// Gets the backup system.
    /// </summary>
    /// <value>The backup system.</value>
    public BackupSystem backup_system
    {
        get { return backup_system_; }
    }

	/// <summary>
	/// Gets the google play system.
	/// </summary>
	/// <value>The google play system.</value>
	public GooglePlaySystem google_play_system
	{
		get { return google_play_system_; }
	}

    /// <summary>
    /// The app_version.
    /// </summary>
    public string app_version
    {
        get { return app_version_; }
    }

    /// <summary>
    /// Gets the net ctrl.
    /// </summary>
    /// <value>The net ctrl.</value>
    public NetCtrl net_ctrl
    {
        get { return net_ctrl_; }
    }

    /// <summary>
    /// Gets the thread api encryption ctrl.
    /// </summary>
    /// <value>The thread api encryption ctrl.</value>
    public ThreadEncryptionCtrl thread_api_encryption_ctrl
    {
        get { return thread_api_encryption_ctrl_; }
    }

    /// <summary>
    /// Gets the loading tips.
    /// </summary>
    /// <value>The loading tips.</value>
    public LoadingTipsCtrl loading_tips_ctrl
    {
        get { return loading_tips_ctrl_; }
    }

    /// <summary>
    /// Gets the tips data.
    /// </summary>
    /// <value>The tips data.</value>
    public TipsData tips_data
    {
        get { return tips_data_; }
    }
    /// <summary>
    /// Gets the now loading.
    /// </summary>
    /// <value>The now loading.</value>
    public NowLoading now_loading
    {
        get { return now_loading_; }
    }
    /// <summary>
    /// Gets the loading gauge.
    /// </summary>
    /// <value>The loading gauge.</value>
    public LoadingGauge loading_gauge
    {
        get { return loading_gauge_; }
    }

    /// <summary>
    /// Gets the loading member ctrl.
    /// </summary>
    /// <value>The loading member ctrl.</value>
    public LoadingMemberCtrl loading_member_ctrl
    {
        get { return loading_member_ctrl_; }
    }

    /// <summary>
    /// Gets the block UI.
    /// </summary>
    /// <value>The block UI.</value>
    public ConnectingCtrl connecting_ctrl
    {
        get { return connecting_ctrl_; }
    }

    /// <summary>
    /// Gets the tutorial data ctrl.
    /// </summary>
    /// <value>The tutorial data ctrl.</value>
    public TutorialDataCtrl tutorial_data_ctrl
    {
        get { return tutorial_data_ctrl_; }
    }

    /// <summary>
    /// Gets the battle calculation system.
    /// </summary>
    /// <value>The battle calculation system.</value>
    public BattleCalculationSystem battle_calculation_system
    {
        get
        {
            return battle_calculation_system_;
        }
    }

    /// <summary>
    /// Gets the fade effect control.
    /// </summary>
    /// <value>The fade effect control.</value>
    public FadeEffectCtrl fade_effect_ctrl
    {
        get { return fade_effect_ctrl_; }
    }

    /// <summary>
    /// Gets the f ps_prefab.
    /// </summary>
    /// <value>The F P s_prefab.</value>
    public GameObject FPS_prefab
    {
        get { return FPS_prefab_; }
    }

    /// <summary>
    /// Gets the memory prefab.
    /// </summary>
    /// <value>The memory prefab.</value>
    public GameObject memory_prefab
    {
        get { return memory_prefab_; }
    }
    /// <summary>
    /// Gets the damage render prefab.
    /// </summary>
    /// <value>The damage render prefab.</value>
    public GameObject damage_render_prefab
    {
        get { return damage_render_prefab_; }
    }
    /// <summary>
    /// Gets the debug input system.
    /// </summary>
    /// <value>The debug input system.</value>
    public DebugInputSystem debug_input_system
    {
        get { return debug_input_system_; }
    }

    /// <summary>
    /// Gets the f ps_.
    /// </summary>
    /// <value>The F P s_.</value>
    public GameObject FPS
    {
        get { return FPS_; }
    }

    /// <summary>
    /// Gets the memory.
    /// </summary>
    /// <value>The memory.</value>
    public GameObject memory
    {
        get { return memory_; }
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static GameSystem instance
    {
        get { return instance_; }
    }

    /// <summary>
    /// Gets the initialized.
    /// </summary>
    /// <value>The initialized.</value>
    public bool initialized
    {
        get { return initialized_; }
    }


    public bool has_session
    {
        get; set;
    }

    /// <summary>
    /// Init the quality.
    /// </summary>
    void InitQuality()
    {
        // The names are copied once. Calling this a second time would append duplicates and
        // inflate Count, which SetQuality uses as its bound.
        var default_quality_names = QualitySettings.names;
        for (int i = 0; i < default_quality_names.Length; i++)
        {
            quality_names_list.Add(default_quality_names[i]);
        }
    }

    /// <summary>
    /// Sets the frame rate.
    /// </summary>
    /// <param name="frame_rate">Frame rate.</param>
    void SetFrameRate(string frame_rate)
    {
        // int.Parse throws a FormatException on null, empty or non-numeric text, and an
        // OverflowException when the value does not fit in an int.
        Application.targetFrameRate = int.Parse(frame_rate);
    }

    /// <summary>
    /// Sleeps the enable.
    /// </summary>
    /// <param name="set_enable">If set to <c>true</c> enabled.</param>
    public void SleepEnable(bool set_enable)
    {
        // true hands screen dimming back to the OS setting, and false keeps the screen awake until
        // this is called again.
        if (set_enable)
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
        else
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }


    /// <summary>
    /// 画質の変更.
    /// </summary>
    /// <param name="quality"></param>
    public void SetQuality(ImageQuality quality)
    {
        // Only indices that exist in the quality list are applied, and other values are silently
        // ignored. The list is filled in InitializeCoroutine, so calls made before initialization
        // do nothing. The false argument skips expensive changes such as anti-aliasing until the
        // next reload.
        if (quality_names_list.Count >= (int)quality + 1)
        {
            QualitySettings.SetQualityLevel((int)quality, false);
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="GameSystem"/> f ps on.
    /// </summary>
    /// <value><c>true</c> if f ps on; otherwise, <c>false</c>.</value>
    public bool FPS_on
    {
        get
        {
            return FPS_on_;
        }
        set
        {
            FPS_on_ = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="GameSystem"/> memory on.
    /// </summary>
    /// <value><c>true</c> if memory on; otherwise, <c>false</c>.</value>
    public bool memory_on
    {
        get
        {
            return memory_on_;
        }
        set
        {
            memory_on_ = value;
        }
    }

    /// <summary>
    /// Initialize the specified callback.
    /// </summary>
    /// <param name="callback">Callback.</param>
    public static void Initialize(Action callback)
    {
        Debug.Log("GameSystem.Initialize()");

        if (instance_ == null)
        {
            // The prefab must exist at Resources/Prefabs/GameSystem and carry a GameSystem
            // component, otherwise Instantiate or GetComponent fails here.
            UnityEngine.Object obj = Resources.Load("Prefabs/GameSystem");
            GameObject new_obj = Instantiate(obj) as GameObject;
            // DontDestroyOnLoad keeps the single instance alive across scene loads. A second call
            // while instance_ is set does nothing, and its callback is never invoked.
            DontDestroyOnLoad(new_obj);
            new_obj.name = obj.name;

            instance_ = new_obj.GetComponent<GameSystem>();
            // The explicit instance_ qualifier makes this resolve to the inherited MonoBehaviour
            // overload that takes an IEnumerator, not the obsolete string overloads declared
            // below.
            instance_.StartCoroutine(instance_.InitializeCoroutine(callback));
        }
    }

    /// <summary>
    /// 起動直後
    /// </summary>
    void Awake()
    {
        // Logging is switched off before anything else runs, so every Debug.Log call made later,
        // including the ones in Initialize and InitializeCoroutine, produces no output unless
        // something turns the logger back on.
        Debug.logger.logEnabled = false;      // Unityのログを停止

        // 高さが800を超えないように解像度を決定する
        float rate = 800.0f / Screen.height;
        if (rate > 1.0f)
        {
            rate = 1.0f;
        }
        int width = (int)(Screen.width * rate);
        int height = (int)(Screen.height * rate);

        // Screens up to 800 pixels tall keep their native size because rate is capped at 1.0.
        // Taller screens are scaled down with the aspect ratio kept: a 1080x1920 portrait screen
        // gives rate 0.4167, which becomes 450x800. The casts truncate, so a dimension can lose up
        // to one pixel. The last argument is the preferred refresh rate.
        Screen.SetResolution(width, height, true, 15);

        // Only the landscape autorotate flags are set here. Portrait autorotation keeps whatever
        // the player settings define, and AutoRotation then turns among the allowed orientations.
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;       // 縦横自由
    }

    /// <summary>
    /// Called with false when the app returns to the foreground, so every resume counts as a new
    /// install-tracking session on top of the one measured at startup.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
			TuneSDK.Tune.MeasureSession();
        }
    }

    /// <summary>
    /// Initializes the coroutine.
    /// </summary>
    /// <returns>The coroutine.</returns>
    /// <param name="callback">Callback.</param>
    IEnumerator InitializeCoroutine(Action callback)
    {
        // Yielding one frame lets Start and Awake run on the freshly instantiated prefab's
        // components before the serialized subsystems, such as data_system, are used below.
        yield return null;

		string uuid = string.Empty;
        uuid = SystemInfo.deviceUniqueIdentifier;
        // The device id is written into the user parameters before any service starts, so anything
        // that reads user_param.uuid after initialized_ becomes true sees it.
        data_system.user_param.uuid = uuid;
        Debug.Log("UUID:" + uuid);

        Debug.Log("Suiro Init Setting!!");
        SuiroPlugin.Instance.setEnvProd(false);
        SuiroPlugin.Instance.setLocale(data_system.game_param.language);
        SuiroPlugin.Instance.sendUserInfo(string.Empty);

		Debug.Log("Tune.Init!!");
		TuneSDK.Tune.Init("YOUR_TUNE_ADVERTISER_ID", "YOUR_TUNE_CONVERSION_KEY");
		TuneSDK.Tune.AutomateIapEventMeasurement(true);
		TuneSDK.Tune.MeasureSession();

		Debug.Log("Facebook.Init!!");
		// FB.Init returns before the SDK is ready. OnFBInitComplete runs later, possibly after
		// callback has fired, so code run from callback cannot assume Facebook is initialized.
		FB.Init(OnFBInitComplete, OnFBHideUnity, null);
        // coroutine_manager_ stays null until this point. Anything that reads coroutine_manager
        // before initialized becomes true gets null.
        coroutine_manager_ = new CoroutineManager(this);
        InitQuality();
        // initialized_ is set only after every service start and quality setup above has run. If
        // one of them throws, the coroutine stops, initialized stays false and callback is never
        // invoked.
        initialized_ = true;
        if (callback != null)
        {
            callback();
        }
    }
    /// <summary>
    /// Reboot this instance.
    /// </summary>
    public void Reboot()
    {
        // The steps run in order: pooled objects are despawned except the popup, and then the
        // popup system is closed. The session flag is cleared so the next start creates a new
        // session.
        pool_system_.DespawnAllWithoutPopup();
        popup_system.Close();
        tutorial_system_.Reset();
        has_session = false;
        sound_ctrl_.StopBGM();
        sound_ctrl_.StopSE();
        sound_ctrl_.StopVoice();
    }

	void OnFBInitComplete(){
		string log = string.Empty;
        log += "OnFBInitComplete";
        log += " IsLoggedIn=" + FB.IsLoggedIn;
        log += " IsInitialized=" + FB.IsInitialized;
        Debug.Log(log);
	}
	void OnFBHideUnity(bool isGameShown){
		
		Debug.Log("OnFBHideUnity: " + isGameShown);
	}

    #region Obslete
    /// <summary>
    /// Starts the coroutine.
    /// </summary>
    /// <returns>The coroutine.</returns>
    /// <param name="method_name">Method name.</param>
    [System.Obsolete("Use CoroutineManager.Run () instead.")]
    new public Coroutine StartCoroutine(string method_name)
    {
        // These hide MonoBehaviour's string-based StartCoroutine. They always return null without
        // starting anything, so name-based coroutine calls on this type do nothing.
        return null;
    }

    /// <summary>
    /// Starts the coroutine.
    /// </summary>
    /// <returns>The coroutine.</returns>
    /// <param name="method_name">Method name.</param>
    /// <param name="value">Value.</param>
    [System.Obsolete("Use CoroutineManager.Run () instead.")]
    new public Coroutine StartCoroutine(string method_name, object value)
    {
        return null;
    }
    #endregion
}
