using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Dictionaryのparamの参照をscriptable objectから行うためにListをwrapしたクラスを用意
/// </summary>
[Serializable]
public class DictionaryParamIntimacyRank
{
	[SerializeField]public List<DictionaryIntimacyRank> list_ = new List<DictionaryIntimacyRank>() ;
}

/// <summary>
/// scriptable objectに親密度ランクデータを登録して管理する
/// </summary>
[Serializable]
public class DictionaryDataIntimacyRank : DictionaryDataBase<DictionaryDataIntimacyRankObj, DictionaryParamIntimacyRank, DictionaryIntimacyRank>
{
	public void Awake()
	{
		/// 複数あるENEMYLIST達を一つのリストにまとめる
		param_.list_.Clear();
		foreach(var enemy in list_)
		{
			param_.list_.Add(enemy.param_);
		}
	}
	public void Start()
	{
		Init() ;
	}
    /// <summary>
    /// Builds rank thresholds in server order, replacing the current list.
    /// </summary>
    public void SetDictionaryData(List<WebClient.Struct.DicCharacterIntimacyRank> dic_IntimacyRank)
    {
        param_.list_.Clear();

        foreach (var row in dic_IntimacyRank)
        {
           DictionaryIntimacyRank entry = new DictionaryIntimacyRank();
           entry.rank_id = row.rank_id;
           entry.intimacy = row.intimacy;
           param_.list_.Add(entry);
        }
    }
	public override void SetParam(DictionaryParamIntimacyRank in_param)
	{
		param_.list_.Clear();
		foreach(var data in in_param.list_)
		{
			var buf = data.Clone();
			param_.list_.Add(buf) ;
		}
	}

    /// <summary>
    /// Assumes the list is sorted by rising intimacy. The result is one below the first rank whose
    /// threshold exceeds the value. If no threshold is exceeded the result is the last rank (1 when the list is empty).
    /// </summary>
    public int GetIntimacyRank(int intimacy)
    {
        int rank = param_.list_.Count > 0 ? param_.list_[param_.list_.Count - 1].rank_id : 1;

        foreach(var entry in param_.list_)
        {
            if (intimacy < entry.intimacy)
            {
                rank = entry.rank_id - 1;
                break;
            }
        }

        return rank;
    }

}
