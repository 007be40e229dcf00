/// <summary>
/// Namespace that the screens import; it holds no types of its own.
/// </summary>
namespace LunaSchedule
{
}
