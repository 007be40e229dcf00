/// <summary>
/// Kind group of a character, the seventh digit from the right of its instance id
/// (BattleParam.CharacterParam.GetKindGroup).
/// </summary>
public enum CharacterGroup
{
	/// <summary>An enemy that is a human (friend) character: fixed size, human model and icon.</summary>
	kFRIEND = 3,
}
