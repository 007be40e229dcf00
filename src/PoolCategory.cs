/// <summary>
/// Names of the object pools of the pool system (the name is the enum member's name).
/// </summary>
public enum PoolCategory
{
	Menu,
	Popup,
	Home,
	Character,
	BackGround,
	Option,
	Shop,
	Gacha,
	GetNewMemoria,
	Memoria,
	Mission,
	Quest,
	QuestMenu,
	QuestResult,
	DropItem,
	Adventure,
	Arena,
	ArenaResult,
	SpeedrunTop,
	SpeedrunResult,
}
