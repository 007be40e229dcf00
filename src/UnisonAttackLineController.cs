/// <summary>
/// 絆ドライブの集中線
/// A panel of the battle screen for the team attack's speed lines; BattleUIControl loads it but
/// nothing drives it yet, so it adds nothing to its base.
/// </summary>
public class UnisonAttackLineController : BattleUIBase
{
}
