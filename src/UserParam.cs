public partial class UserParam
{
	/// <summary>
	/// Positions in content_open_status (and content_end_popup_flag) of the contents that open
	/// during play: 0 not open yet, 1 just opened (its notice not shown), 2 open.
	/// </summary>
	public enum OPEN_STATUS_OFFSET
	{
		ARENA = 0,
		SPEEDRUN = 1,
		MEMORIA_SYMBOL = 2,
	}
}
