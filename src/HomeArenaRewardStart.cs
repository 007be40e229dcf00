using UnityEngine;

public class HomeArenaRewardStart : MenuPrefabBase {


	// Use this for initialization
	void Start () {

        // Only moves straight on to the next state; this screen has no content of its own.
        this.NextState("Next");

    }
    
}
