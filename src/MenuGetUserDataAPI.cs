/*
 * Fetches user data and then the home package list in turn, polling each once per frame. It moves
 * to Success only when neither request reports an error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient;
using WebClient.API;
using WebClient.API.user;
using System.Security.Cryptography;

public class MenuGetUserDataAPI : MenuPrefabBase
{
	getUserDataAPI getUserDataAPI_ = new getUserDataAPI();
    getPackageListFromHomeAPI getPackageListFromHomeAPI_ = new getPackageListFromHomeAPI();

	void Start()
	{
		StartCoroutine(GetAllInventoryCoroutine());
	}
	
	public void Request()
	{
		getUserDataAPI_.Request();
	}
	
	IEnumerator GetAllInventoryCoroutine()
	{
		Request();

		while (true)
		{
			if (getUserDataAPI_.is_end)
			{
				break;
			}
			
			yield return null;
		}
		yield return null;
        // The package list is requested even when the user data request failed; the check below
        // covers both.
        getPackageListFromHomeAPI_.Request();
        while (true)
        {
            if (getPackageListFromHomeAPI_.is_end)
            {
                break;
            }

            yield return null;
        }

		//成功したら、続く
		if (getUserDataAPI_.is_error == false && getPackageListFromHomeAPI_.is_error == false)
		{
			NextState("Success");

		}
		else
		{
			NextState("Failure");
		}
		
	}
	
	
}
