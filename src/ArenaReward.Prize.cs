/// <summary>
/// An arena reward as the server lists it (ranking and border rewards): reward_count of the item
/// reward_master_id. The arena system keeps these in reward_prize_list.
/// </summary>
public partial class ArenaReward
{
	public int reward_master_id;
	public int reward_count;
}
