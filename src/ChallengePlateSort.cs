/*
 * Returns a copy of a list of challenge display data, ordered by the sort type chosen through
 * SetPlate or Init. Only the Category type is sorted, by ascending sort_type_ and then ascending
 * id_; any other type returns the entries in input order.
 */
using System;
using System.Collections;
using System.Collections.Generic ;
using UnityEngine;

public class ChallengePlateSort : MonoBehaviour
{
    protected class ComparerCategory : IComparer
    {
        public int Compare(object x, object y)
        {
            // Ties on sort_type_ fall through to id_, so entries with equal sort keys get a fixed
            // order even though Array.Sort is not stable.
            int ret = _compareCategory(x, y);
            if (ret == 0)
            {
                ret = _campareId(x, y);
            }
            return ret;
        }

        private int _compareCategory(object x, object y)
        {
            ChallengeDisplayData a = (ChallengeDisplayData)x;
            ChallengeDisplayData b = (ChallengeDisplayData)y;
            // The sign of the difference gives the order: sort_type_ 1 against 3 yields -2, so the
            // first entry sorts ahead.
            return a.sort_type_ - b.sort_type_;
        }

        private int _campareId(object x, object y)
        {
            ChallengeDisplayData a = (ChallengeDisplayData)x;
            ChallengeDisplayData b = (ChallengeDisplayData)y;
            return a.id_ - b.id_;
        }
    }

    private ChallengeSortType sort_type_ = ChallengeSortType.Category;
    protected List<ChallengeDisplayData> sort_list_ = new List<ChallengeDisplayData>();

    //-------------------------------------------
    //初期化
    //-------------------------------------------
    public void Init()
    {
        SetPlate(ChallengeSortType.Category);
    }
    //-------------------------------------------

    //-------------------------------------------
    //詳細表示設定
    public void SetPlate(ChallengeSortType in_sort_type)
    {
        sort_type_ = in_sort_type;
    }
    //-------------------------------------------

    //-------------------------------------------
    //ソート
    //-------------------------------------------
    public List<ChallengeDisplayData> RunSort(List<ChallengeDisplayData> in_list)
    {
        // The input is copied, so the caller's list keeps its own order.
        sort_list_.Clear();
        foreach (var elem in in_list)
        {
            sort_list_.Add(elem);
        }

        switch(sort_type_)
        {
        case ChallengeSortType.Category:
            sort_list_ = sort_type<ChallengePlateSort.ComparerCategory>(sort_list_);
            break;
        }

        return (sort_list_);
    }

    /// <summary>
    /// The new() constraint lets the comparer be created from its type; the list is copied to an
    /// array, sorted with Array.Sort and wrapped in a new list.
    /// </summary>
    protected List<ChallengeDisplayData> sort_type<SortType>(List<ChallengeDisplayData> in_list) where SortType : IComparer, new()
    {
        ChallengeDisplayData[] array = in_list.ToArray();
        var comparer = new SortType();
        Array.Sort(array, comparer);
        var sorted_list = new List<ChallengeDisplayData>(array);
        return (sorted_list);
    }

    //-------------------------------------------

    public ChallengeSortType get_type_ { get { return sort_type_; } }
}
