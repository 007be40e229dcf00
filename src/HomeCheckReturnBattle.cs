/*
 * Routes the home entry by data_param.return_mission_: 1 goes to "Mission", 2 to "Speedrun" and
 * anything else to "Next". The newbie tutorial sets it to 0 and always takes "Next".
 */
using UnityEngine;

public class HomeCheckReturnBattle : MenuPrefabBase {
    void Start () {
        if (GameSystem.instance.tutorial_system.is_newbie_tutorial) {
            GameSystem.instance.data_system.data_param.return_mission_ = 0;
            NextState("Next");
        } else {
            switch (GameSystem.instance.data_system.data_param.return_mission_) {
                case 1:
                    NextState("Mission");
                    break;
                case 2:
                    NextState ("Speedrun");
                    break;
                default:
                    NextState("Next");
                    break;
            }
        }
    }
}
