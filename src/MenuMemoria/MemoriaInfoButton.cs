namespace MenuMemoria
{
	/// <summary>
	/// The button that shows the memoria information: a tap sets is_push, which the memoria
	/// states read and clear.
	/// </summary>
	public class MemoriaInfoButton : Common.UI.ButtonObj
	{
		public bool is_push { get; set; }

		protected override void Send()
		{
			ButtonManager button_manager = GameSystem.instance.button_manager;
			if (button_manager.send_button_) return;
			button_manager.send_button_ = true;
			MemoriaSoundManager.PlaySeSelect();
			is_push = true;
		}
	}
}
