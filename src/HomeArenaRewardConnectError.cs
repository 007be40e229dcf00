using UnityEngine;
using WebClient.Struct;
using WebClient;

public class HomeArenaRewardConnectError : MenuPrefabBase 
{

	bool popup_end_;

	// Initialize
	void OnSpawned()
	{
		Debug.Log("HomeArenaRewardConnectError OnSpawned()");
		this.popup_end_ = false;
		// Set true at once, so Update moves to "Next" on the first frame.
		popup_end_ = true;
	}

	// Update is called once per frame
	void Update () {
	
		// ポップアップきてない
		if(popup_end_ == false) {
			// まだ
		}
		else {
			popup_end_ = false;
			NextState("Next");
		}

	}

}
