/*
 * Sends a character's avatar settings and saves the local data parameters on success.
 */
using System.Collections.Generic;
using UnityEngine;
using WebClient.API.character;
using tm;

public class setAvatarAPI : MenuAPIBase<setAvatarResponse, WebClient.API.character.setAvatarAPI>
{
    public setAvatarAPI() { }

    /// <summary>
    /// アバターの設定をする
    /// </summary>
    public void Request( int character_id , int costume , int hair_id, List<int> accessories )
    {
        Initialize();
        // The list is copied so that padding does not touch the caller's list. Exactly seven slots
        // are sent: for example, two accessories a and b go out as a, b, 0, 0, 0, 0, 0, and any
        // past the seventh are dropped.
        List<int> _data = new List<int>(accessories);

        // アクセサリーは7枠分送る
        while (_data.Count < 7) _data.Add(0);

        API_.Request(session_id, character_id, costume, hair_id, _data[0], _data[1], _data[2], _data[3], _data[4], _data[5], _data[6]);
    }

    protected override void Success(setAvatarResponse res)
    {
        base.Success(res);
        var data_sys = GameSystem.instance.data_system;
        data_sys.SaveParam();
    }
}
