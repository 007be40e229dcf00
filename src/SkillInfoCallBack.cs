/// <summary>
/// A skill information plate was tapped.
/// </summary>
public delegate void SkillInfoCallBack(int skill_id, int skill_level);
