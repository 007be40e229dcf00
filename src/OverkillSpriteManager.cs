/// <summary>
/// オーバーキル表示
/// A damage-style panel of the battle screen for overkill; BattleUIControl keeps a slot for it
/// but nothing shows through it yet, so it adds nothing to its base.
/// </summary>
public class OverkillSpriteManager : BattleDamageBase
{
	protected override void Start()
	{
		// BattleDamageBase's camera getters read main, so it is set before the base runs.
		main = ui_control.battle_main;
		base.Start();
	}
}
