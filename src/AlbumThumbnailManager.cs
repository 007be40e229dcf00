/*
 * Moves the menu state on with LoadComplate once CallBack runs, after logging completion.
 */
using UnityEngine;

/// <summary>
/// スチルを表示するための処理を行う
/// </summary>
public class AlbumThumbnailManager : MenuPrefabBase
{
    void OnSpawned()
    {
    }

    private void CallBack()
    {
        Debug.Log("!! Complate Thumbnail Load !!");

        NextState("LoadComplate");
    }
}
