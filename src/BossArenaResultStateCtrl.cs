/*
 * State machine for the boss arena result screen. Each nested state records its name through
 * PushState, then a coroutine on the controller moves on, in the order Init, Load, Start, Play,
 * Wait, End, waiting one frame before each move. Play does the work: it posts the battle result,
 * fills and opens the panel, spawns the exp and point plates from the "ArenaResult" pool, waits
 * for a push, closes everything and fades to black. End despawns the "Menu" and "ArenaResult"
 * pools and loads "Menu_Arena" after a clear, or "Menu_Lose" otherwise.
 */
using UnityEngine;
using System.Collections;

public class BossArenaResultStateCtrl : StateContextBase<BossArenaResultStateCtrl, BossArenaResultStateCtrl.BossArenaResultInitState>
{
    /// <summary>
    /// Name of the most recently entered state, as written by PushState.
    /// </summary>
    public string currentState_ = null;

    [SerializeField]
    private BossArenaReslutMain boss_arena_result_main_ = null;
    public BossArenaReslutMain boss_arena_result_main { get { return boss_arena_result_main_; } }

    public void PushState(StateBase<BossArenaResultStateCtrl> type)
    {
        // Stores the state's runtime type name with any "BossArenaResultStateCtrl." text removed.
        this.currentState_ = type.GetType().ToString().Replace("BossArenaResultStateCtrl.", string.Empty);
    }

    public class BossArenaResultEndState : StateBase<BossArenaResultStateCtrl>
    {
        override public void OnEnter(BossArenaResultStateCtrl state_ctrl)
        {
            state_ctrl.PushState(this);
            state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
        }

        override public void OnUpdate(BossArenaResultStateCtrl state_ctrl)
        {
            return;
        }

        private IEnumerator stateCoroutine(BossArenaResultStateCtrl state_ctrl)
        {
            yield return null;
            GameSystem game_system = GameSystem.instance;
            // The despawns are skipped when GameSystem has no pool system; the scene change below
            // still happens.
            if(null != game_system.pool_system) {
                game_system.pool_system.DespawnAll("Menu");
                game_system.pool_system.DespawnAll("ArenaResult");
            }

            BattleDataSystem battle_data_system = game_system.data_system.battle_data_system;
            string next_scene = string.Empty;

            if(BattleDataSystem.BATTLE_RESULT.kCLEAR == battle_data_system.battle_result.result) {
                next_scene = "Menu_Arena"; 
            }else {
                next_scene = "Menu_Lose"; 
            }
            game_system.scene_ctrl.setScene(next_scene, null, false);
        }
    }

    public class BossArenaResultInitState : StateBase<BossArenaResultStateCtrl>
    {
        override public void OnEnter(BossArenaResultStateCtrl state_ctrl)
        {
            state_ctrl.PushState(this);
            state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
        }

        override public void OnUpdate(BossArenaResultStateCtrl state_ctrl)
        {
            return;
        }

        private IEnumerator stateCoroutine(BossArenaResultStateCtrl state_ctrl)
        {
            yield return null;
            state_ctrl.SetState<BossArenaResultStateCtrl.BossArenaResultLoadState>();
        }
    }

    public class BossArenaResultLoadState : StateBase<BossArenaResultStateCtrl>
    {
        override public void OnEnter(BossArenaResultStateCtrl state_ctrl)
        {
            state_ctrl.PushState(this);
            state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
        }

        override public void OnUpdate(BossArenaResultStateCtrl state_ctrl)
        {
            return;
        }

        private IEnumerator stateCoroutine(BossArenaResultStateCtrl state_ctrl)
        {
            yield return null;

            state_ctrl.SetState<BossArenaResultStateCtrl.BossArenaResultStartState>();
        }
    }

    public class BossArenaResultPlayState : StateBase<BossArenaResultStateCtrl>
    {
        /// <summary>
        /// One API object per state instance; after Request, its is_end flag is polled.
        /// </summary>
        private arenaBossBattleResultAPI boss_api_ = new arenaBossBattleResultAPI();

        /// <summary>
        /// Item ids passed to PointResultCtrl.AddItem for the three reward rows, each paired with a
        /// count read further down.
        /// </summary>
        private const int ITEM_ID_MEDAL = 70800001;
        private const int ITEM_ID_STONE = 70200001;
        private const int ITEM_ID_GEM = 70100001;

        override public void OnEnter(BossArenaResultStateCtrl state_ctrl)
        {
            // Ends the loading display as soon as Play is entered, before the result request is
            // sent.
            GameSystem.instance.loading.end();

            state_ctrl.PushState(this);
            state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
        }

        override public void OnUpdate(BossArenaResultStateCtrl state_ctrl)
        {
            return;
        }

        private System.Collections.IEnumerator stateCoroutine(BossArenaResultStateCtrl state_ctrl)
        {
            BossArenaResultCtrl boss_arena_result_ctrl = state_ctrl.boss_arena_result_main.boss_arena_result_ctrl;

            GameSystem game_system = GameSystem.instance;
            Fade fade               = game_system.fade;

            bool win = false;
            // Sent to the API as 1 for kCLEAR and as 0 for every other result; win carries the
            // same choice to ExpResultCtrl.Init.
            int battle_result = 0;
            BattleDataSystem battle_data_system = game_system.data_system.battle_data_system;
            if (BattleDataSystem.BATTLE_RESULT.kCLEAR == battle_data_system.battle_result.result)
            {
                battle_result = 1;
                win = true;
            }

            DataSystem data_system      = game_system.data_system;
            ArenaSystem arena_system    = data_system.arena_system;
            boss_api_.Request(data_system.user_param.session_id, arena_system.boss_battle_id, battle_result);
            // Polls once per frame; the panel is not set up until the request reports is_end.
            while (!boss_api_.is_end)
            {
                yield return null;
            }

            // Sets the win or lose title while the body is still hidden, before the fade-in and
            // open.
            boss_arena_result_ctrl.init();

            fade.fade_in(0);
            while (!fade.is_end)
            {
                yield return null;
            }

            boss_arena_result_ctrl.open();
            // open sets is_open before its first yield, so this loop normally ends without waiting
            // a frame.
            while (!boss_arena_result_ctrl.is_open)
            {
                yield return null;
            }

            BossArenaReslutMain result_main = state_ctrl.boss_arena_result_main;

            // The plate is spawned with no parent and then reparented. Assigning parent keeps the
            // world position, so local position and scale are reset to place the plate at the
            // parent's origin at unit scale.
            Transform exp_tr        = game_system.pool_system.Spawn("ArenaResult", result_main.prefab_exp_info_plate.transform, Vector3.zero, Quaternion.identity, null);
            exp_tr.parent           = result_main.exp_info_plate_parent;
            exp_tr.localPosition    = Vector3.zero;
            exp_tr.localScale       = Vector3.one;
            result_main.exp_info_plate = exp_tr.GetComponent<ResultExpInfoPlate>();

            ExpResultCtrl exp_ctrl = exp_tr.GetComponent<ExpResultCtrl>();
            // The pool tag and win flag are passed on; open and play are started without waiting
            // for either to finish.
            exp_ctrl.Init("ArenaResult", win);
            exp_ctrl.open();
            exp_ctrl.play();

            Transform point_tr      = game_system.pool_system.Spawn("ArenaResult", result_main.prefab_point_info_plate.transform, Vector3.zero, Quaternion.identity, null);
            point_tr.parent         = result_main.point_info_plate_parent;
            point_tr.localPosition  = Vector3.zero;
            point_tr.localScale     = Vector3.one;
            result_main.point_info_plate = point_tr.GetComponent<ResultPointInfoPlate>();

            PointResultCtrl point_ctrl = point_tr.GetComponent<PointResultCtrl>();
            point_ctrl.Init();
            point_ctrl.open();
            // The stone count comes from the quest result data, and the medals and gems from the
            // arena system; each is added as one row before play starts.
            int stone_num = game_system.data_system.quest_data_system.result_data.material;
            point_ctrl.AddItem(ITEM_ID_STONE, stone_num);
            point_ctrl.AddItem(ITEM_ID_MEDAL, arena_system.add_medal);
            point_ctrl.AddItem(ITEM_ID_GEM, arena_system.add_gem);
            point_ctrl.play();

            // Waits for BossArenaResultCtrl.push, which is called from outside this class.
            while (!boss_arena_result_ctrl.is_push)
            {
                yield return null;
            }

            // The components are fetched again from the plates stored on BossArenaReslutMain,
            // which are the ones spawned above.
            ExpResultCtrl close_exp_ctrl = result_main.exp_info_plate.GetComponent<ExpResultCtrl>();
            close_exp_ctrl.close();
            PointResultCtrl close_point_ctrl = result_main.point_info_plate.GetComponent<PointResultCtrl>();
            close_point_ctrl.close();
            // Both plates must report is_close before the panel itself is closed.
            while (!(close_exp_ctrl.is_close && close_point_ctrl.is_close))
            {
                yield return null;
            }

            boss_arena_result_ctrl.close();
            while (!boss_arena_result_ctrl.is_close)
            {
                yield return null;
            }

            // Fades to black and waits for the fade before changing state, so End's despawns and
            // scene change happen behind a black screen.
            fade.fade_out(Color.black, 0);
            while (!fade.is_end)
            {
                yield return null;
            }

            // One extra frame after the fade before moving to Wait.
            yield return null;

            state_ctrl.SetState<BossArenaResultStateCtrl.BossArenaResultWaitState>();
        }
    }

    public class BossArenaResultStartState : StateBase<BossArenaResultStateCtrl>
    {
        override public void OnEnter(BossArenaResultStateCtrl state_ctrl)
        {
            state_ctrl.PushState(this);
            state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
        }

        override public void OnUpdate(BossArenaResultStateCtrl state_ctrl)
        {
            return;
        }

        private IEnumerator stateCoroutine(BossArenaResultStateCtrl state_ctrl)
        {
            yield return null;
            state_ctrl.SetState<BossArenaResultStateCtrl.BossArenaResultPlayState>();
        }
    }

    public class BossArenaResultWaitState : StateBase<BossArenaResultStateCtrl>
    {
        override public void OnEnter(BossArenaResultStateCtrl state_ctrl)
        {
            state_ctrl.PushState(this);
            state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
        }

        override public void OnUpdate(BossArenaResultStateCtrl state_ctrl)
        {
            return;
        }

        private IEnumerator stateCoroutine(BossArenaResultStateCtrl state_ctrl)
        {
            yield return null;
            state_ctrl.SetState<BossArenaResultStateCtrl.BossArenaResultEndState>();
        }
    }
}
