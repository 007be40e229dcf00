namespace MenuMemoria
{
	/// <summary>
	/// A button of the dismantle window: a tap reports its index (tab_index_) through
	/// callback_tap.
	/// </summary>
	public class MemoriaExeButton : TabController
	{
	}
}
