namespace Common.UI
{
	/// <summary>
	/// A button that names the sound effect played when it is pushed (empty for none).
	/// </summary>
	public interface IButtonSound
	{
		string sound_on_push { get; }
	}
}
