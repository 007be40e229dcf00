/*
 * Hands out the friend status prefab assigned in the inspector.
 */
using UnityEngine;

public class BattleUIFriendsStatusInfo : BattleUIBase {

	[SerializeField]
	Transform friends_status_info_prefab_;

	public Transform GetFriendsStatusInfo()
	{
		return friends_status_info_prefab_;
	}
}
