/*
 * On start, switches straight to the state named by the menu system's episode back scene name.
 */
using UnityEngine;

public class EpisodeBackStateManager : MenuPrefabBase
{
    private void Start()
    {
        NextState(GameSystem.instance.data_system.menu_system.EpisodeBackSceneName);
    }
}
