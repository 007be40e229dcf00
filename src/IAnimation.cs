/// <summary>
/// A tween with a start delay and speeds that can be set from outside.
/// </summary>
public interface IAnimation
{
	BaseAnimation anim { get; }
	float wait_time { get; set; }
	float play_speed { get; set; }
	float reverse_speed { get; set; }
}
