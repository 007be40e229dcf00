/*
 * Loads the current floor's battle background once and shows it at a random preset location each
 * time it is switched on. BattleBackGroundLoad starts a coroutine that waits for shaders and looks
 * up the floor's BattleBackGroundParam. It then loads the asset bundle, lets CreateBackGround pick
 * the prefab by name, and spawns one hidden instance from the "BackGround" pool. Callers poll
 * is_end before setting back_ground_active. Destroy returns the instance to the pool and clears
 * the prefab so the next load starts over.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BattleBackGroundControl : MonoBehaviour
{
    [SerializeField]
    private GameSystem game_system_;

    private GameObject back_ground_prefab_;
    private Transform back_ground_;

    /// <summary>
    /// False while a load runs and true once LoadCoroutine finishes, including when a kept prefab
    /// skips the load.
    /// </summary>
    private bool is_end_ = false;

    public bool is_end
    {
        get
        {
            return is_end_;
        }
    }

    //前の角度ランダムインデックス
    private int pre_angle_index = -1;

    public BattleBackGroundParam background_param;

    public bool back_ground_active
    {
        get
        {
            return back_ground_.gameObject.activeSelf;
        }
        set
        {
            if (back_ground_ != null)
            {
                if (value)
                {
                    Vector3 angle = Vector3.zero;
                    Vector3 position = Vector3.zero;

                    // With no preset locations the background sits at the origin with zero
                    // rotation.
                    if (background_param.random_location.Length > 0)
                    {
                        List<int> list = new List<int>();

                        for (int i = 0; i < background_param.random_location.Length; ++i)
                        {
                            list.Add(i);
                        }

                        // Excludes the previous pick so consecutive activations never repeat a
                        // location; with one location that location is always used.
                        if (list.Count > 1) list.Remove(pre_angle_index);

                        if(list.Count > 0)
                        {
                            // Integer Random.Range excludes its upper bound, so every remaining
                            // index can be picked. Example: with three locations and a previous
                            // pick of 1, the list is {0, 2}, and Range(0, 2) gives index 0 or 2.
                            // On the first activation pre_angle_index is -1, which Remove does not
                            // find, so all three remain.
                            int index = list[UnityEngine.Random.Range(0, list.Count)];

                            // Only the Y rotation comes from the preset; X and Z stay zero.
                            angle.y = background_param.random_location[index].angle;
                            position = background_param.random_location[index].position;
                            pre_angle_index = index;
                        }
                    }

                    back_ground_.position = position;
                    back_ground_.localEulerAngles = angle;
                }

                // Switching off only hides the object; placement is recomputed only when it is
                // switched on.
                back_ground_.gameObject.SetActive(value);
            }
        }
    }

    /// <summary>
    /// 戦闘背景のロード
    /// </summary>
    public void BattleBackGroundLoad()
    {
        StartCoroutine(LoadCoroutine());
    }

    /// <summary>
    /// 戦闘背景のロード用コルーチン
    /// </summary>
    private IEnumerator LoadCoroutine()
    {
        is_end_ = false;

        // A prefab kept from an earlier load skips the whole load; Destroy clears it to force a
        // reload.
        if (back_ground_prefab_ == null)
        {
            GameSystem.instance.common_resources.ShadarLoad();

            while (!GameSystem.instance.common_resources.shadar_loaded)
            {
                yield return null;
            }

            //フィールドID取得
            background_param = game_system_.data_system.
            resources_data_system.GetBattleBackGroundParam(game_system_.data_system.battle_data_system.battle_floor_id);

            //アセットバンドル取得
            AssetsDataLoad.AssetsData back_ground_assets = new AssetsDataLoad.AssetsData();
            {
                back_ground_assets.path = "AssetBundle/BackGround/Battle/Model/";
                back_ground_assets.name = background_param.battle_map_asset_pass;
                back_ground_assets.is_platform = true;
                back_ground_assets.callback = CreateBackGround;
            }

            StartCoroutine(game_system_.assets_data_load.loadAsset(back_ground_assets));

            yield return null;

            while (true)
            {
                bool is_end = true;

                if (!back_ground_assets.is_end)
                {
                    is_end = false;
                }

                if (is_end) break;

                yield return null;
            }

            // Spawns at most one instance from the prefab that CreateBackGround set during the
            // bundle load, scaled to one and left hidden.
            if (back_ground_ == null)
            {
                back_ground_ = game_system_.pool_system.Spawn("BackGround", back_ground_prefab_.transform, Vector3.zero, Quaternion.identity, null);

                back_ground_.localScale = Vector3.one;
                Utility.FindSetShader(back_ground_);

                back_ground_.gameObject.SetActive(false);
            }
        }

        is_end_ = true;
    }

    /// <summary>
    /// 背景プレハブ取得
    /// </summary>
    private void CreateBackGround(AssetsDataLoad.AssetsData in_data)
    {
        foreach (var dat in in_data.assets_list)
        {
            if (dat is GameObject)
            {
                GameObject game = dat as GameObject;

                // Only a GameObject whose name equals battle_map_name is taken, and the first
                // match wins.
                if (game.name == background_param.battle_map_name)
                {
                    back_ground_prefab_ = game;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 消す
    /// </summary>
    public void Destroy()
    {
        // Resetting to -1 lets the next activation choose from all locations again.
        pre_angle_index = -1;

        is_end_ = false;

        back_ground_prefab_ = null;

        if (back_ground_ != null)
        {
            game_system_.pool_system.Despawn("BackGround", back_ground_.transform, 0f);
            back_ground_ = null;
        }

    }

    //初期化
    void Start()
    {
        //ゲームシステム取得
        game_system_ = GameSystem.instance;
    }
}
