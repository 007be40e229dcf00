/*
 * Sends the speed-run retire request with an empty string and 0, waits for it to end, and moves to
 * Success whatever is_error reports.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient.API;

public class MenuSpeedrunRetireAPI : MenuPrefabBase
{
	speedrunRetireAPI api_ = new speedrunRetireAPI();

	void Start () {
		StartCoroutine(StartAPICoroutine());
	}

	IEnumerator StartAPICoroutine()
	{
		api_.Request(string.Empty, 0);

		while (true)
		{
			if (api_.is_end)
			{
				break;
			}
			
			yield return null;
		}

		NextState ("Success");
	}
}
