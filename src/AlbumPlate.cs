/*
 * Defines the per-still record and the scrolling plate that shows it. SetStillData fills a plate
 * from a StillData record. A still_fig_ of "0" marks a locked still, shown with a generic title,
 * no NEW icon and its collider off. Otherwise the title key comes from still_id_ and the NEW icon
 * follows is_new_. Presses go back through the stored callback together with the plate and its
 * data.
 */
using Common.UI;
using UnityEngine;

/// <summary>
/// サムネイルデータクラス
/// </summary>
public class StillData
{
    #region 変数----------------------
    public int still_id_ = 0;
    /// <summary>
    /// Parsed as an int by the plate, so it must be numeric; it also forms the thumbnail file name.
    /// </summary>
    public string still_fig_ = string.Empty;
    public int still_type_ = 0;
    /// <summary>
    /// A value of 1 shows the NEW icon; RemoveNewIcon sets it back to 0.
    /// </summary>
    public int is_new_ = 0;
    public string flaver_text_ = string.Empty;
    /// <summary>
    /// Read by AlbumStillCount, which takes the lowest value up to 100.
    /// </summary>
    public int next_open_ = 0;
    /// <summary>
    /// Used by AlbumPlateManager as this record's index in AlbumMain.still_data_.
    /// </summary>
    public int select_id_ = 0;
    #endregion
}

/// <summary>
/// サムネイルプレートクラス
/// </summary>
public class AlbumPlate : MonoBehaviour
{
    #region public 変数--------------------------
    //シリアライズ-----------------------
    [SerializeField]
    private UITexture thumbnail_texture_ = null;

    [SerializeField]
    private AssetBundleThumbnail asset_bundle_thumbnail_ = null;

    [SerializeField]
    private GameObject new_icon_ = null;

    [SerializeField]
    private BoxCollider collider_ = null;

    [SerializeField]
    private LocalizeUILabel title_localize_label = null;

    [SerializeField]
    private LocalizeUILabel open_condition_localize_label = null;

    #endregion

    #region private 変数-------------------------

    private AlbumPlateCallBack call_back_ = null;
    private StillData still_data_ = null;
    private string file_name_ = string.Empty;

    #endregion

    #region public method-----------------------------------
    /// <summary>
    /// プレートに入れるデータ
    /// </summary>
    /// <param name="data">サムネイルデータ</param>
    /// <param name="call_back">サムネイル押された時の動作</param>
    public void SetStillData(StillData data, AlbumPlateCallBack call_back)
    {
        still_data_ = data;
        call_back_ = call_back;
        // Clears the texture first so a reused plate doesn't show its previous still while the new
        // one loads.
        thumbnail_texture_.mainTexture = null;
        //スチルが開放されているか
        if (int.Parse(still_data_.still_fig_) != 0)
        {
            collider_.enabled = true;
            //未開放以外ならタイトル設定
            title_localize_label.Key = "album_still_title_" + still_data_.still_id_.ToString();
            
            //開放されているスチルが新規ならアイコンを表示
            if (still_data_.is_new_ == 1)
            {
                new_icon_.SetActive(true);
            }
            else
            {
                new_icon_.SetActive(false);
            }
        }
        else
        {
            title_localize_label.Key = "album_still_title_not_open";
            collider_.enabled = false;
            new_icon_.SetActive(false);
        }

        // Built for locked stills too, e.g. still_fig_ "12" gives still_s_12 and a locked still
        // gives still_s_0.
        file_name_ = "still_s_" + still_data_.still_fig_;
        //サムネイル画像をアクティブにする
        asset_bundle_thumbnail_.gameObject.SetActive(true);

        open_condition_localize_label.Key = "album_still_open_condition_" + still_data_.still_id_.ToString();
        asset_bundle_thumbnail_.file_name_ = file_name_;
        asset_bundle_thumbnail_.LoadTexture();
    }

    /// <summary>
    /// プレートが押された時の動作
    /// </summary>
    public void PushThumbnail()
    {
        if (call_back_ != null)
        {
            call_back_(this, still_data_);
        }
    }

    /// <summary>
    /// プレートNEWアイコン削除
    /// </summary>
    public void RemoveNewIcon()
    {
        // Clears the flag on the shared StillData as well, so the icon stays off when the scroll
        // refills this plate.
        still_data_.is_new_ = 0;
        new_icon_.SetActive(false);
    }
    #endregion------------------------------------



    #region unity methods-----------------------

    //オブジェクトdespawn時に再利用するために非アクティブにしてあげる
    private void OnDespawned()
    {
        // Hidden on despawn; SetStillData turns it back on.
        asset_bundle_thumbnail_.gameObject.SetActive(false);


    }
    #endregion-----------------------
}
