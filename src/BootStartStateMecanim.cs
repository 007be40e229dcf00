/*
 * Animator state behaviour that advances its Animator by setting the "isNext" trigger one frame
 * after the state is entered. It uses a coroutine on GameSystem for the wait, and on exit it
 * resets the trigger so it cannot fire again later.
 */
using UnityEngine;
using System.Collections;

public class BootStartStateMecanim : StateMachineBehaviour
{
    private string trigger_name_ = "isNext";

    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        UnityEngine.Debug.Log(this.GetType().ToString() + ".OnStateEnter");
        GameSystem.instance.StartCoroutine(this.nextState(animator));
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

}
