namespace Opening
{
	/// <summary>
	/// A touch anywhere on the screen (a full-screen button): a tap sets is_push, which the
	/// reader clears.
	/// </summary>
	public class TouchButton : Common.UI.Button
	{
		public bool is_push { get; set; }

		public TouchButton()
		{
			state_ = ButtonState.All;
		}

		public override bool push()
		{
			bool result = base.push();
			if (result) is_push = true;
			return result;
		}
	}
}
