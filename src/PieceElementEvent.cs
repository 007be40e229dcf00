/*
 * One cell of the piece list. It shows the exchange item's icon and the owned and needed piece
 * counts for its recipe, and it reports taps to the callback given by SetData. The list reuses
 * cells, so SetData first despawns the previous icon. SetItemCount deducts a completed restoration
 * from the stored item count and redraws the cell.
 */
using UnityEngine;

public class PieceElementEvent : MonoBehaviour 
{
	[SerializeField]
	private Transform spawn_common_icon_;
	[SerializeField]
	private UILabel possible_label;
	[SerializeField]
	private UILabel item_count_label_;

	private ElementCallBack call_back_;
	private UserItemParam item_param_;
	private PieceRecipeData recipe_data_;
	private PoolSystem pool_;
	private Transform spawn_;

	public void SetData( PieceRecipeData recipe_data,ElementCallBack call_back )
	{
		Reset();

		recipe_data_ = recipe_data ;
		call_back_ = call_back ;
		pool_ = GameSystem.instance.pool_system;

		spawn_ = pool_.Spawn( "Menu", spawn_common_icon_, Vector3.zero, Quaternion.identity, transform);
		spawn_.localPosition = Vector3.zero;
		spawn_.localScale = Vector3.one;

		MenuCommonIcon common_icon = spawn_.GetComponent<MenuCommonIcon>();
		common_icon.GetComponent<BoxCollider>().enabled = false ;
		common_icon.SetIconScale(120, 120);
		common_icon.SetIconDepth(1);
		common_icon.SetIcon(recipe_data_.exchange_item_id_, false);

		SetItemData();
	}

	private void TapElement()
	{
		if( call_back_ != null)
		{
			// The third argument tells PushElement what kind of tap this was: 1 here, 2 for a long
			// tap.
			call_back_( this, recipe_data_, 1 );
		}
	}

	private void LongTapElement()
	{
		if( call_back_ != null)
		{
			call_back_( this, recipe_data_, 2 );
		}
	}

	private void Reset()
	{
		if( spawn_ != null)
		{
			pool_.Despawn("Menu", spawn_, 0.0f);
			spawn_ = null;
		}
	}

	public void SetItemCount()
	{
		// This uses the count cached by the last SetItemData. For example, 12 owned and 10 needed
		// stores 2.
		GameSystem.instance.data_system.user_param.set_item_data(recipe_data_.piece_id_, item_param_.item_count - recipe_data_.need_count);
		SetItemData();
	}

	private void SetItemData()
	{
		item_param_ = GameSystem.instance.data_system.user_param.get_item_data (recipe_data_.piece_id_);
		int total = item_param_.item_count;
		string str_item = string.Empty;
		// Counts above 999 are shown as 999+, but the comparison below still uses the real total.
		if( total > 999)
		{
			str_item = "999+";
		}
		else
		{
			str_item = total.ToString();
		}

		if( total < recipe_data_.need_count )
		{
			// Short counts get red markup and the possible label is hidden. For example, 3 owned
			// of 10 gives [FF0000]3[-]/10.
			item_count_label_.text = "[FF0000]" + str_item + "[-]/" + recipe_data_.need_count.ToString();
			possible_label.enabled = false;
		}
		else
		{
			item_count_label_.text = str_item + "/" + recipe_data_.need_count.ToString();
			possible_label.enabled = true;
		}
	}
}
