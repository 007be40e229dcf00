/*
 * Shows loading, sends the speed-run update request and polls it once per frame. It waits one
 * extra frame, ends loading and moves to Success or Failure by is_error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient.API;
using WebClient.API.user;

public class MenuUpdateSpeedrunAPI : MenuPrefabBase
{
	updateSpeedrunAPI updateSpeedrunAPI_ = new updateSpeedrunAPI();
	
	// Use this for initialization
	void Start () {
		GameSystem.instance.loading.play();
		StartCoroutine(UpdateSpeedrunCoroutine());
	}
	
	void Request()
	{
		updateSpeedrunAPI_.Request();
	}
	
	IEnumerator UpdateSpeedrunCoroutine()
	{
		Request();
		
		while (true)
		{
			if (updateSpeedrunAPI_.is_end)
			{
				break;
			}
			
			yield return null;
		}


		yield return null;

		// Ends loading before either branch, so both outcomes match the play in Start.
		GameSystem.instance.loading.end();

		if (updateSpeedrunAPI_.is_error == false)
		{
			NextState("Success");
		}
		else
		{
			NextState("Failure");
		}

		
	}
}
