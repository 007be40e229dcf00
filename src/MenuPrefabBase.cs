/*
 * Base component for menu prefabs. It holds the menu state controller and forwards next and back
 * requests to it, naming them after the GameObject by default; without a controller it does
 * nothing.
 */
using UnityEngine;

public class MenuPrefabBase : MonoBehaviour {

	protected MenuStateController state_control_;
	protected ButtonState button_group_ = ButtonState.All;
	protected GameSystem game_system { get { return GameSystem.instance; } }


	public void SetStateController(MenuStateController state){
		state_control_ = state;
	}
	public virtual void SetButtonGroup(ButtonState group){
		button_group_ = group;
	}
	public void NextState(){
		NextState (this.gameObject.name);
	}
	public void NextState(string text){
		if (state_control_ != null) {
			state_control_.NextCallback (text);
		}
	}
	public void BackState(){
		BackState (this.gameObject.name);
	}
	public void BackState(string text){
		if (state_control_ != null) {
			state_control_.CancelCallback (text);
		}
	}
    /// <summary>
    /// MenuPrefabManager calls this right after spawning the prefab.
    /// </summary>
    public virtual void Init()
    {

    }
}
