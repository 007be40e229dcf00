/// <summary>
/// バトルアニメーターパラメータ
/// Carried by BattleAnimatorParamObj; no caller reads a member of it, so it holds none.
/// </summary>
[System.Serializable]
public class BattleAnimatorParam
{
}
