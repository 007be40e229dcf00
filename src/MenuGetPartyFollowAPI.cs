/*
 * Fetches the following list and waits on WaitForEnd. On success it stores the list as
 * follow_list_ on the PartyMain sharing state_control_'s GameObject, then moves to Success; an
 * error moves to Failure and leaves follow_list_ unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient;
using WebClient.API;
using WebClient.API.user;
using System.Security.Cryptography;
using FollowAPI;

public class MenuGetPartyFollowAPI : MenuPrefabBase
{
	FollowingListAPI followingListAPI_ = new FollowingListAPI();

	void Start()
	{
		Debug.Log("followingListAPI_ ,Session_id : ");
		StartCoroutine(GetPartyCoroutine());
	}

	IEnumerator GetPartyCoroutine()
	{
		followingListAPI_.Request(0, 100, true); // ページ0から100件以下で取得

		yield return followingListAPI_.WaitForEnd();

		if (followingListAPI_.is_error == false)
		{
			// 現時点ではパーティ画面の方にフォロワー一覧データを残してフォローボタンでかける検索をできるようにする

			state_control_.gameObject.GetComponent<PartyMain>().follow_list_ = followingListAPI_.response.ToCastedList();

			NextState("Success");
		}
		else
		{
			NextState("Failure");
		}

	}

}
