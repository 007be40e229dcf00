/// <summary>
/// Select icon unit that also holds the window mode it belongs to.
/// </summary>
public class MenuSelectPartyUnit : MenuSelectIconUnit
{
	public SelectWindowMode type;
}
