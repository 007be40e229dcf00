/*
 * Shows loading, sends the speed-run come-back request and polls it once per frame. It waits one
 * more frame, hides loading and moves to Success or Failure by is_error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient.API;
using WebClient.API.user;

public class MenuQuestSpeedrunComeBackAPI : MenuPrefabBase
{
	speedrunComeBackAPI speedrunComeBackAPI_ = new speedrunComeBackAPI();
	
	// Use this for initialization
	void Start () {
		GameSystem.instance.loading.play();
		StartCoroutine(SpeedrunComeBackAPICoroutine());
	}
	
	void Request()
	{
		speedrunComeBackAPI_.Request();
	}
	
	IEnumerator SpeedrunComeBackAPICoroutine()
	{
		Request();
		
		while (true)
		{
			if (speedrunComeBackAPI_.is_end)
			{
				break;
			}
			
			yield return null;
		}

		yield return null;

		// Ends loading before either branch, so both outcomes match the play in Start.
		GameSystem.instance.loading.end();

		if (speedrunComeBackAPI_.is_error == false)
		{
			NextState("Success");
		}
		else
		{
			NextState("Failure");
		}
	}
}
