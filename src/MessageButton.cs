using System;

/// <summary>
/// The button (the whole message area) that moves a message window on: a tap sets is_push
/// (the reader clears it) and calls on_push.
/// </summary>
public class MessageButton : Common.UI.Button
{
	public bool is_push { get; set; }

	public event Action on_push;

	public MessageButton()
	{
		state_ = ButtonState.All;
	}

	public override bool push()
	{
		bool result = base.push();
		if (result)
		{
			is_push = true;
			if (on_push != null) on_push();
		}
		return result;
	}
}
