/*
 * Sends the new-character reset request when OnSpawned is called, not from Start, then polls until
 * it ends and moves to Success or Failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WebClient;
using WebClient.API;
using WebClient.API.user;
using System.Security.Cryptography;

public class MenuGetResetNewCharacterAPI : MenuPrefabBase
{
	getResetNewCharacterAPI getResetNewCharacterAPI_ = new getResetNewCharacterAPI();
	List<int> reset_character_id = new List<int>();

	void Start()
	{

	}

	void OnSpawned()
	{
		StartCoroutine(GetAllInventoryCoroutine());
	}
	
	public void Request()
	{
		string reset_character_list = string.Empty;

		List<string> reset_str_id = new List<string>();
        List<int> duplicate_id_list = GameSystem.instance.home_resources_manager.GetNewCharacterList();

        // Cleared on each call, then filled in first-seen order without repeats; e.g. [3, 5, 3, 7]
        // becomes [3, 5, 7] and is sent as "3,5,7".
        reset_character_id.Clear();

        foreach(int id in duplicate_id_list)
        {
            if(!reset_character_id.Contains(id))
            {
                reset_character_id.Add(id);
            }
        }

		
		reset_str_id.Clear();
		
		foreach (int id in reset_character_id)
		{
			reset_str_id.Add(id.ToString());
		}

		reset_character_list = string.Join (",",	reset_str_id.ToArray());

		getResetNewCharacterAPI_.Request(reset_character_list);
	}

	IEnumerator GetAllInventoryCoroutine()
	{
		Request();

		while (true)
		{
			if (getResetNewCharacterAPI_.is_end)
			{
				break;
			}
			
			yield return null;
		}

		yield return null;

		//成功したら、続く
		if (getResetNewCharacterAPI_.is_error == false)
		{
			NextState("Success");

		}
		else
		{
			NextState("Failure");
		}
		
	}
	
	
}
