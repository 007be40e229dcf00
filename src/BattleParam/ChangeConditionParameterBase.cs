namespace BattleParam
{
	/// <summary>
	/// 状態変化パラメーター
	/// Held by CharacterControl for the conditions a character changes by its own means; no
	/// caller reads a member of it yet, so it carries none.
	/// </summary>
	[System.Serializable]
	public class ChangeConditionParameterBase
	{
	}
}
