/*
 * Builds a paged, auto-advancing banner carousel from the menu banner info and a row of page
 * markers that highlight the banner on screen. Start hooks the scroll view's drag callbacks,
 * copies the banner info into parameter objects and starts SpawnPlate, which creates one plate per
 * banner, waiting for each to load, then one page marker per plate. Update counts frames while no
 * drag is active and advances the page when the count reaches the limit, wrapping to the first
 * banner. Dragging pauses the count, and when scrolling stops the page nearest the scroll position
 * is snapped to and highlighted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using WebClient.Struct;

//ピックアップ画面
public class HomeBanner : MenuPrefabBase
{

    /// <summary>
    /// Counted in Update frames, not seconds, so the real interval depends on frame rate.
    /// </summary>
    private const int PICKUP_CHANGE_TIME = 100;

    private PoolSystem pool_ = null;

    //バナー
    [SerializeField]
    private UIGrid banner_grid_ = null;
    [SerializeField]
    private Transform banner_parent_ = null;
    [SerializeField]
    private Transform banner_prefab_ = null;
    /// <summary>
    /// Built by SetBannerData from the menu banner info; banner_list_ gets one loaded plate per
    /// entry, in the same order.
    /// </summary>
    private List<HomeBannerPlateParam> banner_param_list_ = new List<HomeBannerPlateParam>();
    private List<HomeBannerPlate> banner_list_ = new List<HomeBannerPlate>();

    [SerializeField]
    private UIGrid banner_page_grid_ = null;
    [SerializeField]
    private Transform banner_page_parent_ = null;
    [SerializeField]
    private Transform banner_page_prefab_ = null;
    private List<HomeBannerPagePlate> banner_page_list_ = new List<HomeBannerPagePlate>();

    [SerializeField]
    private Transform scroll_list_ = null;
    [SerializeField]
    private UICenterOnChild banner_scroll_spring_ = null;
    [SerializeField]
    private MenuDragScrollView drag_view_ = null;

    private bool banner_stop_ = false;  //移動中
    private int banner_time = 0;       //自動移動時間
    private int now_banner_page_ = 0;   //現在表示中のバナーページ番号
    private List<BoxCollider> banner_collider_list_ = new List<BoxCollider>();

    void Start()
    {

        this.pool_ = GameSystem.instance.pool_system;

        //ピックアップドラッグ
        this.drag_view_.scrollView.onDragStarted = this.OnDragStarted;
        // When the scroll stops moving, OnMoveEndPickup picks the page under the scroll position
        // and resumes auto-advance.
        this.drag_view_.scrollView.onDragFinished = this.OnDragFinished;
        this.drag_view_.scrollView.onStoppedMoving = this.OnMoveEndPickup;

        this.banner_collider_list_.Clear();

        //バナー
        SetBannerData();

        // With no banner info, no plates are spawned, and NextBannerPage then does nothing because
        // banner_list_ stays empty.
        if (this.banner_param_list_.Count > 0)
        {
            this.banner_list_.Clear();

            GameSystem.instance.coroutine_manager.Run(this.SpawnPlate());
        }
    }

    /// <summary>
    /// Plates are created one per frame and each is awaited until its texture is loaded, so
    /// banner_list_ grows only with loaded plates.
    /// </summary>
    IEnumerator SpawnPlate()
    {
        int count = 0;
        foreach (HomeBannerPlateParam param in this.banner_param_list_)
        {

            Transform t = this.pool_.Spawn("Menu", this.banner_prefab_, new Vector3(), new Quaternion(), this.banner_parent_);
            // Initial spacing of 500 per index, for example -1000 for the third plate, before the
            // grid repositions them.
            t.localPosition = new Vector3(count * -500, 0, 0);
            t.localScale = new Vector3(1, 1, 1);

            HomeBannerPlate plate = t.GetComponent<HomeBannerPlate>();
            plate.SetPlateData(param.banner_name_, param.jump_scene_);

            while (!plate.load_ok)
            {
                yield return null;
            }

            BoxCollider collider = t.GetComponent<BoxCollider>();
            this.banner_collider_list_.Add(collider);
            this.banner_list_.Add(plate);

            count++;
            yield return null;
        }
        // The grid lays the plates out only after all of them are spawned.
        banner_grid_.Reposition();

        //ページ
        this.banner_page_list_.Clear();
        // One page marker per loaded plate, all dark until SetViewPage(0) lights the first.
        for (int c = 0; c < this.banner_list_.Count; c++)
        {
            Transform t = this.pool_.Spawn("Menu", this.banner_page_prefab_, new Vector3(), new Quaternion(), this.banner_page_parent_);
            t.localPosition = new Vector3(0, 0, 0);
            t.localScale = new Vector3(1, 1, 1);

            HomeBannerPagePlate banner_page = t.GetComponent<HomeBannerPagePlate>();
            banner_page.SetPageOn(false);
            this.banner_page_list_.Add(banner_page);
        }

        banner_page_grid_.Reposition();

        this.SetViewPage(0);
    }

    void SetBannerData()
    {
        int count = 0;
        MenuSystem menu_system = GameSystem.instance.data_system.menu_system;

        this.banner_param_list_.Clear();
        foreach (BannerInfo in_banner in menu_system.banner_info)
        {
            HomeBannerPlateParam home_banner_param = new HomeBannerPlateParam();
            // Ids are 1-based in the order of the menu banner info.
            home_banner_param.banner_id_ = count + 1;
            home_banner_param.banner_name_ = in_banner.banner_name;
            home_banner_param.jump_scene_ = in_banner.jump_scene;

            this.banner_param_list_.Add(home_banner_param);
            count++;
        }

    }

    /// <summary>
    /// Returns every spawned plate and page marker to the "Menu" pool.
    /// </summary>
    public void OnDestroy()
    {
        if (this.pool_ != null)
        {
            if (this.banner_list_ != null)
            {
                foreach (HomeBannerPlate plate in this.banner_list_)
                {
                    this.pool_.Despawn("Menu", plate.transform);
                }
                this.banner_list_.Clear();
            }

            if (this.banner_page_list_ != null)
            {
                foreach (HomeBannerPagePlate page in this.banner_page_list_)
                {
                    this.pool_.Despawn("Menu", page.transform);
                }
                this.banner_page_list_.Clear();
            }
        }
    }

    /// <summary>
    /// Lights the marker whose index equals the argument and darkens the rest; an out-of-range
    /// index leaves all markers dark.
    /// </summary>
    public void SetViewPage(int in_view_page)
    {
        int count = 0;
        foreach (HomeBannerPagePlate page in this.banner_page_list_)
        {

            if (count == in_view_page)
            {
                page.SetPageOn(true);
            }
            else
            {
                page.SetPageOn(false);
            }

            count++;
        }
    }

    //ページを進める
    private void NextBannerPage()
    {
        // Wraps around; with three banners, page 2 advances to 0.
        if (this.banner_list_.Count > 0)
        {
            this.now_banner_page_++;
            if (this.now_banner_page_ >= this.banner_list_.Count)
            {
                this.now_banner_page_ = 0;
            }
            this.SetBannerPage(this.now_banner_page_);
        }
    }

    //今のページを判定
    private void SetBannerPage()
    {
        // Page i is centred at x = -580 * i and matches within 260 either side; for example x =
        // -600 falls in -840..-320, so page 1 is chosen. If no page matches, the current page is
        // kept and nothing is recentred.
        int count = 0;
        Vector3 pos = this.scroll_list_.localPosition;
        for (int c = 0; c < this.banner_list_.Count; c++)
        {
            float page = count * -580.0f;

            if ((page - 260.0f <= pos.x) && (pos.x <= page + 260.0f))
            {
                this.now_banner_page_ = count;
                this.SetBannerPage(this.now_banner_page_);
                break;
            }
            count++;
        }
    }

    /// <summary>
    /// Centres the scroll view on the plate at that index and updates the markers to match.
    /// </summary>
    private void SetBannerPage(int in_page)
    {
        this.banner_scroll_spring_.CenterOn(this.banner_list_[in_page].transform);
        this.SetViewPage(in_page);
    }

    public void SetCollider(bool value)
    {
        foreach (BoxCollider collider in this.banner_collider_list_)
        {
            collider.enabled = value;
        }
    }


    /// <summary>
    /// Resets the timer and pauses auto-advance for the whole drag, so a page change can't happen
    /// mid-drag.
    /// </summary>
    private void OnDragStarted()
    {

        this.banner_time = 0;
        this.banner_stop_ = true;
    }
    private void OnDragFinished()
    {
        this.banner_time = 0;
    }

    /// <summary>
    /// Auto-advance resumes only here, after movement stops, not when the drag ends.
    /// </summary>
    private void OnMoveEndPickup()
    {

        this.banner_time = 0;
        this.banner_stop_ = false;
        this.SetBannerPage();
    }

    void Update()
    {

        if (!this.banner_stop_)
        {
            this.banner_time += 1;
        }

        // After 100 frames without a drag, the page advances and the count restarts.
        if (this.banner_time >= PICKUP_CHANGE_TIME)
        {
            this.banner_time = 0;
            //ページを進める
            this.NextBannerPage();
        }

    }

    /// <summary>
    /// Per-banner data copied from the menu banner info before the plates are spawned.
    /// </summary>
    public class HomeBannerPlateParam
    {
        public int banner_id_ = 0;
        public string banner_name_ = string.Empty;
        public string jump_scene_ = string.Empty;
    }


}

//ページプレート
public class HomeBannerPagePlate : MenuPrefabBase
{

    [SerializeField]
    private UISprite page_ = null;

    /// <summary>
    /// The current page marker is drawn white and the others black.
    /// </summary>
    public void SetPageOn(bool in_on)
    {

        Color page_color;
        if (in_on)
        {
            page_color = new Color(1, 1, 1);
        }
        else
        {
            page_color = new Color(0, 0, 0);
        }

        this.page_.color = page_color;

    }


}



//バナープレート
public class HomeBannerPlate : MenuPrefabBase
{

    private bool load_ok_ = false;

    [SerializeField]
    private AssetBundleSprite asset_ = null;
    [SerializeField]
    private UITexture texture_ = null;
    private string banner_name_ = string.Empty;
    private string jump_scene_ = string.Empty;

    /// <summary>
    /// Polled by HomeBanner.SpawnPlate before it moves to the next plate.
    /// </summary>
    public bool load_ok { get { return this.load_ok_; } }

    void Start()
    {
        this.load_ok_ = false;
    }

    public void SetPlateData(string in_file_name, string in_jump_scene)
    {

        this.banner_name_ = in_file_name;
        this.jump_scene_ = in_jump_scene;
        // With an empty name there is nothing to fetch, so the plate is marked loaded at once.
        if (this.banner_name_ != string.Empty)
        {
            this.SetBanner(this.banner_name_);
        }
        else
        {
            this.load_ok_ = true;    //読み込み不要
        }
    }

    //バナー設定
    public void SetBanner(string in_filename)
    {
        this.load_ok_ = false;
        // Loads from the "hometop" bundle; SetBannerEnd runs as the callback when the texture
        // arrives.
        this.asset_.LoadTexture("AssetBundle/Banner/", "hometop", in_filename, false, this.SetBannerEnd);
    }

    /// <summary>
    /// Sizes the UITexture to the loaded texture's pixel dimensions before marking the plate as
    /// loaded.
    /// </summary>
    private void SetBannerEnd()
    {
        this.texture_.width = this.texture_.mainTexture.width;
        this.texture_.height = this.texture_.mainTexture.height;

        this.load_ok_ = true;    //読み込み完了
    }

    /// <summary>
    /// Does nothing when the banner has no jump scene; otherwise it plays a sound and passes the
    /// scene name to HomeUIManager.NextState.
    /// </summary>
    private void PushBanner()
    {

        if (this.jump_scene_ != string.Empty)
        {

            GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");

            // The manager is found by GameObject name each time, so the scene must contain an
            // object named "HomeUIManager".
            HomeUIManager home_ui_manager = GameObject.Find("HomeUIManager").GetComponent<HomeUIManager>();
            home_ui_manager.NextState(this.jump_scene_);
        }
    }

}
