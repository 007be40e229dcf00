/*
 * Writes a list of Unity assets into a folder, skipping those already there, and reports progress
 * through two optional callbacks. Deploy splits the list with GroupByExist by whether folder_path
 * + "/" + asset.name exists as a file; assets already on disk go to the per-asset callback at
 * once, and if nothing is missing the all-done callback runs synchronously. Otherwise DeployAssets
 * starts one DeployAsset coroutine per missing asset through UnstoppableRun, waits for each, then
 * hands the whole input list to the all-done callback. Subclasses supply the actual write in
 * DeployProcess.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public abstract class AssetDeployerBase<T_ASSET> where T_ASSET : UnityEngine.Object
{
    protected ThreadFileCtrl thread_file_ctrl
    {
        get { return GameSystem.instance.thread_file_ctrl; }
    }

    private CoroutineManager coroutine_manager
    {
        get { return GameSystem.instance.coroutine_manager; }
    }

    protected AssetDeployerBase()
    {
    }

    public virtual void Deploy(List<UnityEngine.Object> assets_list, string folder_path, Action<List<T_ASSET>> on_all_deployed, Action<T_ASSET> on_each_asset_deployed)
    {
        // Cast throws InvalidCastException if any element is not a T_ASSET.
        Deploy(assets_list.Cast<T_ASSET>().ToList(), folder_path, on_all_deployed, on_each_asset_deployed);
    }

    /// <summary>
    /// <param name="assets_list">テクスチャ全体</param>
    /// <param name="folder_path">展開すべきフォルダ</param>
    /// <param name="on_all_deployed">テクスチャ全体読み込み時</param>
    /// <param name="on_each_asset_deployed">一つ一つのテクスチャの読み込み時</param>
    /// </summary>
    public void Deploy(List<T_ASSET> assets_list, string folder_path, Action<List<T_ASSET>> on_all_deployed, Action<T_ASSET> on_each_asset_deployed)
    {
        var group_by_exist = GroupByExist(assets_list, folder_path);

        // かかわり無く使えるように
        if (on_each_asset_deployed != null)
        {
            group_by_exist[true].ForEach(on_each_asset_deployed);
        }
        if (group_by_exist[false].Count == 0)
        {
            // 無かった時はそのままにして終了
            if (on_all_deployed != null)
            {
                // With nothing missing, the existing group holds every input asset, so the
                // callback still sees the full set.
                on_all_deployed(group_by_exist[true]);
            }
            return;
        }

        // 実行コルーチン(いろいろかかわっとる)
        coroutine_manager.UnstoppableRun(DeployAssets(group_by_exist[false], folder_path, assets_list, on_all_deployed, on_each_asset_deployed));

    }

    public Dictionary<bool, List<T_ASSET>> GroupByExist(List<T_ASSET> assets_list, string folder_path)
    {
        // Both keys are seeded so the [true] and [false] lookups in Deploy never throw, even when
        // one group is empty.
        var ret = new Dictionary<bool, List<T_ASSET>>();
        ret.Add(true, new List<T_ASSET>());
        ret.Add(false, new List<T_ASSET>());

        // フォルダ自体が無い
        if (!UtilityIO.Directory.IsExists(folder_path))
        {
            ret[true] = new List<T_ASSET>();
            // Without the folder every asset counts as missing, and the caller's own list object
            // is returned as that group.
            ret[false] = assets_list;
            return ret;
        }


        // 中身, 空フォルダに対しテクスチャを分けて返却
        foreach (var group in assets_list.GroupBy(asset => UtilityIO.File.IsExists(folder_path + "/" + asset.name)))
        {
            ret[group.Key] = group.ToList();
        }

        return ret;
    }

    private IEnumerator DeployAssets(List<T_ASSET> assets_to_deploy, string folder_path, List<T_ASSET> all_assets_for_callback, Action<List<T_ASSET>> on_all_deployed, Action<T_ASSET> on_each_asset_deployed)
    {
        var all_coroutines = new List<YieldInstruction>();
        foreach (var asset in assets_to_deploy)
        {
            all_coroutines.Add(coroutine_manager.UnstoppableRun(DeployAsset(asset, folder_path, on_each_asset_deployed)));
        }

        // Every deploy coroutine is started before any wait, so they run side by side and this
        // loop only waits until all have finished.
        foreach (var instruction in all_coroutines)
        {
            yield return instruction;
        }

        if (on_all_deployed != null)
        {
            // The full input list is passed, including assets that were already on disk.
            on_all_deployed(all_assets_for_callback);
        }
    }

    private IEnumerator DeployAsset(T_ASSET asset_to_deploy, string folder_path, Action<T_ASSET> on_each_asset_deployed)
    {
        yield return coroutine_manager.UnstoppableRun(DeployProcess(asset_to_deploy, folder_path));

        if (on_each_asset_deployed != null)
        {
            on_each_asset_deployed(asset_to_deploy);
        }
    }

    protected abstract IEnumerator DeployProcess(T_ASSET asset, string folder_path);
}
