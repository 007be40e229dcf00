/*
 * Animator state behaviour that runs a coroutine on GameSystem when its state is entered, because
 * a StateMachineBehaviour cannot run one itself. The coroutine waits for the fade to finish, waits
 * one more frame, then loads the "Title" scene. On exit it resets the "isExit" trigger, so a
 * trigger left set cannot fire a later transition.
 */
using UnityEngine;
using System.Collections;

public class BootEndStateMecanim : StateMachineBehaviour
{
    private string trigger_name_ = "isExit";

    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        UnityEngine.Debug.Log(this.GetType().ToString() + ".OnStateEnter");
        GameSystem.instance.StartCoroutine(this.nextScene());
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        UnityEngine.Debug.Log(this.GetType().ToString() + ".OnStateExit");
        animator.ResetTrigger(this.trigger_name_);
    }

    private IEnumerator nextState(Animator animator){
        yield return null;
        animator.SetTrigger(this.trigger_name_);
    }
    
    private IEnumerator nextScene(){
        while(!GameSystem.instance.fade.is_end){
        	yield return null;
        }
        yield return null;
        GameSystem.instance.scene_ctrl.setScene("Title", null, false);
        yield return null;
    }

}
