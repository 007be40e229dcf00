/*
 * Stores friend records in a ScriptableObject; GetFriendData returns the first entry with a
 * matching id, or null when none matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendParamList : ScriptableObject
{
    public List<FriendParam> friend_list_ = new List<FriendParam>();

    /// <summary>
    /// フレンドパラメータを返す
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public FriendParam GetFriendData(int id)
    {
        return friend_list_.Find(_s => _s.id == id);
    }
}
