using System.Collections.Generic;
using System.Linq;
using WebClient.Struct;

/// <summary>
/// Shows the login bonuses of Source one after another in the window TWindow on the same
/// object; after the last one the menu moves on with the message given to the constructor.
/// </summary>
public abstract class LoginBonusWindowChainControllerBase<TWindow> : MenuPrefabBase
	where TWindow : LoginBonusWindowChainBase
{
	private readonly string next_state_message_;
	private List<LoginbonusData> bonuses_;
	private int index_ = 0;

	protected LoginBonusWindowChainControllerBase(string next_state_message)
	{
		next_state_message_ = next_state_message;
	}

	/// <summary>
	/// The login bonuses to show.
	/// </summary>
	protected abstract IEnumerable<LoginbonusData> Source { get; }

	void Start()
	{
		index_ = 0;
		bonuses_ = Source != null ? Source.Where(b => b != null).ToList() : new List<LoginbonusData>();
		ShowCurrent();
	}

	/// <summary>
	/// The current bonus is done: the next one, or the next menu state.
	/// </summary>
	public void NextBonus()
	{
		index_++;
		ShowCurrent();
	}

	private void ShowCurrent()
	{
		if (bonuses_ == null || index_ >= bonuses_.Count)
		{
			NextState(next_state_message_);
			return;
		}

		LoginbonusData bonus = bonuses_[index_];
		TWindow window = GetComponent<TWindow>();
		if (window == null)
		{
			NextBonus();
			return;
		}
		window.Title = bonus.loginbonus_name;
		int get_day = bonus.get_day;
		window.Source = bonus.items.Select(item => LoginBonusData.Import(get_day, item)).ToArray();
		window.InvalidateProperties();
		window.Show();
	}
}
