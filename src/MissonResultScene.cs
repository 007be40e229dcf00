/*
 * Runs the mission result sequence as one coroutine and chooses the next scene name. It opens,
 * plays, waits on and closes the mission result panel. If there is a no-death reward, it then
 * opens, plays, waits on and closes the mission pay panel. With no reward and a battle that is not
 * cleared, it stops at once with next_scene set to "Menu_Lose". Every other path requests the full
 * inventory, waits for that request to finish, and sets next_scene to "Menu_Mission". Callers
 * start with play, poll is_end, and then read next_scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissonResultScene : MonoBehaviour
{
    private bool is_end_;

    [SerializeField]
    private QuestResultMain quest_result_main_;

    private string next_scene_ = string.Empty;

	private getAllInventoryAPI getAllInventoryAPI_ = new getAllInventoryAPI();


    //プロパティ

    public string next_scene
    {
        get { return next_scene_; }
        set { next_scene_ = value; }
    }

    public bool is_end { get { return is_end_; } }


    //関数

    public void Init(bool is_quest)
    {
    }


    /// <summary>
    /// Each stage starts a controller step and polls its flag once per frame. An extra frame is
    /// yielded after each stage before the next one begins.
    /// </summary>
    private IEnumerator playCoroutine()
    {
        is_end_ = false;

        GameSystem game_system = GameSystem.instance;

        MissionResultCtrl mission_result_ctrl = quest_result_main_.mission_result_ctrl;

        mission_result_ctrl.open();
        while( true ){
            if( mission_result_ctrl.is_open ) { break; }
            yield return null;
        }
        yield return null;


        mission_result_ctrl.play();
        while (true)
        {
            // This stage waits for is_play to become false, which is the reverse of the pay
            // panel's play stage further down.
            if (!mission_result_ctrl.is_play) { break; }
            yield return null;
        }
        yield return null;


        mission_result_ctrl.wait(1f);
        while (true)
        {
            if (mission_result_ctrl.is_wait) { break; }
            yield return null;
        }
        yield return null;


        mission_result_ctrl.close();
        while( true ){
            if( mission_result_ctrl.is_close ) { break; }
            yield return null;
        }
        yield return null;



        // The battle result is read only to choose the losing branch when there is no reward.
        BattleDataSystem.BattleResult battle_result = game_system.data_system.battle_data_system.battle_result;

        //ミッション報酬表示
        if (GameSystem.instance.data_system.quest_data_system.result_data.nodeath_reward.Count != 0)
        {
            MissionPayCtrl mission_pay_ctrl = quest_result_main_.mission_pay_ctrl;

            mission_pay_ctrl.open();
            while (true)
            {
                if (mission_pay_ctrl.is_open) { break; }
                yield return null;
            }
            yield return null;


            mission_pay_ctrl.play();
            while (true)
            {
                // MissionPayCtrl sets is_play during the play call itself, so this loop ends at
                // its first check.
                if (mission_pay_ctrl.is_play) { break; }
                yield return null;
            }
            yield return null;


            mission_pay_ctrl.wait(3f);
            while (true)
            {
                // MissionPayCtrl sets is_wait only after its button is pushed, so the sequence
                // pauses here until the player presses it.
                if (mission_pay_ctrl.is_wait) { break; }
                yield return null;
            }
            yield return null;


            mission_pay_ctrl.close();
            while (true)
            {
                if (mission_pay_ctrl.is_close) { break; }
                yield return null;
            }
            yield return null;
        }
        else 
        {
            // This branch is reached only when there is no no-death reward. A cleared battle falls
            // through to the inventory request.
            if (battle_result.result != BattleDataSystem.BATTLE_RESULT.kCLEAR)
            {
                next_scene_ = "Menu_Lose";
                is_end_ = true;
                // Ending here skips the inventory request entirely.
                yield break;
            }
        }


        UnityEngine.Debug.Log("getAllInventoryAPI_.Request();");
        getAllInventoryAPI_.Request();

        while (true)
        {
            // is_end_ stays false until the inventory request reports completion, so next_scene is
            // not final before then.
            if (getAllInventoryAPI_.is_end) { break; }
            yield return null;
        }

        next_scene_ = "Menu_Mission";
        is_end_ = true;
        yield return null;
    }

    public void play()
    {
        StartCoroutine(playCoroutine());
    }

    public void init()
    {
    }

}
