using UnityEngine;

public class HomeArenaRewardEnd : MenuPrefabBase {
	
	// Use this for initialization
	void Start () {
		// Passes straight through to the next state on its first frame.
		NextState("Next");
	}
	
}
