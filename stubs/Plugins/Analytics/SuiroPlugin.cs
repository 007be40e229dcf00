// Stands in for the Suiro analytics plug-in (SuiroPlugin): keeps its settings and the user info it would send, sends nothing.
/// <summary>The analytics plug-in's single instance.</summary>
public class SuiroPlugin
{
	static readonly SuiroPlugin instance_ = new SuiroPlugin();

	public static SuiroPlugin Instance { get { return instance_; } }

	/// <summary>True for the production environment, false for the test one.</summary>
	public bool is_env_prod { get; private set; }
	public string locale { get; private set; }
	/// <summary>The user info last sent.</summary>
	public string user_info { get; private set; }

	public void setEnvProd(bool is_prod)
	{
		is_env_prod = is_prod;
	}

	public void setLocale(string in_locale)
	{
		locale = in_locale;
	}

	public void sendUserInfo(string in_user_info)
	{
		user_info = in_user_info;
	}
}
