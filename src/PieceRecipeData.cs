/*
 * One restoration recipe: a number of one kind of piece, traded for an exchange item.
 */
using UnityEngine;

[System.Serializable]
public class PieceRecipeData   
{
	public int recipe_id_;
	public int piece_id_;
	public int exchange_item_id_;
	public int need_count;
	public int category;
	public int select_id_;

	public int sort_number_;
}
