/*
 * Picks the first arena sub-state on Start, based on the scene the player came from and the battle
 * ids stored in the arena system.
 */
using UnityEngine;

public class ArenaFromOtherScene : MonoBehaviour {
    [SerializeField]
    private MenuPrefabBase menu_base_;

    //------------------------------------------------------------
    // MonoBehaiviour.
    //------------------------------------------------------------

    // 設定
    void Start()
    {
        NextState();
    }

    // 有効化されたとき
    void OnSpawned()
    {

    }

    // 非有効化されたとき
    void OnDespawned()
    {
    }

    void NextState()
    {
        ArenaSystem arena_system = GameSystem.instance.data_system.arena_system;
        string previous_name = GameSystem.instance.scene_ctrl.previous_scene.name_;
        
        // Only returns from these four scenes resume a battle screen; any other previous scene
        // goes to "Top".
        if (previous_name == "Menu_Party" ||
            previous_name == "ArenaResult" ||
            previous_name == "BossArenaResult" ||
            previous_name == "Menu_Lose")
        {

            // A boss id takes priority. For example, boss_battle_id 5 gives "Boss"; boss 0 with
            // player id 7 gives "Defense" when revenge is set, otherwise "Pvp"; with both at 0 the
            // result is "Top".
            if (arena_system.boss_battle_id > 0)
            {
                menu_base_.NextState("Boss");
            }
            else if (arena_system.battle_Player_id > 0)
            {
                if (arena_system.revenge == true)
                {
                    menu_base_.NextState("Defense");
                }
                else
                {
                    menu_base_.NextState("Pvp");
                }
            }
            else
            {
                menu_base_.NextState("Top");
            }

        }
        else
        {
            menu_base_.NextState("Top");
        }
    }
}
