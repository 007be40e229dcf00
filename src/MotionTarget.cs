/// <summary>
/// スキル・モーションの対象 (the server's skill target). Values up to 4 aim at the actor's own
/// side, values above 4 at the other side (a tap on a character is taken only on the side the
/// command aims at).
/// </summary>
public enum MotionTarget
{
	/// <summary>対象なし</summary>
	None = 0,
	/// <summary>自分</summary>
	Myself = 2,
	/// <summary>味方全体</summary>
	CurrentSide = 3,
	/// <summary>味方単体</summary>
	CurrentTarget = 4,
	/// <summary>敵全体</summary>
	DifferentSide = 5,
	/// <summary>敵ランダム</summary>
	DifferentRandom = 6,
	/// <summary>敵単体と余波</summary>
	SecondaryEffect = 7,
	/// <summary>敵単体</summary>
	Target = 8,
	/// <summary>敵味方全員</summary>
	All = 9,
}
