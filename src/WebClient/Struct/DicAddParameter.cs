namespace WebClient.Struct
{
	/// <summary>
	/// A parameter a skill adds: which one (COMMAND_SKILL_PARAMETER), on whom
	/// (COMMAND_SKILL_PARAMETER_TARGET) and by how much.
	/// </summary>
	public class DicAddParameter : ApiStructBase
	{
		public int param_id { get; set; }
		public int param_target { get; set; }
		public int param_rate { get; set; }
	}
}
