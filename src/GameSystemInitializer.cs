/*
 * Holds the scene hidden while the GameSystem singleton is first created, then shows it from the
 * initialization callback and removes itself. When the singleton already exists, it destroys only
 * its own object and leaves the scene object's active state alone.
 */
using System;
using UnityEngine;

/// <summary>
/// ゲームシステム初期化.
/// </summary>
public class GameSystemInitializer : MonoBehaviour {
    /// <summary>
    /// 本体のシーン.
    /// </summary>
    [SerializeField]
    GameObject scene_object_;

	/// <summary>
	/// 起動時.
	/// </summary>
	void Awake () {
        //本体のインスタンスが無い.
        if(GameSystem.instance == null){
            //本体のシーンを隠す.
            if(scene_object_ != null){
                // The scene stays inactive until GameSystem's initialization coroutine runs this
                // callback.
                scene_object_.SetActive(false);
            }
            //初期化
            GameSystem.Initialize(new Action(InitializeCallback));
        }
        //すでに初期化済み
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 初期化のコールバック.
    /// </summary>
    void InitializeCallback()
    {
        Debug.Log("GameSystemInitializer.InitializeCallback()");

        if (scene_object_ != null)
        {
            scene_object_.SetActive(true);
        }

        //ゲーム開始
        Destroy(gameObject);


    }
}
