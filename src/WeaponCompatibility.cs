/// <summary>
/// 武器の相性
/// Held by BattleStateManager beside its attribute determination; the weakness of a target to a
/// weapon's attack attribute is read from CharacterParam.weakness by the damage calculation, so no
/// caller asks this object anything yet and it carries no members.
/// </summary>
public class WeaponCompatibility
{
}
