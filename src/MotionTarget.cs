/// <summary>
/// スキル・モーションの対象 (the server's skill target). Values 2-5 match
/// COMMAND_SKILL_PARAMETER_TARGET.
/// </summary>
public enum MotionTarget
{
	/// <summary>対象なし</summary>
	None = 0,
	/// <summary>自分</summary>
	Myself = 2,
	/// <summary>味方全体</summary>
	CurrentSide = 3,
	/// <summary>敵単体</summary>
	Target = 4,
	/// <summary>敵全体</summary>
	DifferentSide = 5,
	/// <summary>敵ランダム</summary>
	DifferentRandom = 6,
	/// <summary>敵単体と余波</summary>
	SecondaryEffect = 7,
	/// <summary>味方単体</summary>
	CurrentTarget = 8,
	/// <summary>敵味方全員</summary>
	All = 9,
}
