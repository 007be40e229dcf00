/*
 * Loads every asset bundle named in asset_data_name_list from the shared asset_data_path_, all at
 * the same time. Once they have all finished, it resets the fade speed and calls callback_ if one
 * is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Luaスクリプトローダー本体
/// </summary>
public class BattleScriptLoader : MenuLuaScriptLoader
{

    public List<string> asset_data_name_list = new List<string>();

    /// <summary>
    /// アセットバンドル
    /// </summary>
    private IEnumerator LoadAssetBundle()
    {
        /// 予め配列を作ってそこに設定しておく
        AssetsDataLoad.AssetsData[] data_list = new AssetsDataLoad.AssetsData[asset_data_name_list.Count];
        // Builds one AssetsData per name, each routed to LoadAssetCallBack, with is_end cleared so
        // the wait below treats it as pending.
        for (int i = 0; i < asset_data_name_list.Count; ++i)
        {
            data_list[i] = new AssetsDataLoad.AssetsData
            {
                path = asset_data_path_,
                name = asset_data_name_list[i],
                is_platform = true,
                callback = LoadAssetCallBack,
                is_end = false
            };
        }

        /// ロード開始
        foreach(var data in data_list)
        {
            StartCoroutine(assets_data_load_.loadAsset(data));
        }

        yield return null;

 
        // ロード完了まで待機
        while (true)
        {

            // An empty name list passes this check on the first pass, so the callback still runs
            // after one frame.
            bool is_end = true;

            foreach(var data in data_list)
            {
                if (data.is_end == false)
                {
                    is_end = false;
                }
            }
         
            
            if (is_end ) break;

            yield return null;
        }
        
        Fade.instance.reset_speed();// 残留したスピードを初期化させるために、バトル準備完了になったらスピードをリセット;


        // 終了
        if (callback_ != null)
        {
            callback_();
        }
    }
}
