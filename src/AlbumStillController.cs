/*
 * Shows one still full-screen when spawned and, for speed-run stills, also starts the adventure
 * played over it. OnSpawned marks the album as having a still open, spawns the still viewer from
 * the Menu pool and hands it OpenCallBack and CloseStill. For category 2 it turns on the adventure
 * controller, points the shared adventure data at the still's speed-run file and wakes the start
 * button. OpenCallBack then blocks the still's collider and signals StillReady. CloseStill moves
 * the menu on, and a frame later normal input returns and the back key is popped.
 */
using System.Collections;
using UnityEngine;
using Common.UI;

/// <summary>
/// サムネイルコントロールクラス
/// </summary>
public class AlbumStillController : MenuPrefabBase
{
    #region private 変数--------------------------
    private AlbumMain main_ = null;
    private PoolSystem pool_ = null;
    private Transform spawn_ = null;
    #endregion

    #region シリアライズ変数---------------------
    [SerializeField]
    private Transform spawn_prefab_ = null;
    #endregion

    //=============================================================
    // spawning method
    //=============================================================
    void OnSpawned()
    {
        //-----main initialize
        main_ = GameObject.Find("AlbumMain").GetComponent<AlbumMain>();
        // Blocks plate presses in AlbumPlateManager until OnDespawned clears the flag.
        main_.is_still_open = true;

        pool_ = GameSystem.instance.pool_system;


        transform.parent = main_.still_parent_;

        //----find thumbnail data
        StillData data = main_.still_data_.Find(_s => _s.still_id_ == main_.still_id_);

        // data comes from the lookup by AlbumMain.still_id_ just above and must match an entry,
        // because its still_id_ is passed to the viewer.
        spawn_ = pool_.Spawn("Menu", spawn_prefab_, Vector3.zero, Quaternion.identity, this.transform);
        spawn_.localPosition = Vector3.zero;
        spawn_.localScale = Vector3.one;

        //----spawn thumbnail set
        StillController cs = spawn_.GetComponent<StillController>();
        cs.SetAssetName(data.still_id_, OpenCallBack, CloseStill, true);

        //----speed run thumbnail spawn
        if (main_.category_ == 2)
        {
            //----adventure spawn
            main_.adventure_state_.gameObject.SetActive(true);

            GameSystem game_system = GameSystem.instance;
            DataSystem data_system = game_system.data_system;
            AdventureDataSystem adventure_data_system = data_system.adventure_data_system;
            adventure_data_system.adventure_path = "data/still/speedrun/";
            // e.g. still id 5 gives data/still/speedrun/still_speedrun_5.event.
            adventure_data_system.adventure_file = "still_speedrun_" + main_.still_id_ + ".event";
            //------check ExistsDirectory
            if (UtilityIO.Directory.IsExists(UtilityIO.getLocalPath() + adventure_data_system.adventure_path) == false)
            {
                // Creates the local folder for that path if it doesn't exist yet.
                System.IO.Directory.CreateDirectory(UtilityIO.getLocalPath() + adventure_data_system.adventure_path);
            }
            //----spawn collider
            spawn_.GetComponentInChildren<BoxCollider>().enabled = false;
            // The still's collider has just been switched off for the adventure, and the End state
            // turns it back on; the start button is spawned here or re-enabled.
            main_.adventure_state_.GetComponent<AlbumAdventureStateCtrl>().AwakeStartButton();
        }
    }

    private void OpenCallBack()
    {
        if (main_.category_ != 2)
        {
            GameSystem.instance.button_system.state = ButtonState.All;

            //バックキープッシュ
            GameSystem.instance.button_system.back_key.Push(() =>
            {
                // The back key closes the still by pressing its screen collider and then disables
                // itself; CloseStill pops it later.
                gameObject.GetComponentInChildren<StillController>().PushScreenCollider();
                GameSystem.instance.button_system.back_key.enabled = false;
            });
            GameSystem.instance.button_system.back_key.enabled = true;
        }
        else
        {
            //train
            SetColliderEnabled(false);
            // Speed-run stills keep the collider off and let the adventure take over instead of
            // the back key.
            main_.adventure_state_.adventure_main.StillReady();
        }
    }
    //スチル見れるようにする(トレイン用)
    public void SetColliderEnabled(bool collider_enabled)
    {
        spawn_.GetComponentInChildren<BoxCollider>().enabled = collider_enabled;
    }

    //画面閉じた時
    private void CloseStill()
    {
        NextState("PushStillArea");
        GameSystem.instance.coroutine_manager.Run(SetStillEndButtonState());
    }

    //１フレームあけてボタンを通常状態に戻す
    private IEnumerator SetStillEndButtonState()
    {
        // Waits one frame before input and the back key are restored.
        yield return null;
        GameSystem.instance.button_system.state = ButtonState.Normal;
        GameSystem.instance.button_system.back_key.enabled = true;
        GameSystem.instance.button_system.back_key.Pop();
    }

    //=============================================================
    // finalizeing method.
    //=============================================================
    void OnDespawned()
    {
        if (spawn_ != null)
        {
            pool_.Despawn("Menu", spawn_, 0.0f);
        }
        main_.is_still_open = false;
    }
}
