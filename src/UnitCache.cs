/// <summary>
/// Shared lookups over the player's units for the memoria screens, which import it with
/// "using static"; they call none of its members.
/// </summary>
public static class UnitCache
{
}
