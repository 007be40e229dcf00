/*
 * Moves between Unity scenes one at a time and remembers the current, previous and next scene,
 * each with an optional parameter object. setScene records the previous scene and starts
 * sceneCoroutine on the GameSystem instance; while that coroutine runs, coroutine_ is non-null and
 * further setScene calls are refused. A change to a different scene stops pending loads, passes
 * through the Empty scene, clears shared managers and unused assets, and then loads the target,
 * while reloading the current scene skips that clearing. setSceneFade first stops the loading
 * displays and effects and fades to black before its scene change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Facebook.Unity;
using tm.Extensions;

/// <summary>
/// シーンコントロールクラス
/// </summary>
[System.Serializable]
public class SceneCtrl
{
  /// <summary>
  /// シーン情報構造体
  /// </summary>
  [System.Serializable]
  public struct SceneInformation
  {
      public string         name_;            // シーン名
      /// <summary>
      /// Opaque data for the scene, read back through getParameter. This class never inspects it.
      /// </summary>
      public object         parameter_;
  }

  //---------------------------------------------------------------------------
  //  メンバ変数
  //---------------------------------------------------------------------------
  private Coroutine           coroutine_;       // コルーチン操作用オブジェクト
  /// <summary>
  /// Set by the first move to Init; every later move to Init logs a warning.
  /// </summary>
  private bool                init_warning_;    // Initシーンへの移動に関する警告用フラグ

  /// <summary>
  /// Filled by setNextScene and consumed by nextScene.
  /// </summary>
  [SerializeField]
  private SceneInformation    next_scene_;      // 次に表示するパネル
  public SceneInformation next_scene
  {
    get
    {
      return this.next_scene_;
    }
  }

  [SerializeField]
  private SceneInformation    current_scene_;   // 現在表示しているパネル
  public SceneInformation current_scene
  {
    get
    {
      return this.current_scene_;
    }
  }

  /// <summary>
  /// Overwritten by each accepted setScene with the scene being left, so setPreviousScene toggles
  /// between two scenes.
  /// </summary>
  [SerializeField]
  private SceneInformation    previous_scene_;  // ひとつ前に表示していたパネル
  public SceneInformation previous_scene
  {
    get
    {
      return this.previous_scene_;
    }
  }

  // ホーム画面のリソースを解放するシーンはここに追加する
  private List<string>  home_resources_unload_name_ = new List<string>()
                                                      {
                                                        "Quest",
                                                        "Battle",
                                                        "Adventure",
                                                        "Menu_Party",
                                                        "Menu_ViewCharacter",
                                                        "Title",
                                                      };

  //---------------------------------------------------------------------------
  // メソッド
  //---------------------------------------------------------------------------
  /// <summary>
  /// 初期化処理
  /// </summary>
  public void initialize( Fade in_fade )
  {
    next_scene_.name_ = string.Empty;
    // Only names are set here. The current name comes from the scene already active, so the first
    // setScene can tell a reload from a change.
    current_scene_.name_ = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    previous_scene_.name_ = string.Empty;
  }

  /// <summary>
  /// 現在のシーンがセット可能であることを返す
  /// </summary>
  /// <returns>true:セット可能 false:セット不可</returns>
  public bool isScene()
  {
    bool ret = true;

    // A scene change is allowed only when no sceneCoroutine is running.
    if ( coroutine_ != null )
    {
      ret = false;
    }
    return ret;
  }

  /// <summary>
  /// 次に表示するシーンをセットする
  /// </summary>
  /// <param name="in_name">次に表示するパネルの名称</param>
  /// <returns>常にfalse</returns>
  public virtual bool setScene( string in_name, object in_parameter = null, bool is_fade = false )
  {
    // A request made during a running change is dropped with an error log rather than queued.
    if (coroutine_ != null)
    {
      Debug.LogError("SceneCtrl.setScene coroutine Error!!:" + in_name );
      return false;
    }

    // Recorded before the change starts, so previous_scene_ is updated even when the same scene is
    // reloaded.
    previous_scene_ = current_scene_;
    // Runs on GameSystem.instance because this class is not a MonoBehaviour; the stored handle is
    // what blocks overlapping changes.
    coroutine_ = GameSystem.instance.StartCoroutine(sceneCoroutine(in_name, in_parameter, is_fade));
    return false;
  }

  /// <summary>
  /// 次に移行するシーンを記憶する
  /// </summary>
  /// <param name="in_name">次に表示するパネルの名称</param>
  public void setNextScene( string in_name, object in_parameter = null )
  {
    {
      string  log_str;

      log_str   = "setNextScene : " + in_name + "\n";
      Debug.Log( log_str.Red() );
    }

    next_scene_.name_     = in_name;
    next_scene_.parameter_= in_parameter;
  }

  public void clearNextScene()
  {
    next_scene_.name_     = string.Empty;
    next_scene_.parameter_= null;
  }

  /// <summary>
  /// next_sceneシーンへ移動する
  /// </summary>
  public void nextScene()
  {
    {
      string  log_str;

      log_str   = "next scene : " + next_scene_.name_ + "\n";
      Debug.Log( log_str.Red() );
    }

    // The name and parameter are copied into the coroutine's arguments here, so clearing right
    // after is harmless. The stored next scene is cleared even when setScene refuses.
    setScene( next_scene_.name_, next_scene_.parameter_ );
    clearNextScene();
  }

  /// <summary>
  /// 一個前のシーンに移動する
  /// </summary>
  public void setPreviousScene()
  {
    // Example: with current A and previous B, this moves to B and makes A the previous scene, so a
    // second call returns to A.
    setScene( previous_scene_.name_, previous_scene_.parameter_ );
  }

  /// <summary>
  /// パラメータを取得
  /// </summary>
  /// <returns>パラメータ</returns>
  public object getParameter()
  {
    return this.current_scene_.parameter_;
  }

  /// <summary>
  /// パラメータをセット
  /// </summary>
  public void setParamater( object in_parameter )
  {
    // Changes only the stored parameter, not the loaded scene.
    this.current_scene_.parameter_  = in_parameter;
  }

  /// <summary>
  /// パラメータをクリア
  /// </summary>
  public void clearParamater()
  {
    this.current_scene_.parameter_  = null;
  }

  /// <summary>
  /// フェードを行いながらシーンを移動する
  /// </summary>
  /// <param name="in_name"></param>
  /// <param name="in_parameter"></param>
  /// <param name="is_fade"></param>
  public void setSceneFade( string in_name, object in_parameter = null, bool is_fade = false )
  {
    // Not tracked in coroutine_, so this can start while another change runs. The final setScene
    // still refuses in that case.
    GameSystem.instance.StartCoroutine( sceneFadeCoroutine( in_name, in_parameter, is_fade ) );
  }

  /// <summary>
  /// フェード付きのシーン移動を行うコルーチン
  /// </summary>
  /// <param name="in_name"></param>
  /// <param name="in_parameter"></param>
  /// <param name="is_fade"></param>
  /// <returns></returns>
  private IEnumerator sceneFadeCoroutine( string in_name, object in_parameter, bool is_fade )
  {
    GameSystem          game_system;
    LoadingMemberCtrl   loading_member_ctrl;
    game_system           = GameSystem.instance;
    loading_member_ctrl   = game_system.loading_member_ctrl;

    //--------------------------------------------------
    // ローディングメンバーの操作を停止
    //--------------------------------------------------
    if( loading_member_ctrl.is_play == true )
    {
      // Asks the loading members to stop and waits frame by frame until they report their end.
      loading_member_ctrl.is_stop = true;
      while( true )
      {
        if( loading_member_ctrl.is_end == true )
        {
          break;
        }
        yield return null;
      }
    }

    //--------------------------------------------------
    // ローディングチップスの操作を停止
    //--------------------------------------------------
    if( game_system.loading_tips_ctrl.is_play == true )
    {
      // Waits until the tips display reports that it is no longer playing.
      game_system.loading_tips_ctrl.stop();
      while( true )
      {
        if( game_system.loading_tips_ctrl.is_play == false )
        {
          break;
        }
        yield return null;
      }
    }

    //--------------------------------------------------
    // シーン移動時の残エフェクトを初期位置に戻す
    //--------------------------------------------------
    {
      //--------------------------------------------------
      // フロア移動風エフェクトを初期位置に戻す
      //--------------------------------------------------
      if( game_system.fade_effect_ctrl.floor_effect.is_fade == false )
      {
        // Each effect that is not currently fading is sent back out, and its end is awaited before
        // the next effect is checked.
        game_system.fade_effect_ctrl.floor_effect.is_out    = true;
        while( true )
        {
          if( game_system.fade_effect_ctrl.floor_effect.is_end == true )
          {
            break;
          }
          yield return null;
        }
      }

      //--------------------------------------------------
      // 移動崩壊風エフェクトを初期位置に戻す
      //--------------------------------------------------
      if( game_system.fade_effect_ctrl.fade_effect.is_fade == false )
      {
        game_system.fade_effect_ctrl.fade_effect.is_out    = true;
        while( true )
        {
          if( game_system.fade_effect_ctrl.fade_effect.is_end == true )
          {
            break;
          }
          yield return null;
        }
      }

      //--------------------------------------------------
      // FAILURE風エフェクトを初期位置に戻す
      //--------------------------------------------------
      if( game_system.fade_effect_ctrl.failure_effect.is_fade == false )
      {
        game_system.fade_effect_ctrl.failure_effect.is_out    = true;
        while( true )
        {
          if( game_system.fade_effect_ctrl.failure_effect.is_end == true )
          {
            break;
          }
          yield return null;
        }
      }
    }

    //--------------------------------------------------
    // フェードアウト
    //--------------------------------------------------
    {
      // Fades to black and waits for the fade to finish before the scene change starts.
      Fade.instance.fade_out( Color.black, 0 );
      while( true )
      {
        if( Fade.instance.is_end == true )
        {
          break;
        }
        yield return null;
      }

      //--------------------------------------------------
      // オープニングシーンに移動
      //--------------------------------------------------
      setScene( "Opening", null, true );
    }
  }

  /// <summary>
  /// シーン移動を行うコルーチン
  /// </summary>
  /// <param name="in_name">次に表示するシーンの名前</param>
  /// <returns>null</returns>
  private IEnumerator sceneCoroutine( string in_name, object in_parameter, bool is_fade )
  {
    //--------------------------------------------------
    // Initシーンに移動したときの警告
    //--------------------------------------------------
    if( in_name == "Init" )
    {
      // init_warning_ is only ever set, never cleared, so every move to Init after the first one
      // warns.
      if( init_warning_ == true )
      {
        Debug.LogWarning( "++++---- Init Scene Warning!! ----++++" );
      }
      init_warning_ = true;
    }

    //--------------------------------------------------
    // 現在のシーン名と移動シーン名が同一のとき、シーンのロードのみを行う
    // 現在のシーン名と移動シーン名と相違があるとき、キャシュクリアを伴うシーンのロードを行う
    //--------------------------------------------------
    if( current_scene_.name_.Equals( in_name ) == true )
    {
      // Reload path: the new parameter is stored first, and the scene is reloaded without any
      // cache clearing.
      setParamater( in_parameter );
      // With a Pro license, the load is asynchronous and polled each frame; otherwise LoadScene is
      // used, which completes on a later frame.
      if ( Application.HasProLicense() ) 
      {
        var loadScene = SceneManager.LoadSceneAsync(in_name); 
        while(loadScene.isDone == false)
        { 
          yield return null;
        } 
      } 
      else
      {
        SceneManager.LoadScene(in_name); 
      }
    }
    else
    {
      {
        // Pending loads are stopped before the old scene is unloaded.
        ClearData( in_name );
      }
      yield return null;
      if ( Application.HasProLicense() ) 
      {
        {
          // Going through the Empty scene unloads the old scene first, so its assets are no longer
          // referenced when clearCoroutine unloads unused assets.
          var loadScene = SceneManager.LoadSceneAsync("Empty");
          while(loadScene.isDone == false)
          { 
            yield return null;
          } 
        }
        yield return null;
        yield return GameSystem.instance.StartCoroutine( clearCoroutine() );
        yield return null;
        {
          var loadScene = SceneManager.LoadSceneAsync(in_name);
          while(loadScene.isDone == false)
          { 
            yield return null;
          } 
        }
      }
      else
      {
        SceneManager.LoadScene("Empty");
        yield return null;
        yield return GameSystem.instance.StartCoroutine( clearCoroutine() );
        yield return null;
        SceneManager.LoadScene(in_name); 
      }
      // current_scene_ changes only after the target has loaded, so during the load current_scene
      // still names the old scene.
      current_scene_.name_       = in_name;
      current_scene_.parameter_  = in_parameter;

      yield return null;
    }

    yield return null;
    // Cleared only here, a frame after loading, which is when isScene turns true again.
    coroutine_ = null;
  }

  //------------------------------
  //------------------------------
  // 画面遷移時のゲームデータのクリア
  //------------------------------
  //------------------------------
  private void ClearData( string in_name )
  {
    // Home resources are released only when the destination is in home_resources_unload_name_. All
    // other steps run on every change of scene.
    if( home_resources_unload_name_.Contains( in_name ) == true )
    {
      //--------------------------------------------------
      // ホーム画面のリソースを解放
      //--------------------------------------------------
      GameSystem.instance.home_resources_manager.HomeResourcesReset();
    }


    //--------------------------------------------------
    // カレントデータ削除
    //--------------------------------------------------
    {
      // 共通リソースのロード停止
      GameSystem.instance.common_resources.StopLoad();

      //--------------------------------------------------
      // battle
      //--------------------------------------------------
      {
        GameSystem.instance.data_system.battle_data_system.resources_manager_.StopLoad();
      }

      //--------------------------------------------------
      // assets_data_load
      //--------------------------------------------------
      {
        AssetsDataLoad   assets_data_load;
        assets_data_load  = GameSystem.instance.assets_data_load;

        assets_data_load.LoadingDataClear();
      }
    }
  }

  private IEnumerator clearCoroutine()
  {
    // Buttons are removed and coroutines on the coroutine manager are stopped before textures and
    // asset bundle statics are cleared.
    GameSystem.instance.button_manager.AllRemoveButton();
    GameSystem.instance.coroutine_manager.StopAllCoroutines() ;

    GameSystem.instance.texture_load_manager.Clear();
    AssetBundleOpen.ClearStatics();

    yield return null;
    // Waits for Unity to unload unused assets, then forces a garbage collection a frame later.
    var async = Resources.UnloadUnusedAssets();
    while( true )
    {
      if( async.isDone == true )
      {
        break;
      }
      yield return null;
    }

    yield return null;
    System.GC.Collect();
  }
}
