/// <summary>
/// 感情アイコンの種類; the value indexes EmotionalManager.icon_object_list_.
/// </summary>
public enum EmotionalKind
{
	None = 0,
	/// <summary>！</summary>
	Surprise = 1,
	/// <summary>？</summary>
	Question = 2,
	/// <summary>ハート</summary>
	Heart = 3,
	/// <summary>汗</summary>
	Sweat = 4,
	/// <summary>怒り</summary>
	Anger = 5,
	/// <summary>音符</summary>
	Music = 6,
	/// <summary>ひらめき</summary>
	Idea = 7,
	/// <summary>沈黙(…)</summary>
	Silence = 8,
	/// <summary>睡眠(Zzz)</summary>
	Sleep = 9,
}
