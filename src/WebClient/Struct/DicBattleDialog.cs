namespace WebClient.Struct
{
	/// <summary>Master row of a battle dialog line.</summary>
	public class DicBattleDialog : ApiStructBase
	{
		public int dialog_id;
		public int log_type;
		public int nice_flag;
		public int priority;
		public int send_num;
		public int receive_num;
	}
}
