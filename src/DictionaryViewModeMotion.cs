/// <summary>
/// 閲覧モードのポーズ（モーション）
/// </summary>
[System.Serializable]
public class DictionaryViewModeMotion
{
	public int id;
	public string icon_name = string.Empty;
	/// <summary>
	/// Animator state played for the pose.
	/// </summary>
	public string motion_name = string.Empty;

	public DictionaryViewModeMotion Clone()
	{
		return (DictionaryViewModeMotion)this.MemberwiseClone();
	}
}
