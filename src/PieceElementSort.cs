/*
 * Sorts recipe lists for the piece grid. RunSort copies the input into sort_list_ and orders it
 * with ComparerCategory, by sort_number_ first and recipe_id_ second, both ascending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PieceElementSort : MonoBehaviour 
{
	/// <summary>
	/// ソートしたリスト
	/// </summary>
	protected List<PieceRecipeData> sort_list_ = new List<PieceRecipeData>();

	public List<PieceRecipeData> RunSort(List<PieceRecipeData> in_list)
	{
		sort_list_.Clear ();

		foreach (PieceRecipeData data in in_list) 
		{
			sort_list_.Add(data);
		}
		// sort_type returns a new list, which becomes sort_list_ and is handed to the caller. The
		// next RunSort therefore clears the list a caller received earlier.
		sort_list_ = sort_type<ComparerCategory>(sort_list_);

		return sort_list_;
	}

	/// <summary>
	/// リストの並び替えを行う
	/// </summary>
	protected List<PieceRecipeData> sort_type<SortType>(List<PieceRecipeData> in_list) where SortType : System.Collections.IComparer , new()
	{
		PieceRecipeData[] arr = in_list.ToArray ();

		SortType com_method = new SortType();

		System.Array.Sort (arr, com_method);

		List<PieceRecipeData> new_list = new List<PieceRecipeData> (arr);

		return new_list;
	}


	protected class ComparerCategory : System.Collections.IComparer
	{
		/// <summary>
		/// For example, the entries (id 5, sort 1), (id 3, sort 0) and (id 8, sort 0) sort to 3, 8,
		/// 5.
		/// </summary>
		public int Compare(object x, object y)
		{
			int ret = _compareCategory(x, y);
			if (0 == ret)
			{
				ret = _campareId(x, y);
			}
			
			return ret;
		}

		private int _compareCategory(object x, object y)
		{
			PieceRecipeData x_data = (PieceRecipeData) x;
			PieceRecipeData y_data = (PieceRecipeData) y;

			return x_data.sort_number_ - y_data.sort_number_;
		}

		private int _campareId(object x, object y)
		{
			PieceRecipeData x_data = (PieceRecipeData) x;
			PieceRecipeData y_data = (PieceRecipeData) y;
			
			return x_data.recipe_id_ - y_data.recipe_id_;
		}
	}
}
