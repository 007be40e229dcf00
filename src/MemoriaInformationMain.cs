/// <summary>
/// Shared helpers of the memoria information screens, which import it with "using static"; they
/// call none of its members.
/// </summary>
public static class MemoriaInformationMain
{
}
