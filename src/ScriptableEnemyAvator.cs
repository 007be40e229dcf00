/*
 * Builds enemy avatar parameters from WebClient.Struct rows, or from clones of another list, into
 * param_.list_; Awake leaves the list untouched, and Start calls Init.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// scriptable objectに登録できるようにするためのリストラッパー
/// </summary>
[Serializable]
public class DictionaryEnemyAvatar
{
	[SerializeField] public List<AvatarParam> list_ = new List<AvatarParam>();
}

[Serializable]
public class DictionaryDataEnemyAvatarObj : ScriptableObject
{
	public AvatarParam param_;
}


/// <summary>
/// EnemyAvatarをscriptable objectで管理する
/// </summary>
[Serializable]
public class DictionaryDataEnemyAvatar : DictionaryDataBase<DictionaryDataEnemyAvatarObj, DictionaryEnemyAvatar, AvatarParam>
{
	public void Awake()
	{
	}
	public void Start()
	{
		Init() ;
	}
    public void SetDictionaryData(List<WebClient.Struct.DicEnemyAvatar> dic_costume)
    {
        param_.list_.Clear();

        foreach (var costume in dic_costume)
        {
            // The avatar key is 10000000 plus the body code's thousands and ten-thousands digits:
            // body 1234567 gives 1234567 / 1000 = 1234, then 1234 % 100 = 34, so the key is
            // 10000034.
            int num_id = 10000000;
            int body_id = costume.body / 1000;
            body_id %= 100;
            var param = new AvatarParam(num_id + body_id);
            param.instance_id = costume.enemy_id;
            param.weapon_id = costume.weapon;
            param.body_id = costume.body;

            param.accessories_id_list = new List<int>(costume.accessary);
            // Copies the accessory list, then drops every id divisible by 10000, so 30000 is
            // removed and 30001 kept.
            param.accessories_id_list.RemoveAll((item) => (item % 10000) == 0);
            
            param_.list_.Add(param);
        }
    }
	public override void SetParam(DictionaryEnemyAvatar in_param)
	{
		param_.list_.Clear();
		foreach(var data in in_param.list_)
		{
			var buf = data.Clone() ;
			param_.list_.Add(buf) ;
		}
	}
}
